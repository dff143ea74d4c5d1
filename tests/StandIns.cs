/*
 * Gives tests a folder under the temp path for each mode and waits until servers accept TCP
 * connections on ports 80, 4501 and 4805.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// The stand-in servers (stubs/Servers), started by test.sh on the ports the program uses
    /// </summary>
    internal static class StandIns
    {
        public static string Folder(string Mode)
        {
            return Path.Combine(Path.GetTempPath(), "stand-in-" + Mode);
        }

        public static void WaitUntilListening()
        {
            foreach (int Port in new[] { 80, 4501, 4805 })
            {
                // Up to 100 tries 100 ms apart, about 10 seconds a port; a port still closed then
                // is passed over without an error.
                for (int i = 0; i < 100 && !IsListening(Port); i++)
                {
                    Thread.Sleep(100);
                }
            }
        }

        private static bool IsListening(int Port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", Port))
                {
                    return true;
                }
            }
            catch (SocketException)
            {
                // A refused connection throws SocketException, which counts as not listening.
                return false;
            }
        }
    }
}
