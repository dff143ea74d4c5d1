using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using DataTransfer.Cryptography;
using DataTransfer.Compressor;

namespace DataTransfer.Server
{
	#region Client Class
    /// <summary>
    /// This class represents a new client thats connects to our server class
    /// its private since its only intended to be used by the DataTransfer API,
    /// this class is used to recive data and fire all the events
    /// </summary>
    internal class SrvClient : IDisposable
    {
        #region Variable Declarations

        #region Callbak delegates - Internal for class
        //Delagates for clients
        private event DTServer.OnInternalSpeedUpdate eventSpeedUpdate;

        #endregion

        #region Other variables
        private TcpClient gClient;
        private NetworkStream gNetworkStream;
        private volatile Boolean gClientIsSetup;
        private int gClientID;
        private String gRemoteEndpoint;
        //The thread that listens for new data for this client
        private Thread gListenForData;
        //Our crypto class
        private SymCryptoEngine gSymCrypt;

        //Determans if the connection is idle
        private DateTime gLastWorkTime;

        //Our receive buffer to recive data into, so it doesn't have to create a new for each packet
        //This variable is local for the thread EventWaitForData
        private byte[] gReceiveBuffer;
        private int gBytesRec;

        //Determans if we use compression
        private volatile Boolean gUseCompression;
        //Determans if we use encrypted traffic
        private volatile Boolean gUseEncryption;
        #endregion

        #region compressor
        private MiniLZO gCompressor;
        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance of this class based on a existing tcp client with a network stream
        /// </summary>
        /// <param name="pClient">The tcp client</param>
        /// <param name="pStream">The network stream to connect to</param>
        public SrvClient(TcpClient pClient, NetworkStream pStream, int ClientID)
        {
            //Init the receive buffer
            gReceiveBuffer = new byte[pClient.ReceiveBufferSize];

            gClient = pClient;
            gNetworkStream = pStream;
            gClientIsSetup = false;
            gClientID = ClientID;

            //Get the remote endpoint for later use
            gRemoteEndpoint = gClient.Client.RemoteEndPoint.ToString();

            //Start the listening thread thats waiting for data
            gListenForData = new Thread(WaitForData);
            gListenForData.Name = "DTServer - Wait for data: " + gClient.Client.RemoteEndPoint.ToString();
            gListenForData.Start();

            //Init
            gSymCrypt = new SymCryptoEngine();
            gLastWorkTime = DateTime.Now;
            gCompressor = new MiniLZO();
        }
        #endregion
        

        #region Public Methodes
        /// <summary>
        /// Disconnects the Client
        /// </summary>
        public void Disconnect()
        {
            if (gClient == null)
            {
                return;
            }
            if (gClient.Client.Connected)
            {
                //Close the networkstream
                gNetworkStream.Close();
                if (gClient != null)
                {
                    gClient.Close();
                }
            }
            Dispose();
        }

        /// <summary>
        /// Disposes this class , wont do it automatic since its a thread what might still work with the vars.
        /// </summary>
        public void Dispose()
        {
            gClientIsSetup = false;
            gNetworkStream.Close();
            gClient = null;
            gSymCrypt.Dispose();
        }

        public byte[] CompressData(ref byte[] Raw)
        {
            byte[] Compressed;
            
            gCompressor.Compress(ref Raw, out Compressed);
            return Compressed;
        }

