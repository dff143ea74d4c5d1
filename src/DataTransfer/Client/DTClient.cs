using System;
using System.Net.Sockets;
using System.Text;
using System.Runtime.CompilerServices;
using System.Threading;
using DataTransfer.Cryptography;
using DataTransfer.Compressor;

namespace DataTransfer.Client
{
/// <summary>
/// The client part of this dll, to be used after a successful connection and authentication
/// Once the client is connected to the server certain callbacks should be setup:
/// DataRecived:		This will called whenever all bytes recived from the connnection has been recived
/// OnConnect:			Once the client is fully connected to the server and ready to send and receive data
/// OnDisconnect:		Same as the OnDisconnect in the authentication dll, should only be called once
/// OnError:			Called whenever some unhandled error occurs.
/// OnProgressChange:	Mainly used to show the progress when sending or receiving larger amount of data
/// OnConnectionState:	To show maybe a icon with the current connection state
/// </summary>
public class DTClient : IDisposable
	{
		TcpClient gTcpClient;
		NetworkStream gNetworkStream;
		public delegate void DataRecived(byte[] RecData);
		Thread gWaitForDataThread;
		AsyncCryptoEngine gCryptService;
		SymCryptoEngine gSymCrypt;
		Constants.eEncryptionStatus gEncryptionStatus;
		MiniLZO gCompressor = null;
		Constants.stTrafficStats gStats = new Constants.stTrafficStats();

		int gMaxWaitTime = 500;
		int gBytesRec = 0;
		bool gUseUTF8Strings = false;
		bool gUseCompression = false;

		bool gClientFullyConnected = false;

		//Server related callbacks
		public delegate void OnConnectDisconnect();

		//Error callbacks
		public delegate void OnError(Constants.stErrorDetail Error);

		// Used to show some form of progress when doing larger file tansfers
		public delegate void OnProgressChange(int CurPos, int TotalSize);

		byte[] gReceiveBuffer;

		/// <summary>
		/// The client constructor
		/// </summary>
		public DTClient()
			{
				gEncryptionStatus = Constants.eEncryptionStatus.NotSetup;
				
				SetConnectionState(Constants.eConnectionState.NotConnected);
			}
		
		event DataRecived eventDataRecivedCallback;
		event OnConnectDisconnect eventOnConnectCallback;
		event OnConnectDisconnect eventOnDisconnectCallback;
		event OnError eventOnErrorCallback;
		event OnProgressChange eventOnProgressChange;

		/// <summary>
		/// The conncetion state enum that is called whenever the connection state changes
		/// </summary>
		public delegate void OnConStateChange(Constants.eConnectionState ConState);
		event OnConStateChange eventOnConnectionStateCallBack;

