// Example for DataTransfer: a DTServer and a DTClient on this machine with encryption and
// compression, a UDP broadcast to a listener on this machine, and passwords of each kind.
using System;
using System.Text;
using System.Threading;
using DataTransfer.Client;
using DataTransfer.Cryptography;
using DataTransfer.Server;
using DataTransfer.UdpBroadCast;

/// <summary>
/// Each callback below runs when the server raises it; the data callback answers the same client ID
/// it heard from, so the client's text of 53 characters comes back as "you sent 53 characters".
/// </summary>
static class Program
{
    static void Main()
    {
        const int Port = 4600;
        DTServer Server = new DTServer(true) { UseCompression = true, UseUTF8Strings = true };
        Server.cbOnConnect = (ID, EndPoint) => Console.WriteLine("Server: client " + ID + " connected from " + EndPoint);
        Server.cbOnDisconnect = (ID, EndPoint) => Console.WriteLine("Server: client " + ID + " left");
        Server.cbOnError = (ID, Error) => Console.WriteLine("Server error: " + Error.Details + " " + Error.ExtraInformation);
        Server.cbDataRecived = (ID, Data) =>
        {
            string Message = Server.GetStringFromBytes(Data);
            Console.WriteLine("Server got: " + Message);
            Server.SendString(ID, "Hello client, you sent " + Message.Length + " characters");
        };
        Server.ListenForConnections("127.0.0.1", Port);

        // Both the client's data callback and its error callback set this event, so the wait below
        // ends on an answer or on a failure.
        ManualResetEvent Answered = new ManualResetEvent(false);
        DTClient Client = new DTClient();
        // The client sends only once its connect callback fires, so nothing is sent before the
        // connection exists.
        Client.cbOnConnect = () => Client.SendString("Hello server, this text goes encrypted and compressed");
        Client.cbOnDisconnect = () => Console.WriteLine("Client: disconnected");
        Client.cbOnError = Error => { Console.WriteLine("Client error: " + Error.Details); Answered.Set(); };
        Client.cbDataRecived = Data => { Console.WriteLine("Client got: " + Client.GetStringFromBytes(Data)); Answered.Set(); };
        Client.Connect("127.0.0.1", Port);
        // The wait is capped at 10 seconds, so the example goes on even if neither callback fires.
        Answered.WaitOne(10000);
        Console.WriteLine("Client traffic: " + Client.TrafficStats.DataSent + " bytes of data sent as " + Client.TrafficStats.RealDataSent + " bytes");
        Client.CloseConnection();
        Server.CloseConnection();

        ManualResetEvent Heard = new ManualResetEvent(false);
        // The listener is started before anything is sent, because a UDP datagram that arrives
        // before a socket is bound to the port is lost.
        UdpBroadCastListen Listener = new UdpBroadCastListen(4601);
        Listener.CallbackDataRecived = (From, Data) => { Console.WriteLine("UDP from " + From + ": " + Encoding.UTF8.GetString(Data)); Heard.Set(); };
        // Listener errors are ignored; the wait below still ends after 5 seconds.
        Listener.CallBackOnError = Error => { };
        Listener.StartListener();
        new UdpBroadCastSend("127.0.0.1", 4601).SendString("A broadcast on this machine");
        Heard.WaitOne(5000);
        Listener.StopListener();

        GeneratePassword Passwords = new GeneratePassword();
        // One password is made for each value of the PasswordType enum, with 12 as the second
        // argument.
        foreach (GeneratePassword.PasswordType Kind in Enum.GetValues(typeof(GeneratePassword.PasswordType)))
        {
            Console.WriteLine("Password (" + Kind + "): " + Passwords.Generate(Kind, 12));
        }
        // Environment.Exit ends the process even if foreground threads are still running.
        Environment.Exit(0);
    }
}
