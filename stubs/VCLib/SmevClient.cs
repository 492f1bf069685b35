// Stand-in for VCLib.Smev.SmevClient and VCLib.Smev.Utility of the maker's library, which is not here.
// The client works with the folder that stands in for SMEV (MessageStore.cs).
using System;
using System.Linq;
using Slots;
using VCLib.Smev.Interfaces;

namespace VCLib.Smev
{
    public class SmevClient : IDisposable
    {
        private static readonly string[] Versions = { "3.1.1", "3.1.2", "3.1.3" };

        private readonly string version;

        public SmevClient(string version)
        {
            this.version = version;
        }

        public ISMEVMessageExchangePortTypeClient CreateClient()
        {
            if (!Versions.Contains(version))
                throw new NotSupportedException("Неизвестная версия взаимодействия СМЭВ: " + version + " (есть " + string.Join(", ", Versions) + ")");
            if (SlotHolder032.StoreFolder == null)
                throw new InvalidOperationException("Клиент СМЭВ не настроен: сначала вызовите Slots.SlotHolder032.Initialize() и Configure()");
            return new MessageStore(SlotHolder032.StoreFolder);
        }

        public IMessageTypeSelector CreateMessageTypeSelector() { return new MessageTypeSelector(); }
        public IAckTargetMessage CreateAckTargetMessage() { return new AckTargetMessage(); }
        public ISenderProvidedRequestData CreateSenderProvidedRequestData() { return new Message(); }
        public ISenderProvidedResponseData CreateSenderProvidedResponseData() { return new Message(); }
        public RequestRejected CreateRequestRejected() { return new RequestRejected(); }
        public Void CreateVoid() { return new Void(); }

        public void Dispose()
        {
        }
    }

    public static class Utility
    {
        private static readonly DateTime GregorianStart = new DateTime(1582, 10, 15, 0, 0, 0, DateTimeKind.Utc);

        // A version 1 UUID (RFC 4122): the time in 100 ns since the Gregorian calendar began,
        // a random clock sequence and a random node, marked as not a network address.
        public static Guid GenerateTimeBasedGuid(DateTime time)
        {
            long ticks = time.ToUniversalTime().Ticks - GregorianStart.Ticks;
            byte[] tail = Guid.NewGuid().ToByteArray().Skip(8).ToArray();
            tail[0] = (byte)(tail[0] & 0x3F | 0x80);
            tail[2] |= 0x01;
            return new Guid((int)ticks, (short)(ticks >> 32), (short)(ticks >> 48 & 0x0FFF | 0x1000), tail);
        }
    }
}
