using System;
using System.Collections;
using System.Windows.Forms;

using System.Threading;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;


namespace Radio_Stream_Player
{
   [Serializable]
   class SingletonController : MarshalByRefObject
   {
      public delegate void ReceiveDelegate(string[] args);

      const int ListenChannel = 5439;
      static TcpChannel m_TCPChannel = null;
      static Mutex m_Mutex = null;
      static ReceiveDelegate m_Receive = null;

      public static ReceiveDelegate Receiver { set { m_Receive = value; } get { return m_Receive; } }

      public static bool IamFirst(ReceiveDelegate r)
      {
         if (IamFirst())
         {
            Receiver += r;
            return true;
         }
         else
         {
            return false;
         }
      }

      public static bool IamFirst()
      {
         // Construct a mutex, use a fixed application name
         // as the mutex name.
         string name = "RadioStreamPlayer";
         name = name.Replace("\\", "_");

         // This will now automatically be shared between all instances
         // of this app on this machine.
         m_Mutex = new Mutex(false, name);

         // Attempt to get control of the mutex.  If we get it, we're
         // the first guy to run.  If not, we're a follower.
         if (m_Mutex.WaitOne(1, true))
         {
            // This is the first thread to attempt to get ownership of the mutex.
            // Establish the single-instance network channel.
            try
            {
               CreateInstanceChannel();
            }
            catch { }

            // We'll return true in this case, indicating that we're the
            // first instance to run.
            return (true);
         }
         else
         {
            // Unable to get control of the mutex, meaning that another
            // guy is running and owns it.  Release our interest and return
            // a value indicating that we're not first. 
            m_Mutex.Close();
            m_Mutex = null;
            return (false);
         }
      }

      static void CreateInstanceChannel()
      {
         
         IDictionary props = new Hashtable();
         props["port"] = ListenChannel;
         props["rejectRemoteRequests"] = true;
         m_TCPChannel = new TcpChannel(props, null, null);
         ChannelServices.RegisterChannel(m_TCPChannel, true);

         RemotingConfiguration.RegisterWellKnownServiceType(
             System.Type.GetType("Radio_Stream_Player.SingletonController"),
             "SingletonController", WellKnownObjectMode.SingleCall);

      }

      public static void Cleanup()
      {
         if (m_Mutex != null)
         {
            m_Mutex.Close();
         }
         if (m_TCPChannel != null)
         {
            m_TCPChannel.StopListening(null);
         }
         m_Mutex = null;
         m_TCPChannel = null;
      }

      

   
      public static void Send(string[] s)
      {
         
         // Create a channel.
         TcpChannel chan = new TcpChannel();
         ChannelServices.RegisterChannel(chan, true);


         SingletonController rem;
         try
         {
            // Create an instance of the remote object.
            rem = (SingletonController)Activator.GetObject(
            typeof(SingletonController),
            "tcp://localhost:" + ListenChannel + "/SingletonController");
         }
         catch (Exception ex)
         {
            Console.WriteLine("Exception: " + ex.Message);
            throw;
         }
         if (s == null || s.Length == 0)
         {
            s = new string[]{"NoArgs"};
         }
         rem.Receive(s);
      }

    

      public void Receive(string[] s)
      {
         if (m_Receive != null) { m_Receive(s); }
      }

   }


}
