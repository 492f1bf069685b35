// Stand-in for Slots.SlotHolder032 of the maker's library, which is not here.
// It sets up the folder that stands in for SMEV (see MessageStore.cs): Initialize() reads where it is,
// from the environment variable SMEV_STORE (by default the folder smev-store in the temp folder),
// Configure() creates it. A client of a process that has not done both refuses to work.
using System;
using System.IO;

namespace Slots
{
    public static class SlotHolder032
    {
        private static string folderSetting;

        internal static string StoreFolder { get; private set; }

        public static void Initialize()
        {
            folderSetting = Environment.GetEnvironmentVariable("SMEV_STORE");
            if (string.IsNullOrEmpty(folderSetting))
                folderSetting = Path.Combine(Path.GetTempPath(), "smev-store");
            StoreFolder = null;
        }

        public static void Configure()
        {
            foreach (string box in VCLib.Smev.MessageStore.Boxes)
                Directory.CreateDirectory(Path.Combine(folderSetting, box));
            StoreFolder = folderSetting;
        }
    }
}
