/*
 * Sends UTF-8 text as UDP datagrams to one fixed address and port, and listens on a port on a
 * background thread. StartListener must run before StopListener, and both listener callbacks must
 * be set first, since the receive loop calls them without null checks; any exception ends the
 * loop, goes to the error callback and closes the client.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DataTransfer.UdpBroadCast
{
	public class UdpBroadCastSend
	{
		Socket g_Socket;
		IPEndPoint g_EndPoint; 
		public UdpBroadCastSend(string TargetAddress, int Port )
		{
			g_Socket			= new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			// Needed so SendTo may target a broadcast address; without it the socket refuses such
			// a send with a SocketException.
			g_Socket.EnableBroadcast = true;

			IPAddress  NewAddr	= IPAddress.Parse(TargetAddress);
			g_EndPoint			= new IPEndPoint(NewAddr, Port);
		}


		public void SendString(string TheText)
		{
				g_Socket.SendTo(System.Text.Encoding.UTF8.GetBytes(TheText), g_EndPoint);
		}
	}

	public class UdpBroadCastListen
	{
		int g_ListenPort;
		Thread g_ListenThread;
		UdpClient g_UdpClientListener;
		IPEndPoint g_IPEndpoint;

		public delegate void DataRecived(string SenderEndPoint, byte[] RecData);
		internal event DataRecived m_DataRecivedCallback;

		public delegate void OnError(string Error);
		event OnError m_OnErrorCallback;
		
		public UdpBroadCastListen(int Port)
		{
			g_ListenPort         = Port;
		}

		public DataRecived CallbackDataRecived
			{
				set{m_DataRecivedCallback = value;}
			}
		
		public OnError CallBackOnError
			{
				set{m_OnErrorCallback = value;}
			}

		private void ListenForData()
		{
			// this method loops forever
			try
			{
				do
				{
					// Receive blocks until a datagram arrives and overwrites g_IPEndpoint with its
					// sender, so the callback gets that sender as address:port.
					byte[] bytes = g_UdpClientListener.Receive(ref g_IPEndpoint);

					m_DataRecivedCallback(g_IPEndpoint.ToString(),bytes);
				}while(true);


			}
			catch(Exception e)
			{
				m_OnErrorCallback(e.ToString());
			}
			finally
			{
				g_UdpClientListener.Close();
			}
		}

		public void StartListener()
		{
			g_UdpClientListener   = new UdpClient(g_ListenPort);
			g_IPEndpoint			 = new IPEndPoint(IPAddress.Any,g_ListenPort);
			g_ListenThread		 = new Thread( new ThreadStart(ListenForData));
			g_ListenThread.Name   = "Listen for data";
			g_ListenThread.Start();
		}

		public void StopListener()
		{
			g_ListenThread.Abort();
			// the abort doesn't reach a thread waiting in Receive, closing the client ends the wait and frees the port
			g_UdpClientListener.Close();
			
		}
	}
}