		/// <summary>
		/// Use this method to Connect to a server specified in Servername coms as Port
		/// </summary>
		/// <param name="ServerName"> ServerName can be the hostname or IP of the server to connect to</param>
		/// <param name="Port">Port is the TCP/IP port the application should use.</param>
		/// <returns>true if the connection was successful</returns>
		public bool Connect(string ServerName, int Port)
			{
				if( (eventDataRecivedCallback == null) || (eventOnConnectCallback == null) || (eventOnDisconnectCallback == null) || (eventOnErrorCallback == null) )
					{
						if(eventOnErrorCallback == null)
							{
								throw( new Exception("Setup all the callback before calling Connect"));
							}
						else
							{
								CallConnectionError(Constants.eErrorDetails.NotAllCallbacksSetup,"Setup all the callback before calling Connect");
							}
						return false;
					}

				gTcpClient = new System.Net.Sockets.TcpClient();
				gEncryptionStatus = Constants.eEncryptionStatus.NotSetup;
								
				try
					{
						gTcpClient.Connect( ServerName,  Port);
						gNetworkStream = gTcpClient.GetStream();

						gReceiveBuffer = new byte[ gTcpClient.ReceiveBufferSize];

						gWaitForDataThread = new Thread( new ThreadStart( WaitForData ) );
						gWaitForDataThread.Name = "DTClient - Wait for Data";
						gWaitForDataThread.Start();

						SetConnectionState(Constants.eConnectionState.TryingToConnect);
						return true;
					}
				catch(SocketException f)
					{
						CallConnectionError(Constants.eErrorDetails.ConnectionRefused,f.Message);
						return false;
					}

			}
		/// <summary>
		/// To ensure that no DTClient thread are left over when the main thread is killed
		/// </summary>
		public void KillThreads()
			{
			if(gWaitForDataThread != null )
				{
					gWaitForDataThread.Abort();
					gWaitForDataThread = null;
				}

			}
		/// <summary>
		/// The dispose method, should be called once the class is to be removed
		/// </summary>
		public void Dispose()
			{
			//This will also bring the WaitForData thread way.
				CloseConnection();
				if(gNetworkStream == null)
					{
						// never connected, there is nothing to close
						return;
					}
				Monitor.Enter(gNetworkStream);
				gWaitForDataThread = null;
				gTcpClient = null;
				gNetworkStream.Close();

				if(gWaitForDataThread != null)
					{
						gWaitForDataThread.Abort();
						gWaitForDataThread = null;
					}

				if(gCryptService != null)
					{
						gCryptService.Dispose();
					}
				if(gSymCrypt != null)
					{
						gSymCrypt.Dispose();
					}
				if(gCompressor != null)
					{
						gCompressor.Dispose();
					}
				Monitor.Exit(gNetworkStream);
			}

		/// <summary>
		/// Connected is true if the client is still connected to the server
		/// </summary>
		public bool Connected
			{
				get
					{
						if(gTcpClient == null)
							{
								return false;
							}
						return gTcpClient.Client.Connected;
					}
			}
		/// <summary>
		/// This method handles the convertion from the received byte array to a normal string
		/// It's primarily for internal use, it uses UTF8 if the server asked for it and ASCII otherwise
		/// </summary>
		/// <param name="RawData">the received bytes to convert to a string</param>
		/// <returns>The converted string</returns>
		public string GetStringFromBytes(byte[] RawData)
			{
				if(gUseUTF8Strings == true)
					{
						return Encoding.UTF8.GetString(RawData,0,RawData.Length);
					}
					else
					{
						return Encoding.ASCII.GetString(RawData,0,RawData.Length);
					}
			}
		/// <summary>
		/// This method will disconnect from the server
		/// </summary>
		public void CloseConnection()
			{
				if( (gTcpClient != null) && (gTcpClient.Client.Connected == true) )
					{
						Monitor.Enter(gTcpClient);
						Monitor.Enter(gNetworkStream);
						gNetworkStream.Close();
						gTcpClient.Close();
						Monitor.Exit(gTcpClient);
						Monitor.Exit(gNetworkStream);
						eventOnDisconnectCallback();
					}
				SetConnectionState(Constants.eConnectionState.Disconnected);
			}

		/// <summary>
		/// Used to setup the callback for when the client receive all bytes from the server
		/// </summary>
		public DataRecived cbDataRecived
			{
				set{eventDataRecivedCallback = value;}
			}
		/// <summary>
		/// Used to setup the call back for when the client is fully setup, same as OnConnecLoggedInEvent in the DataTransferClient class
		/// </summary>
		public OnConnectDisconnect cbOnConnect
			{
				set{eventOnConnectCallback = value;}
			}
		/// <summary>
		/// Used to setup the call back for when the client is disconnected, same as OnDisconnectEvent in the DataTransferClient class
		/// </summary>
		public OnConnectDisconnect cbOnDisconnect
			{
				set{eventOnDisconnectCallback = value;}
			}
		/// <summary>
		/// Used to setup the call back for when an error has occured
		/// </summary>
		public OnError cbOnError
			{
				set{eventOnErrorCallback = value;}
			}
		/// <summary>
		/// Used to setup the call back for when the connection state change
		/// </summary>
		public OnConStateChange cbOnConnectionState
			{
				set{eventOnConnectionStateCallBack = value;}
			}

