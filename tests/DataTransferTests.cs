/*
 * Exercises the DataTransfer library over loopback. A client and server echo a message under every
 * mix of encryption and compression, a client reports a refused connection and a failed send, and
 * a server drops a peer that sends a bad size header. Passwords, UDP broadcast and the compressor
 * are checked on their own. The network tests take a port from FreePort and wait, with a timeout,
 * on a ManualResetEvent that a callback sets. Parallel test runs are turned off for the assembly,
 * so these socket tests run one at a time.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataTransfer;
using DataTransfer.Client;
using DataTransfer.Compressor;
using DataTransfer.Cryptography;
using DataTransfer.Server;
using DataTransfer.UdpBroadCast;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class DataTransferTests
    {
        /// <summary>
        /// Binds a listener to port 0 so the system picks an unused port, reads that port and stops
        /// the listener, so the port is free again when the caller uses it.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener lListener = new TcpListener(IPAddress.Loopback, 0);
            lListener.Start();
            int lPort = ((IPEndPoint)lListener.LocalEndpoint).Port;
            lListener.Stop();
            return lPort;
        }

        [Theory]
        [InlineData(true, true, 5000)]
        [InlineData(true, false, 5000)]
        [InlineData(false, true, 5000)]
        [InlineData(false, false, 2)] // the size header of a two-byte message is two bytes as well
        public void ClientAndServerExchangeAMessage(bool Encrypted, bool Compressed, int Length)
        {
            int lPort = FreePort();
            DTServer lServer = new DTServer(Encrypted);
            lServer.UseCompression = Compressed;
            string lServerGot = null;
            lServer.cbOnConnect = (Id, EndPoint) => { };
            lServer.cbOnDisconnect = (Id, EndPoint) => { };
            lServer.cbOnError = (Id, Error) => { };
            // The server decodes the message, keeps it for the assertions and sends it back in
            // upper case, so the client's answer proves that both directions worked.
            lServer.cbDataRecived = (Id, Data) =>
            {
                lServerGot = lServer.GetStringFromBytes(Data);
                lServer.SendString(Id, lServerGot.ToUpper());
            };
            lServer.ListenForConnections("127.0.0.1", lPort);

            DTClient lClient = new DTClient();
            string lClientGot = null;
            ManualResetEvent lAnswered = new ManualResetEvent(false);
            // With Length 5000 the text is 4998 'x' characters followed by "ok"; with Length 2 it
            // is just "ok".
            string lText = new string('x', Length - 2) + "ok";
            lClient.cbOnConnect = () => lClient.SendString(lText);
            lClient.cbOnDisconnect = () => { };
            // An error also releases the wait, so a failed exchange ends at once and fails on the
            // text assertions instead of waiting the full ten seconds.
            lClient.cbOnError = Error => lAnswered.Set();
            lClient.cbDataRecived = Data => { lClientGot = lClient.GetStringFromBytes(Data); lAnswered.Set(); };
            try
            {
                Assert.True(lClient.Connect("127.0.0.1", lPort));
                Assert.True(lAnswered.WaitOne(10000));
                Assert.Equal(lText, lServerGot);
                Assert.Equal(lText.ToUpper(), lClientGot);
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
            // FreePort has already stopped its listener, so nothing listens on the port and
            // Connect returns false, passing ConnectionRefused to the error callback.
            Assert.False(lClient.Connect("127.0.0.1", FreePort()));
            Assert.Equal(Constants.eErrorDetails.ConnectionRefused, lError.Details);
            lClient.Dispose();
        }

        [Fact]
        public void ASendAfterTheServerLeftLeavesTheClientFreeToDispose()
        {
            int lPort = FreePort();
            DTServer lServer = new DTServer(false);
            ManualResetEvent lConnected = new ManualResetEvent(false), lDisconnected = new ManualResetEvent(false);
            lServer.cbOnConnect = (Id, EndPoint) => lConnected.Set();
            lServer.cbOnDisconnect = (Id, EndPoint) => { };
            lServer.cbOnError = (Id, Error) => { };
            lServer.cbDataRecived = (Id, Data) => { };
            lServer.ListenForConnections("127.0.0.1", lPort);
            DTClient lClient = new DTClient();
            Constants.stErrorDetail lError = new Constants.stErrorDetail();
            lClient.cbOnConnect = () => { };
            lClient.cbOnDisconnect = () => lDisconnected.Set();
            lClient.cbOnError = Error => lError = Error;
            lClient.cbDataRecived = Data => { };
            Assert.True(lClient.Connect("127.0.0.1", lPort));
            Assert.True(lConnected.WaitOne(10000));
            // Closing the server must reach the client as a disconnect before the late send is
            // tried.
            lServer.CloseConnection();
            Assert.True(lDisconnected.WaitOne(10000));

            lClient.SendString("too late");
            Assert.Equal(Constants.eErrorDetails.FailedToSendData, lError.Details);
            // Dispose runs on a background thread joined with a five second limit, so a Dispose
            // that blocks fails the test instead of hanging the run.
            Thread lDisposer = new Thread(lClient.Dispose) { IsBackground = true };
            lDisposer.Start();
            Assert.True(lDisposer.Join(5000));
        }

        /// <summary>
        /// Neither header is a valid message size: one has no digits and the other is negative. The
        /// test passes once the server drops the peer.
        /// </summary>
        [Theory]
        [InlineData("size!")]
        [InlineData("-5!")]
        public void AServerDisconnectsAClientWhoseMessageSizeIsNoSize(string Header)
        {
            int lPort = FreePort();
            DTServer lServer = new DTServer(false);
            ManualResetEvent lDisconnected = new ManualResetEvent(false);
            lServer.cbOnConnect = (Id, EndPoint) => { };
            lServer.cbOnDisconnect = (Id, EndPoint) => lDisconnected.Set();
            lServer.cbOnError = (Id, Error) => { };
            lServer.cbDataRecived = (Id, Data) => { };
            lServer.ListenForConnections("127.0.0.1", lPort);
            try
            {
                using (TcpClient lPeer = new TcpClient("127.0.0.1", lPort))
                {
                    //As a client does, it answers once the server's greeting has come
                    lPeer.GetStream().Read(new byte[4096], 0, 4096);
                    byte[] lHeader = System.Text.Encoding.ASCII.GetBytes(Header);
                    lPeer.GetStream().Write(lHeader, 0, lHeader.Length);
                    // The disconnect callback firing within ten seconds is the only thing checked;
                    // the server is closed in finally either way.
                    Assert.True(lDisconnected.WaitOne(10000));
                }
            }
            finally
            {
                lServer.CloseConnection();
            }
        }

        [Theory]
        [InlineData(GeneratePassword.PasswordType.Hex)]
        [InlineData(GeneratePassword.PasswordType.Normal)]
        [InlineData(GeneratePassword.PasswordType.Numbers)]
        public void APasswordHasTheAskedLength(GeneratePassword.PasswordType Kind)
        {
            GeneratePassword lPasswords = new GeneratePassword();
            // Each kind must give both a typical length and the smallest length, 1.
            Assert.Equal(12, lPasswords.Generate(Kind, 12).Length);
            Assert.Equal(1, lPasswords.Generate(Kind, 1).Length);
        }

        [Fact]
        public void ABroadcastTextReachesTheListener()
        {
            int lPort = FreePort();
            string lHeard = null;
            ManualResetEvent lGot = new ManualResetEvent(false);
            UdpBroadCastListen lListener = new UdpBroadCastListen(lPort);
            lListener.CallbackDataRecived = (From, Data) => { lHeard = System.Text.Encoding.UTF8.GetString(Data); lGot.Set(); };
            lListener.CallBackOnError = Error => { };
            lListener.StartListener();
            new UdpBroadCastSend("127.0.0.1", lPort).SendString("plain text");
            Assert.True(lGot.WaitOne(5000));
            Assert.Equal("plain text", lHeard);
            // The loopback send above is the one whose text is checked. This send to the broadcast
            // address asserts nothing, so only an exception from it would fail the test.
            new UdpBroadCastSend("255.255.255.255", lPort).SendString("to everyone");
            lListener.StopListener();
        }

        [Fact]
        public void CompressorRoundTripsAndRejectsAWrongLength()
        {
            MiniLZO lCompressor = new MiniLZO();
            // 1000 repeated 'a' characters plus "tail" make 1004 bytes that compress well, so the
            // packed form must be shorter.
            byte[] lRaw = System.Text.Encoding.ASCII.GetBytes(new string('a', 1000) + "tail");
            byte[] lPacked;
            lCompressor.Compress(ref lRaw, out lPacked);
            Assert.True(lPacked.Length < lRaw.Length);
            // Decompress first gets a buffer of exactly the original length. The buffer one byte
            // longer, further on, must make it throw.
            byte[] lUnpacked = new byte[lRaw.Length];
            lCompressor.Decompress(ref lPacked, ref lUnpacked);
            Assert.Equal(lRaw, lUnpacked);
            byte[] lTooLong = new byte[lRaw.Length + 1];
            Assert.ThrowsAny<Exception>(() => lCompressor.Decompress(ref lPacked, ref lTooLong));
        }
    }
}
