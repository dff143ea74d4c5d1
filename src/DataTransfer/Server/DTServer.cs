using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DataTransfer.Cryptography;

namespace DataTransfer.Server
{
    public class DTServer
    {
        #region Variable Declarations

        #region Callback delegates
        //These are the callback delagates to send events and data, which API client must Attach to
        public delegate void DataRecived(int ClientID , byte[] RecData);
        public delegate void OnConnectDisconnect(int ClientID , string EndPoint);
        public delegate void OnError(int ClientID , Constants.stErrorDetail TheError);
        public delegate void OnSpeedUpdate(int BytesSent , int BytesRecived);

        internal delegate void OnInternalSpeedUpdate(int ClientID , int BytesSent , int BytesRecived);
        #endregion
        #region Events

        //These are the attached event handlers
        internal event DataRecived eventDataRecivedCallback;
        private event OnConnectDisconnect eventOnConnectCallback;
        private event OnConnectDisconnect eventOnDisconnectCallback;
        private event OnError eventOnErrorCallback;
        private event OnSpeedUpdate eventOnSpeedUpdateCallback;
        #endregion

        #region other Variables
        private TcpListener gTcpListener;

        //Contains all our clients
        private List<SrvClient> gClientList;

        //Our thread to listen for clients
        private Thread gListenThread;

        //Determans if we use encrypted data
        internal AsyncCryptoEngine gCryptService;
        internal bool gUseEncryption;
        internal bool gUseCompression;

        //Is our thread that cleans idle Connections
        private Thread gCleanIdleThread;
        
        //This is are speed measure event that will be fired each secound when Enabled
        private System.Timers.Timer gSpeedCallbacks;
        private volatile bool gDoSpeedCallbacks;
        private volatile int gBytesRecivedSinceLastUpdate;
        private volatile int gBytesSentSinceLastUpdate;
        private bool gUseUTF8Strings;

        //Last client ID
        private int gLastClientId;
        //Max idle time before disconnecting client
        private int gIdleCleanWaitTime;

        //Max wait time in ms
        private int gMaxWaitTime;

        //The instance of this class
        internal static DTServer gDTServerInstance;
        #endregion

        #endregion
        #region Constructors
        
        /// <summary>
        /// Inits the DTServer and Enablede encrypted trafic
        /// </summary>
        public DTServer()
        {
            SharedConstructor(true);
        }

        /// <summary>
        /// Inits the DTServer
        /// </summary>
        /// <param name="UseEncryption">Determans if all trafic should be encrypted this must be shared with all clients</param>
        public DTServer(bool UseEncryption)
        {
            SharedConstructor(UseEncryption);
        }

        /// <summary>
        /// The construtor that is the same for all
        /// </summary>
        /// <param name="UseEncryption">Determans if its a secure connection</param>
        private void SharedConstructor(bool UseEncryption)
        {
            gClientList = new List<SrvClient>();
            gDTServerInstance = this;

            gCryptService = new AsyncCryptoEngine();
            gUseEncryption = UseEncryption;
            gMaxWaitTime = 500;
            gIdleCleanWaitTime = 15;
            gUseUTF8Strings = false;

            gSpeedCallbacks = new System.Timers.Timer();
            gSpeedCallbacks.AutoReset = true;
            gSpeedCallbacks.Interval = 1000;
            gSpeedCallbacks.Elapsed += new System.Timers.ElapsedEventHandler(gSpeedCallbacks_Elapsed);
        }
        #endregion

        #region Public Methodes
        /// <summary>
        /// Opens for connections
        /// </summary>
        /// <param name="IP">IP to listen for , 0.0.0.0 on all</param>
        /// <param name="Port">The port</param>
        public void ListenForConnections(string IP, int Port)
        {
            //Check if we have attached the correct event
            if (eventDataRecivedCallback == null || eventOnConnectCallback == null
                || eventOnDisconnectCallback == null || eventOnErrorCallback == null)
            {
                //Check if we havn't attached on error callback
                if (eventOnErrorCallback == null)
                {
                    throw new Exception("Setup all the callback before calling Connect");
                }
                else
                {
                    //Fire the error event
                    FireOnError(-1, Constants.eErrorDetails.NotAllCallbacksSetup, "");
                    return;
                }
            }

           
            //Try to start the server, it might fail if the NIC doesn't exists
            try
            {
                IPAddress ipIP = IPAddress.Parse(IP);
                gTcpListener = new TcpListener(ipIP, Port);
                //Start listen
                gTcpListener.Start();
            }
            catch (SocketException SoEx)
            {
                FireOnError(-1, Constants.eErrorDetails.FailedToStartListen, SoEx.Message);
                return;
            }
            //If any thread already exists on this init, close it
            if (gListenThread != null)
            {
                gListenThread.Abort();
            }
            if (gCleanIdleThread != null)
            {
                gCleanIdleThread.Abort();
            }

            //Start a thread for the new incomming connections
            gListenThread = new Thread(ListenForNewClients);
            gListenThread.Name = "DTServer - Listen for new Clients";
            gListenThread.Start();
            //And a thread for cleaning the idle connections
            gCleanIdleThread = new Thread(CleanIdleConnections);
            gCleanIdleThread.Name = "DTServer - Clean idle connections";
            gCleanIdleThread.Start();
        }