		public OnProgressChange cbOnProgressChange
			{
				set{eventOnProgressChange = value;}
				get{return eventOnProgressChange;}
			}
		/// <summary>
		/// Used to send data to the server
		/// </summary>
		/// <param name="pData">a byte array with the stuff to send</param>
		public void SendBytes(byte[] pData)
			{
			
				int OrgSize = pData.Length;
				gStats.DataSent += pData.Length;
				
				if(gClientFullyConnected == true)
					{
						if(gUseCompression == true)
							{						
								byte[] tmpBuffer;

								gCompressor.Compress(ref pData, out tmpBuffer);
								pData = tmpBuffer;
							}
					}
				if(gEncryptionStatus == Constants.eEncryptionStatus.UsingAsync)
					{
						pData = gCryptService.Encrypt(ref pData);
					}
				else
					{
						if(gEncryptionStatus == Constants.eEncryptionStatus.UsingSymmetric)
							{
								pData =  gSymCrypt.Encrypt(ref pData);
							}
					}
				byte[] SendBuffer;
				if(gUseCompression == true)
					{
						SendBuffer = System.Text.Encoding.ASCII.GetBytes(pData.Length.ToString()+"."+OrgSize+"!");
					}
					else
					{
						SendBuffer = System.Text.Encoding.ASCII.GetBytes(pData.Length.ToString()+"!");
					}

				bool StreamLocked = false;
				try
					{
						// this is used to make sure we are the only one sending data otherwise it might be mixed up
						Monitor.Enter(gNetworkStream, ref StreamLocked);
						gStats.RealDataSent += pData.Length + SendBuffer.Length;
						gNetworkStream.Write(SendBuffer,0,SendBuffer.Length);
						if(pData.Length < 500000)
							{
								gNetworkStream.Write(pData, 0, pData.Length);
							}
							else
							{
								// This is needed on large packages because for some reason windows User mode tcp isn't good at sending a larger amount of data
								int BlockSize = gTcpClient.SendBufferSize;
								int Sent = 0;
								DateTime StartTime = DateTime.Now;
								int ToSend;
								do
									{
										ToSend = BlockSize;
										if( (Sent+ToSend) >= pData.Length)
											{
												ToSend = pData.Length-Sent;
											}
										
										gNetworkStream.Write( pData , Sent , ToSend);
										Sent = Sent+ToSend;
										if( ((DateTime.Now - StartTime).TotalSeconds >= 1.0f) && (eventOnProgressChange != null))
											{
												try{eventOnProgressChange( Sent, pData.Length );}catch(Exception){}
											}

									}while(ToSend != 0);
							}
					}
				catch(Exception g)
					{
						// Oh oh, something when wrong while sending, tell it to the main program, it's up to the main program if the 
						// connection should be disconnected as a result of this.
						CallConnectionError(Constants.eErrorDetails.FailedToSendData,g.Message);
					
					}
				finally
					{
						if(StreamLocked == true)
							{
								Monitor.Exit(gNetworkStream);
							}
					}
				
			}

		/// <summary>
		/// Send a string to the other side, if the other side is a server depends on the what the server program should do
		/// Encrypt the string and send it to the server.
		/// </summary>
		/// <param name="TheString">The string to send</param>
		public void SendString(string TheString)
			{
				byte[] Buffer;
				if(gUseUTF8Strings == true)
					{
						Buffer = System.Text.Encoding.UTF8.GetBytes(TheString);					
					}
					else
					{
						Buffer = System.Text.Encoding.ASCII.GetBytes(TheString);
					}
				SendBytes(Buffer);
			}

		/// <summary>
		/// Statistic about this connection
		/// </summary>
		public Constants.stTrafficStats TrafficStats
			{
				get{return gStats;}
			}
		///  COMPRESSION AND ENCRYPTION
		byte[] CompressData(ref byte[] Raw)
			{
				byte[] Compress;
				gCompressor.Compress(ref Raw,out Compress);
				return Compress;
			}