        public byte[] DecompressData(ref byte[] Raw , int UncompressedSize)
        {
            byte[] Uncompressed = new byte[UncompressedSize];

            gCompressor.Decompress(ref Raw, ref Uncompressed);
            return Uncompressed;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the sym crypto engine setup
        /// </summary>
        public SymCryptoEngine Crypt
        {
            get
            {
                return gSymCrypt;
            }
            set
            {
                gSymCrypt = value;
                //If we set the first time then use encrypted
                if (gSymCrypt != null)
                {
                    gUseEncryption = true;
                }
            }
        }

        /// <summary>
        /// Gets the client ID
        /// </summary>
        public int ClientID
        {
            get
            {
                return gClientID;
            }
        }

        /// <summary>
        /// Gets or sets if we use compression
        /// </summary>
        public Boolean UseCompression
        {
            get
            {
                return gUseCompression;
            }
            set
            {
                gUseCompression = value;
                if (value)
                {
                    gCompressor = new MiniLZO();
                }
            }
        }

        /// <summary>
        /// Gets or sets the last time some work was doen, to decited if its idle
        /// </summary>
        public DateTime LastWorkTime
        {
            get
            {
                return gLastWorkTime;
            }
            set
            {
                gLastWorkTime = value;
            }
        }

        /// <summary>
        /// Determans if the client is connected
        /// </summary>
        public Boolean IsConnected
        {
            get
            {
                //If its been dissconnectd
                if (gClient == null)
                {
                    return false;
                }
                return gClient.Client.Connected;
            }
        }

        /// <summary>
        /// Gets the remote endpoint for later use
        /// </summary>
        public String RemoteEndPoint
        {
            get
            {
                return gRemoteEndpoint;
            }
        }
        /// <summary>
        /// Gets or sets the the client has been setup with the remote client
        /// </summary>
        public Boolean ClientIsSetup
        {
            get { return gClientIsSetup; }
            set { gClientIsSetup = value; }
        }

        /// <summary>
        /// Gets or sets the mesure event that might be fired
        /// </summary>
        public DTServer.OnInternalSpeedUpdate cbOnSpeedUpdate
        {
            get
            {
                return eventSpeedUpdate;
            }
            set
            {
                eventSpeedUpdate = value;
            }
        }
        #endregion

        #region Send Methodes
        /// <summary>
        /// This should be use to send Data to the connected point
        /// </summary>
        /// <param name="pData">A byte[] array to send</param>
        public void SendBytes(byte[] pData)
        {
            gLastWorkTime = DateTime.Now;
            int UncompressedSize = pData.Length;

            //Are we using compression and is the client already connected properly
            if (gUseCompression && gClientIsSetup)
            {
                pData = CompressData(ref pData);
            }
            //Is the client using encrypted traffic and is the client properly connected
            if (gClientIsSetup && gUseEncryption)
            {
                pData = gSymCrypt.Encrypt(ref pData);
            }

            byte[] SizeBytes;
            if (gUseCompression && gClientIsSetup)
            {
                SizeBytes = System.Text.Encoding.ASCII.GetBytes(pData.Length.ToString() + "." + UncompressedSize + "!");
            }
            else
            {
                SizeBytes = System.Text.Encoding.ASCII.GetBytes(pData.Length.ToString() + "!");
            }
            //Is also a fix for thread problem
            bool blStreamLocked = false;
            try
            {
                Monitor.Enter(gNetworkStream, ref blStreamLocked);

                //Write the size of the data following
                gNetworkStream.Write(SizeBytes, 0, SizeBytes.Length);
                //Send the real data
                gNetworkStream.Write(pData, 0, pData.Length);

                if (eventSpeedUpdate != null)
                {
                    eventSpeedUpdate(gClientID, pData.Length + SizeBytes.Length, 0);
                }
            }
            catch
            {
                DTServer.FireOnError(gClientID, Constants.eErrorDetails.SendingDataFailed, "Failed to send data, critical error closing connection");
            }
            finally
            {
                if (blStreamLocked)
                {
                    Monitor.Exit(gNetworkStream);
                }
            }
        }
        #endregion

        #region Private Methodes
        /// <summary>
        /// The thread that waits for data to be recived
        /// </summary>
        private void WaitForData()
        {
            while (true)
            {
                //One of the packet interface only sends 2 bytes
                //so our min wait is 2
                if (GetDataFromBuffer(2) == false)
                {
                    //Disconnect our client
                    DTServer.DisconnectClient(this);
                    return;
                }

                //Our buffer for incoming size of the new message
                byte[] NewMsgSizeBuffer = new byte[20];
                //Copy our first 2 bytes to the new buffer
                NewMsgSizeBuffer[0] = gReceiveBuffer[0]; //Should have no error
                NewMsgSizeBuffer[1] = gReceiveBuffer[1];
                
                //How many chars we got, a read may bring only one of the two bytes asked for
                int ByteIndex = gBytesRec;
                //The lenght og the new msg or an error code for failure
                int NewMsgSize = 0;
                bool blPointFound;

                //Loop until we have found our ! splitter
                do
                {
                    blPointFound = false;
                    //Loop thrue all our bytes
                    for(int i = 0;i < ByteIndex;i++)
                    {
                        if (NewMsgSizeBuffer[i] == '!')
                        {
                            blPointFound = true;
                            break;
                        }
                    }

                    //If we found a point then we should exit the loop
                    if(blPointFound)
                    {
                        break;
                    }

                    //Get another 1 byte till we have found the point and call again
                    if (GetDataFromBuffer(1) == false)
                    {
                        DTServer.DisconnectClient(this);
                        return;
                    }

                    //Add the new byte and increment
                    NewMsgSizeBuffer[ByteIndex] = gReceiveBuffer[0];
                    ByteIndex++;

                    //Check if its out of bufferrange to avoid an overflow
                    if (ByteIndex == NewMsgSizeBuffer.Length)
                    {
                        DTServer.FireOnError(gClientID, Constants.eErrorDetails.MessageError, "");
                        return;
                    }
                    //Recall the while loop
                }
                while(true);

                int UncompressedSize = 0; //Message size of the uncompressed message
                int SumReceived = 0; //How many bytes of the message we have
                //How many times to wait for more
                int WaitCount = DTServer.gDTServerInstance.MaxWaitTime / 10;

                NewMsgSize = GetIntFromString(ref NewMsgSizeBuffer, ByteIndex - 1 , out UncompressedSize);

                //Check if we have an error
                if (NewMsgSize == -1)
                {
                    DTServer.DisconnectClient(this);
                    return;
                }
                //The size header's bytes are no part of the message, none of which is in the buffer yet
                gBytesRec = 0;


                //Store the message we got
                byte[] TheMessage = new byte[NewMsgSize];

                //Copy what we got from our buffer
                if (gBytesRec != NewMsgSize)
                {
                    while (gClient != null && gClient.Client.Connected && SumReceived != NewMsgSize)
                    {
                        int MaxRecv = NewMsgSize - SumReceived;
                        if (MaxRecv >= gReceiveBuffer.Length)
                        {
                            MaxRecv = gReceiveBuffer.Length;
                        }
                        if (GetDataFromBuffer(MaxRecv) == false)
                        {
                            DTServer.DisconnectClient(this);
                            return;
                        }

                        //Copy all the new data
                        Array.Copy(gReceiveBuffer, 0, TheMessage, SumReceived, gBytesRec);
                        SumReceived += gBytesRec;

                        if (eventSpeedUpdate != null)
                        {
                            eventSpeedUpdate(gClientID, 0, gBytesRec);
                        }

                        //If we already have the max data then exit the loop
                        if (SumReceived == NewMsgSize)
                        {
                            break;
                        }

                        //Wait some time, without this signel thread can't fetch the message
                        for (int i = 0; i <= WaitCount; i++)
                        {
                            if (gClient == null || !gClient.Client.Connected ||
                                gNetworkStream.DataAvailable)
                            {
                                break;
                            }
                            Thread.Sleep(10);
                        }
                    }

                    if (SumReceived != NewMsgSize)
                    {
                        DTServer.FireOnError(gClientID, Constants.eErrorDetails.ClientToSlow, "Sent " + SumReceived + " of " + NewMsgSize);
                        return;
                    }

                    //Update the packet accordingly with it settings if needed
                    if (gUseEncryption)
                    {
                        TheMessage = gSymCrypt.Decrypt(ref TheMessage);
                    }

                    //Check if clients is connecting 
                    if (!gClientIsSetup && DTServer.gDTServerInstance.gUseEncryption)
                    {
                        TheMessage = DTServer.gDTServerInstance.gCryptService.Decrypt(ref TheMessage);
                    }
                    if (gUseCompression && gClientIsSetup)
                    {
                        TheMessage = DecompressData(ref TheMessage , UncompressedSize);
                    }


                    //Send of the message
                    DTServer.RecivedData(this, ref TheMessage);


                }
                else //We have it all
                {
                    //Since we had the data in the buffer copy it now
                    if (SumReceived == 0)
                    {
                        TheMessage = new byte[gBytesRec];
                        Array.Copy(gReceiveBuffer, TheMessage, gBytesRec);
                    }

                    //Update the packet accordingly with it settings if needed
                    if (gUseEncryption)
                    {
                        TheMessage = gSymCrypt.Decrypt(ref TheMessage);
                    }
                   if (gUseCompression)
                    {
                       TheMessage = DecompressData(ref TheMessage, UncompressedSize);
                   }

                    //Send of the message
                    DTServer.RecivedData(this, ref TheMessage);
                }

            }
        }

        private int GetIntFromString(ref byte[] NewMsgSizeBuffer , int Length , out int UncompressedSize)
        {
            try
            {
                if (gUseCompression)
                {
                    int DotIndex = -1;
                    int EndMarkIndex = Length;
                    for (int i = 0; i < Length; i++)
                    {
                        if (NewMsgSizeBuffer[i] == '.')
                        {
                            DotIndex = i;
                        }

                        if (NewMsgSizeBuffer[i] == '!')
                        {
                            EndMarkIndex = i;
                            break;
                        }
                    }
                    int MsgSize = Convert.ToInt32(System.Text.Encoding.ASCII.GetString(NewMsgSizeBuffer, 0, DotIndex));
                    UncompressedSize = Convert.ToInt32(System.Text.Encoding.ASCII.GetString(NewMsgSizeBuffer, DotIndex + 1, EndMarkIndex - (DotIndex + 1)));
                    if (MsgSize < 0 || UncompressedSize < 0)
                    {
                        throw new FormatException("Invalid message size in header");
                    }

                    return MsgSize;
                }
                else
                {
                    UncompressedSize = -1;
                    int MsgSize = Convert.ToInt32(System.Text.Encoding.ASCII.GetString(NewMsgSizeBuffer, 0, Length));
                    if (MsgSize < 0)
                    {
                        throw new FormatException("Invalid message size in header");
                    }
                    return MsgSize;
                }
            }
            catch (Exception FoEx)
            {
                //A size that is no size, the caller disconnects on -1
                UncompressedSize = -1;
                DTServer.FireOnError(gClientID, Constants.eErrorDetails.ProtocolError, FoEx.Message);
                return -1;
            }
        }

        private Boolean GetDataFromBuffer(int MaxSize)
        {
            try
            {
                //Is there any data available
                if (gNetworkStream == null || gNetworkStream.CanRead == false)
                {
                    return false;
                }
                try
                {
                    gBytesRec = gNetworkStream.Read(gReceiveBuffer, 0, MaxSize);
                }
                catch
                {
                    return false;
                }
                gLastWorkTime = DateTime.Now;
                //Is we only have zero bytes then something is wrong
                if (gBytesRec == 0)
                {
                    return false;
                }
                return true;
            }
            catch (ThreadAbortException)
            {
                gBytesRec = 0;
                return false;
            }
            catch (SocketException SoEx)
            {
                DTServer.FireOnError(gClientID, Constants.eErrorDetails.UnknownError, SoEx.Message);
                return false;
            }
        }
        #endregion
    }
	#endregion
}