        /// <summary>
        /// Opens for connections
        /// </summary>
        /// <param name="NicIndex">The NIC Indexs starting at 0</param>
        /// <param name="Port">The port to listen for</param>
        public void ListenForConnections(int NicIndex, int Port)
        {
            //Get a list of all NICs on the system
            IPHostEntry localHost = Dns.GetHostEntry("");
            
            if (NicIndex >= localHost.AddressList.Length || NicIndex < 0)
            {
                FireOnError(-1, Constants.eErrorDetails.NicIndexNotValid, "");
                return;
            }

            //Try listen for the connections
           ListenForConnections(localHost.AddressList[NicIndex].ToString(), Port);
        }

        /// <summary>
        /// Closes the listening for connections and disconnects all clients
        /// </summary>
        public void CloseConnection()
        {
            if (gListenThread != null)
            {
                gListenThread.Abort();
            }
            if (gCleanIdleThread != null)
            {
                gCleanIdleThread.Abort();
            }
            //The clients' threads remove themselves from the list as they are disconnected, under its lock
            Monitor.Enter(gClientList);
            for (int i = 0; i < gClientList.Count;i++)
            {
                gClientList[i].Disconnect();
            }
            if (gTcpListener != null)
            {
                gTcpListener.Server.Close();
                gTcpListener.Stop();
            }
            gClientList.Clear();
            Monitor.Exit(gClientList);
            gTcpListener = null;
            gCleanIdleThread = null;
            gListenThread = null;
        }

        /// <summary>
        /// Disconnects a specific client
        /// </summary>
        /// <param name="ClientID">The client ID to disconnect</param>
        public void DisconnectClient(int ClientID)
        {
            
            SrvClient TempClient = null;
            Boolean blFound = false;
            Monitor.Enter(gClientList);
            for (int i = 0;i<gClientList.Count;i++)
            {
                TempClient = gClientList[i];
                if (TempClient.ClientID == ClientID)
                {
                    blFound = true;
                    break;
                }
            }

            if (!blFound)
            {
                Monitor.Exit(gClientList);
                return;
            }

            //Fire the disconnect event
            gClientList.Remove(TempClient);
            Monitor.Exit(gClientList);
            eventOnDisconnectCallback(TempClient.ClientID, TempClient.RemoteEndPoint);

            TempClient.Disconnect();
        }

        /// <summary>
        /// Send data
        /// </summary>
        /// <param name="ClientID">The client ID to send data to</param>
        /// <param name="pData">The data to send</param>
        public void SendBytes(int ClientID, byte[] pData)
        {
            SrvClient TempClient = GetSrvClient(ClientID);
            if (TempClient == null)
            {
                FireOnError(-1, Constants.eErrorDetails.NotValidClientID, "ClientID " + ClientID + " is not valid");
                return;
            }
            SendBytes(TempClient, pData);
        }
        private void SendBytes(SrvClient TempClient, byte[] pData)
        {
            TempClient.SendBytes(pData);
        }