		byte[] DecompressData(ref byte[] Raw, int DecompressSize)
			{
				byte[] Decompressed = new byte[ DecompressSize ]; 
				gCompressor.Decompress( ref Raw ,ref Decompressed );
				return Decompressed;
			}
		/// <summary>
		/// The connection state, start out as NotConnected
		/// </summary>
		private void SetConnectionState(Constants.eConnectionState ConState)
			{
				if (eventOnConnectionStateCallBack == null)
					{
						return;
					}
				eventOnConnectionStateCallBack(ConState);
			}
		/// <summary>
		/// This is the main method in the class, this is what waits for date and checks everything
		/// </summary>
		void WaitForData()
			{
				while(true)
					{
						if(GetDataFromBuffer(2) == false)
							{
								CloseConnection();							
								return;
							}

						byte[] CompleteMsg = new byte[20];

						CompleteMsg[0] = gReceiveBuffer[0];				
						CompleteMsg[1] = gReceiveBuffer[1];

						// a read may bring only one of the two bytes asked for
						int UsedBytes = gBytesRec;
						bool IsComplete;
						do
							{
								IsComplete = false;
								for(int Index = 0 ; Index < UsedBytes ; Index++)
									{
										if(CompleteMsg[Index] == '!')
											{
												// it's a match, the size header is complete
												IsComplete = true;
												break;
										
											}
									}
								if(IsComplete == true)
									{
										break;
									} 
								if(GetDataFromBuffer(1) == false)
									{
										CloseConnection();
										return;									
									}	
								CompleteMsg[UsedBytes] = gReceiveBuffer[0];
								UsedBytes++;

							} while( UsedBytes!= 20);
						if(UsedBytes == 20)
							{
								CallConnectionError(Constants.eErrorDetails.ProtocolError,"Client did not send a proper message size");
								return;
							}
						int MsgSize = 0;
						int WaitTick = gMaxWaitTime / 10;
						int SumReceived = 0;

						gStats.DataReceived += UsedBytes;
						gStats.RealDataReceived += UsedBytes;
						// the size header's bytes are no part of the message, none of which is in the buffer yet
						gBytesRec = 0;


						int UncompressedSize;
						MsgSize = GetIntFromString( ref CompleteMsg, UsedBytes-1,out UncompressedSize	);
						if(MsgSize ==-1)
							{
								CloseConnection();
								return;
							}
						byte[] NewMsg = new byte[MsgSize];

						if(gBytesRec != MsgSize)
							{
								while(gNetworkStream.DataAvailable || (SumReceived != MsgSize) )
									{								
										if( (MsgSize - SumReceived) < gReceiveBuffer.Length )
											{
												
												if(GetDataFromBuffer(MsgSize - SumReceived) == false)
												{
													
													CloseConnection();
													return;									
												}
												
											}
										else
											{
												
												if(GetDataFromBuffer(gReceiveBuffer.Length) == false)
													{
														
														CloseConnection();
														return;									
													}
												
											}
										Array.Copy(gReceiveBuffer,0,NewMsg,SumReceived,gBytesRec);
										SumReceived += gBytesRec;
										if(SumReceived == MsgSize)
											{

												// its been read just break out
												break;
											}
										for(int p = 0 ; p <= WaitTick; p++)
											{
												if(gNetworkStream.DataAvailable == true)
													{
														break;
													}
												Thread.Sleep(10);
											}

									}
								if(SumReceived != MsgSize)
									{	
										CallConnectionError(Constants.eErrorDetails.UnknownError,"Client did not finish sending all the data, got "+SumReceived+" of "+ MsgSize);
										return;
									}

								if(gEncryptionStatus != Constants.eEncryptionStatus.NotSetup)
									{
										
										gStats.RealDataReceived += NewMsg.Length;
										NewMsg = DecryptData(ref	NewMsg);
										if(NewMsg == null)
											{
												// DecryptData has reported the error and closed the connection
												return;
											}
										if( (gUseCompression == true) && (gClientFullyConnected == true) )
											{

												NewMsg = DecompressData(ref NewMsg, UncompressedSize);
											}
										gStats.DataReceived+= NewMsg.Length;
										eventDataRecivedCallback(NewMsg);
									}
									else
									{
										HandleGreetingMsg(Encoding.UTF8.GetString(NewMsg,0,MsgSize));
									}
							}
							else
							{	
								// A single msg was recived
								if(SumReceived == 0 )
									{
										NewMsg = new byte[gBytesRec];
										Array.Copy(gReceiveBuffer,NewMsg,gBytesRec);
									}

								gStats.RealDataReceived+=NewMsg.Length;

								if(gEncryptionStatus == Constants.eEncryptionStatus.UsingSymmetric)
									{
										NewMsg = gSymCrypt.Decrypt(ref NewMsg);
									}
								if(gUseCompression == true)
									{
										NewMsg = DecompressData(ref NewMsg, UncompressedSize);
									}
								if(NewMsg == null)
									{
										return;
									}
								if(gEncryptionStatus != Constants.eEncryptionStatus.NotSetup)
									{
										gStats.DataReceived += NewMsg.Length;
										eventDataRecivedCallback(NewMsg);
									}
									else
									{
										HandleGreetingMsg(Encoding.UTF8.GetString(NewMsg,0,gBytesRec));
									}
							}
					}

			}

