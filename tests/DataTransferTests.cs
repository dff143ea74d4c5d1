using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataTransfer;
using DataTransfer.Client;
using DataTransfer.Compressor;
using DataTransfer.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DataTransferTests
    {
        internal static int FreePort()
        {
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        [Theory]
        [InlineData(true, true)]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void ClientAndServerExchangeAMessage(bool Encrypted, bool Compressed)
        {
            int lPort = FreePort();
            DTServer lServer = new DTServer(Encrypted);
            lServer.UseCompression = Compressed;
            string lServerGot = null;
            lServer.cbOnConnect = (Id, EndPoint) => { };
            lServer.cbOnDisconnect = (Id, EndPoint) => { };
            lServer.cbOnError = (Id, Error) => { };
            lServer.cbDataRecived = (Id, Data) =>
            {
                lServerGot = lServer.GetStringFromBytes(Data);
                lServer.SendString(Id, "answer:" + lServerGot);
            };
            lServer.ListenForConnections("127.0.0.1", lPort);

            DTClient lClient = new DTClient();
            string lClientGot = null;
            ManualResetEvent lAnswered = new ManualResetEvent(false);
            string lLongText = new string('x', 5000) + "end";
            lClient.cbOnConnect = () => lClient.SendString(lLongText);
            lClient.cbOnDisconnect = () => { };
            lClient.cbOnError = Error => lAnswered.Set();
            lClient.cbDataRecived = Data => { lClientGot = lClient.GetStringFromBytes(Data); lAnswered.Set(); };
            try
            {
                Assert.True(lClient.Connect("127.0.0.1", lPort));
                Assert.True(lAnswered.WaitOne(10000));
                Assert.Equal(lLongText, lServerGot);
                Assert.Equal("answer:" + lLongText, lClientGot);
            }
            finally
            {
                lClient.CloseConnection();
                lServer.CloseConnection();
            }
        }

        [Fact]
        public void ConnectingToAClosedPortReportsConnectionRefused()
        {
            DTClient lClient = new DTClient();
            Constants.stErrorDetail lError = new Constants.stErrorDetail();
            lClient.cbOnConnect = () => { };
            lClient.cbOnDisconnect = () => { };
            lClient.cbDataRecived = Data => { };
            lClient.cbOnError = Error => lError = Error;
            Assert.False(lClient.Connect("127.0.0.1", FreePort()));
            Assert.Equal(Constants.eErrorDetails.ConnectionRefused, lError.Details);
        }

        [Fact]
        public void CompressorRoundTripsAndRejectsAWrongLength()
        {
            MiniLZO lCompressor = new MiniLZO();
            byte[] lRaw = System.Text.Encoding.ASCII.GetBytes(new string('a', 1000) + "tail");
            byte[] lPacked;
            lCompressor.Compress(ref lRaw, out lPacked);
            Assert.True(lPacked.Length < lRaw.Length);
            byte[] lUnpacked = new byte[lRaw.Length];
            lCompressor.Decompress(ref lPacked, ref lUnpacked);
            Assert.Equal(lRaw, lUnpacked);
            byte[] lTooLong = new byte[lRaw.Length + 1];
            Assert.ThrowsAny<Exception>(() => lCompressor.Decompress(ref lPacked, ref lTooLong));
        }
    }
}
