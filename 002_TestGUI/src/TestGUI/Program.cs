/*
 * Entry point that runs the test form on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace SmevTestGui
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SmevTestForm());
        }
    }
}