		/// <summary>
		/// Handles the greeting message in protocol Ver1.1, identifies with the server about what to use
		/// </summary>
		/// <param name="RawMsg"></param>
		void HandleGreetingMsg(string RawMsg)
			{
				SetConnectionState(Constants.eConnectionState.SettingUpEncryption);
				if(RawMsg.StartsWith("<UTF8>"))
					{
						RawMsg = RawMsg.Remove(0,"<UTF8>".Length);
						int Idx = RawMsg.IndexOf("<");
						gUseUTF8Strings = Boolean.Parse(RawMsg.Substring(0,Idx));
						RawMsg = RawMsg.Remove(0,Idx);
					}
				if(RawMsg.StartsWith("<Compression>"))
					{
						RawMsg = RawMsg.Remove(0,"<Compression>".Length);
						int Idx = RawMsg.IndexOf("<");
						gUseCompression = Boolean.Parse(RawMsg.Substring(0,Idx));
						if(gUseCompression ==  true)
							{
								gCompressor = new MiniLZO();
							}
						RawMsg = RawMsg.Remove(0,Idx);

					}
				if(RawMsg.StartsWith("<Encrypted>"))
					{
						RawMsg = RawMsg.Remove(0,"<Encrypted>".Length);
						gCryptService = new AsyncCryptoEngine();
						gCryptService.SetRemotePublicKey(RawMsg);
						gEncryptionStatus = Constants.eEncryptionStatus.UsingAsync;

						gSymCrypt = new SymCryptoEngine();
						gSymCrypt.GenerateKeys();

						SendString("ok:"+gSymCrypt.EncryptionKeys);

						gEncryptionStatus = Constants.eEncryptionStatus.UsingSymmetric;
						gCryptService.Dispose();

					}
				else
					{
						if(RawMsg.StartsWith("<NoEncryption>"))
							{
							gEncryptionStatus = Constants.eEncryptionStatus.NoEncryption;
							SendString("NoEncryptOk");
							}
							else
							{
								CallConnectionError(Constants.eErrorDetails.ProtocolError,"There is a protocol difference between server and client, update the software");
								return;
							}
					}
				Thread.Sleep(50);
				gClientFullyConnected = true;
				eventOnConnectCallback();
				SetConnectionState(Constants.eConnectionState.FullyConnected);
			}
		/// <summary>
		/// This is called whenver an error occurs, sets the connection state to error
		/// </summary>
		/// <param name="ED"></param>
		/// <param name="ExtraInformation"></param>
		void CallConnectionError(Constants.eErrorDetails ED, string ExtraInformation)
			{
				Constants.stErrorDetail TmpError = new Constants.stErrorDetail();
				TmpError.Details = ED;
				TmpError.ExtraInformation = ExtraInformation;
				SetConnectionState(Constants.eConnectionState.Error);
				CloseConnection();
				eventOnErrorCallback(TmpError);
			}
		/// <summary>
		/// get's data from the network stream, up to the max size in Max size
		/// </summary>
		/// <param name="MaxSize">The maximum buffer size to receive</param>
		/// <returns>true if no error occured, false otherwise</returns>
		bool GetDataFromBuffer(int MaxSize)
			{
				try
					{
						if( (gNetworkStream == null) || (gNetworkStream.CanRead == false) )
							{
								return false;
							}
						gBytesRec = gNetworkStream.Read(gReceiveBuffer , 0, MaxSize );
						if(gBytesRec == 0)
							{
								return false;

							}
						return true;

					}
				catch(ThreadAbortException )
					{
						gBytesRec = 0;
						return false;
					}
				catch(SocketException g)
					{
						CallConnectionError(Constants.eErrorDetails.ConnectionClosed,g.Message);
						return false;
					}
				catch(Exception g)
					{
						gBytesRec = 0;
						Constants.stErrorDetail NewError = new Constants.stErrorDetail();
						NewError.ExtraInformation = g.Message;
						NewError.Details = Constants.eErrorDetails.UnknownError;
						SetConnectionState(Constants.eConnectionState.Error);
						eventOnErrorCallback(NewError);
						CloseConnection();
						return false;
					}
			}
		