        /// <summary>
        /// Sends a string
        /// </summary>
        /// <param name="ClientID">The client ID to send the message to</param>
        /// <param name="TheString">The string to send</param>
        public void SendString(int ClientID, string TheString)
        {
            SrvClient TempClient = GetSrvClient(ClientID);
            if (TempClient == null)
            {
                FireOnError(-1, Constants.eErrorDetails.NotValidClientID, "ClientID " + ClientID + " is not valid");
                return;
            }
            byte[] RawString;

            if (gUseUTF8Strings)
            {
                RawString = System.Text.Encoding.UTF8.GetBytes(TheString);
            }
            else
            {
                RawString = System.Text.Encoding.ASCII.GetBytes(TheString);
            }
            SendBytes(TempClient , RawString);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets if the server is listening for connections
        /// </summary>
        public Boolean IsListening
        {
            get
            {
                if (gListenThread != null && gTcpListener != null && gTcpListener.Server.Handle != IntPtr.Zero)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Gets if the client is using encrypted traffic
        /// </summary>
        public Boolean UseEncryption
        {
            get { return gUseEncryption; }
        }

        /// <summary>
        /// Gets or sets if the client is using compression
        /// </summary>
        public Boolean UseCompression
        {
            get { return gUseCompression; }
            set { gUseCompression = value; }
        }

        /// <summary>
        /// Gets and sets if strings as text will be encoded as UTF8 when they are send
        /// </summary>
        public Boolean UseUTF8Strings
        {
            get
            {
                return gUseUTF8Strings;
            }
            set
            {
                gUseUTF8Strings = value;
            }
        }
        /// <summary>
        /// Gets or sets if the speed measure event is fired each secound with the
        /// number of bytes sendt and recived
        /// </summary>
        public Boolean DoSpeedCallbacks
        {
            get
            {
                return gDoSpeedCallbacks;
            }
            set
            {
                gDoSpeedCallbacks = value;
                if (value)
                {
                    gSpeedCallbacks.Start();
                }
                else
                {
                    gSpeedCallbacks.Stop();
                }
            }
        }
        /// <summary>
        /// Gets or sets the Max time a client can be idle before it it disconnected
        /// </summary>
        public int MaxIdleTime
        {
            set { gIdleCleanWaitTime = value; }
            get { return gIdleCleanWaitTime; }
        }

        /// <summary>
        /// Gets or sets the Max time between 2 messages to wait before disconnecting
        /// </summary>
        public int MaxWaitTime
        {
            get { return gMaxWaitTime; }
            set { gMaxWaitTime = value; }
        }

        //Callbacks by the user
        public DataRecived cbDataRecived
        {
            set { eventDataRecivedCallback = value; }
        }
        public OnConnectDisconnect cbOnConnect
        {
            set { eventOnConnectCallback = value; }
        }
        public OnConnectDisconnect cbOnDisconnect
        {
            set { eventOnDisconnectCallback = value; }
        }
        public OnError cbOnError
        {
            set { eventOnErrorCallback = value; }
        }
        public OnSpeedUpdate cbOnSpeedUpdate
        {
            set { eventOnSpeedUpdateCallback = value; }
        }
         #endregion

        #region Private Methodes
        private void CleanIdleConnections()
        {
            Boolean blRemoved = false;
            List<int> IdlesClients = new List<int>();

            while (true)
            {
                blRemoved = false;
                //If we have any connections to check
                if (gClientList.Count == 0)
                {
                   Thread.Sleep(gIdleCleanWaitTime * 1000);
                }
                else
                {
                    Monitor.Enter(gClientList);
                    //Clean the vector
                    if (IdlesClients.Count != 0)
                    {
                        IdlesClients.Clear();
                    }
                    //Loop thrue all our clients to see if any are idle
                    for (int i = 0; i < gClientList.Count; i++)
                    {
                        //Get the client from the pos
                        SrvClient TempClient = gClientList[i];

                        TimeSpan Diff = (DateTime.Now - TempClient.LastWorkTime);
                        //Check if we have an idle connection
                        if (TempClient.IsConnected == false || Diff.TotalSeconds >= gIdleCleanWaitTime)
                        {
                            //Check if its still connected
                            if (TempClient.IsConnected)
                            {
                                //Just add it to the list for a later disconnect
                                IdlesClients.Add(TempClient.ClientID);
                            }
                            else
                            {
                                eventOnDisconnectCallback(TempClient.ClientID, TempClient.RemoteEndPoint);
                                gClientList.RemoveAt(i);
                                TempClient.Dispose();
                                blRemoved = true;
                                break;
                            }
                        }
                    }

                    //Loop all idle clients and disconnect them
                    for (int i = 0; i < IdlesClients.Count; i++)
                    {
                        SrvClient TempClient = GetSrvClient(IdlesClients[i]);
                        if (TempClient != null)
                        {
                            TimeSpan Diff = DateTime.Now - TempClient.LastWorkTime;
                            FireOnError(TempClient.ClientID , Constants.eErrorDetails.ClientIdleToLong, "Client was idle to long " + Diff.TotalSeconds.ToString() + " seconds");
                        }
                    }

                    Monitor.Exit(gClientList);
                    if (blRemoved)
                    {
                        GC.Collect();
                    }
                }
                if (blRemoved == false)
                {
                    Thread.Sleep(gIdleCleanWaitTime * 1000);
                }
                blRemoved = false;
            }
        }
        //Thread - Listens for new clients
        private void ListenForNewClients()
        {
            while (true)
            {
                //Recive a new client and create a new srvclient object
                TcpClient client = gTcpListener.AcceptTcpClient();
                NetworkStream Stream = client.GetStream();
                SrvClient TempClient = new SrvClient(client , Stream , gLastClientId);
                TempClient.cbOnSpeedUpdate = InternalSpeedUpdate;
                gLastClientId++;

                //Lock the gClientList
                Monitor.Enter(gClientList);
                gClientList.Add(TempClient);
                Monitor.Exit(gClientList);

                //Check if we are using compression
                TempClient.UseCompression = gUseCompression;

                //Send the encryption key if we use encrypted trafic
                if (gUseEncryption)
                {
                    SendString(TempClient.ClientID, "<UTF8>" + gUseUTF8Strings.ToString() + "<Compression>"+gUseCompression.ToString() +"<Encrypted>" + gCryptService.GetLocalPublicKey());
                }
                else //Let the user no we have no encrypted trafic
                {
                    SendString(TempClient.ClientID, "<UTF8>" + gUseUTF8Strings.ToString() + "<Compression>" + gUseCompression.ToString() + "<NoEncryption>");
                }

            }
        }

        //Function that returns a client for a client ID
        private SrvClient GetSrvClient(int ClientID)
        {
            Monitor.Enter(gClientList);
            for (int i = 0;i < gClientList.Count;i++)
            {
                SrvClient TempClient = gClientList[i];

                if (TempClient.ClientID == ClientID)
                {
                    Monitor.Exit(gClientList);
                    return TempClient;
                }
            }
            Monitor.Exit(gClientList);
            return null;
        }

        //Events
        private void InternalSpeedUpdate(int ClientID , int BytesSent , int BytesRecived)
        {
           if (BytesRecived != 0 )
           {
               Interlocked.Add(ref gBytesRecivedSinceLastUpdate, BytesRecived);
           }
           if (BytesSent != 0)
           {
               Interlocked.Add(ref gBytesSentSinceLastUpdate, BytesSent);
           }
        }
        private void gSpeedCallbacks_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            int BytesSent = Interlocked.Exchange(ref gBytesSentSinceLastUpdate, 0);
            int BytesRecived = Interlocked.Exchange(ref gBytesRecivedSinceLastUpdate, 0);
            if (eventOnSpeedUpdateCallback != null)
            {
                eventOnSpeedUpdateCallback(BytesSent, BytesRecived);
            }
        }

        public string GetStringFromBytes(byte[] RawData)
        {
            if (gUseUTF8Strings)
            {
                return System.Text.Encoding.UTF8.GetString(RawData, 0, RawData.Length);
            }
            else
            {
                return System.Text.Encoding.ASCII.GetString(RawData, 0, RawData.Length);
            }
        }
        internal static void FireOnError(int ClientID , Constants.eErrorDetails ED , string ExtraInformation)
        {
            SrvClient TempClient = gDTServerInstance.GetSrvClient(ClientID);
            
            //Make sure that the client actualy exists, -1 is an error of the server itself
            if (TempClient == null && ClientID != -1)
            {
                return;
            }

            Constants.stErrorDetail TheStruct = new Constants.stErrorDetail();
            TheStruct.Details = ED;
            TheStruct.ExtraInformation = ExtraInformation;
            if (gDTServerInstance.eventOnErrorCallback != null)
            {
                gDTServerInstance.eventOnErrorCallback(ClientID, TheStruct);
            }
            if (TempClient != null)
            {
                TempClient.Disconnect();
            }

        }

        //Called when a packet has been recived
        internal static void RecivedData(SrvClient pClient , ref byte[] DataBuff)
        {
            pClient.LastWorkTime = DateTime.Now;

            //Does this packet comes from a client thats not connected properly
            if (pClient.ClientIsSetup == false)
            {
                String Message = System.Text.Encoding.UTF8.GetString(DataBuff, 0, DataBuff.Length);
                //Okay the client uses encrypted trafic
                if (Message.StartsWith("ok:"))
                {
                    //Remove the ok: part of the string
                    Message = Message.Remove(0, 3);
                    pClient.Crypt = new SymCryptoEngine();
                    pClient.Crypt.EncryptionKeys = Message;
                    pClient.ClientIsSetup = true;

                    gDTServerInstance.eventOnConnectCallback(pClient.ClientID, pClient.RemoteEndPoint);
                }
                else if (Message.Equals("NoEncryptOk") && !gDTServerInstance.gUseEncryption)
                {
                    pClient.ClientIsSetup = true;
                    gDTServerInstance.eventOnConnectCallback(pClient.ClientID, pClient.RemoteEndPoint);
                }
                else
                {
                    FireOnError(pClient.ClientID ,Constants.eErrorDetails.MessageError , "");
                }

                return;
            }
            //Fire the callback event DataRecived
           gDTServerInstance.eventDataRecivedCallback(pClient.ClientID , DataBuff);
        }

        //Function to disconnect a client
        internal static void DisconnectClient(SrvClient pClient)
        {
            gDTServerInstance.DisconnectClient(pClient.ClientID);
        }
        #endregion
    }
}