		/// <summary>
		/// This method is what gets the size of the new message, converts from ASCII to integer
		/// </summary>
		/// <param name="NewMsgSizeBuffer">The ASCII buffer to convert to a number</param>
		/// <param name="Length">Number of bytes in the buffer</param>
		/// <returns>Returns the integer set back to the calling method, -1 on failure</returns>
		int GetIntFromString(ref byte[] NewMsgSizeBuffer,int Length,out int UncompressedSize)
			{
				try
					{
					if(gUseCompression == true)
						{
							int PosOfDot = -1;

							for( int i = 0 ; i < Length ; i++)
							{
								if(NewMsgSizeBuffer[i] == '.')
								{
									PosOfDot = i;
								}
							}

							int MsgSize = Convert.ToInt32( Encoding.ASCII.GetString(NewMsgSizeBuffer,0,PosOfDot));
							UncompressedSize = Convert.ToInt32( Encoding.ASCII.GetString(NewMsgSizeBuffer,PosOfDot+1,Length-(PosOfDot+1)));
							if( (MsgSize < 0) || (UncompressedSize < 0) )
							{
								throw new FormatException("Invalid message size in header");
							}
							return MsgSize;

						}
					else
						{
							UncompressedSize = -1;
							int MsgSize = Convert.ToInt32( Encoding.ASCII.GetString(NewMsgSizeBuffer,0,Length ) );
							if(MsgSize < 0)
							{
								throw new FormatException("Invalid message size in header");
							}
							return MsgSize;
						
						}
					}
				catch(Exception f)
					{
						Constants.stErrorDetail NewError = new Constants.stErrorDetail();
						NewError.ExtraInformation = f.Message;
						UncompressedSize = -1;
						NewError.Details = Constants.eErrorDetails.ProtocolError;
						SetConnectionState(Constants.eConnectionState.Error);
						eventOnErrorCallback(NewError);
						CloseConnection();
						return -1;
					}
			}

		/// <summary>
		/// A method that decrypts the received data according to the current encryption setup.
		/// </summary>
		/// <param name="OrgData">This is the encrypted data</param>
		/// <returns>This is the decrypted data</returns>
		byte[] DecryptData(ref byte[] OrgData)
			{
				try
					{
						if(gEncryptionStatus == Constants.eEncryptionStatus.UsingSymmetric)
							{
								return gSymCrypt.Decrypt( ref OrgData);
							}
						else
							{
								return OrgData;
							}
					}
				catch(Exception j)
					{
						CallConnectionError(Constants.eErrorDetails.MessageError,"Error decrypting message: "+j.Message);
						return null;
					}
			}
		}
}
