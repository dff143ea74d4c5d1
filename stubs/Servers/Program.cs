/*
 * Starts one stand-in server (DTServer keeps one instance per process, so each DT server runs in a
 * process of its own), listening on this machine only:
 *   StandInServers web   [port] [data folder] [translation file]  - www.vendor.example, port 80
 *   StandInServers crash [port] [folder]  - errorreport.example:4501, keeps each crash report in a file
 *   StandInServers share [port] [folder]  - errorreport.example:4805, keeps each shared station list
 */
using System;
using System.IO;
using System.Threading;
using DataTransfer.Server;
using RSP_Shared.Lists;

namespace StandInServers
{
    internal static class Program
    {
        private static string gFolder;

        private static int Main(string[] Args)
        {
            string Mode = Args.Length > 0 ? Args[0] : "";
            string Here = AppDomain.CurrentDomain.BaseDirectory;
            if (Mode == "web")
            {
                new VendorWebServer(Args.Length > 2 ? Args[2] : Path.Combine(Here, "vendor-web"),
                    Args.Length > 3 ? Args[3] : Path.Combine(Here, "RadioStreamPlayer_Translations.dat")).Run(Port(Args, 80));
                return 0;
            }
            if (Mode != "crash" && Mode != "share")
            {
                Console.Error.WriteLine("Usage: StandInServers web|crash|share [port] [folder]");
                return 2;
            }
            gFolder = Args.Length > 2 ? Args[2] : Path.Combine(Path.GetTempPath(), "stand-in-" + Mode);
            Directory.CreateDirectory(gFolder);
            DTServer Server = new DTServer();
            Server.cbOnConnect = (ClientID, EndPoint) => Console.WriteLine("Connected " + EndPoint);
            Server.cbOnDisconnect = (ClientID, EndPoint) => Console.WriteLine("Disconnected " + EndPoint);
            Server.cbOnError = (ClientID, Error) => Console.WriteLine("Error " + Error.Details + " " + Error.ExtraInformation);
            if (Mode == "crash")
            {
                Server.cbDataRecived = (ClientID, Data) => Server.SendString(ClientID, KeepCrashReport(Server.GetStringFromBytes(Data)));
            }
            else
            {
                Server.cbDataRecived = (ClientID, Data) => Server.SendString(ClientID, ShareStations(Server.GetStringFromBytes(Data)));
            }
            Server.ListenForConnections("127.0.0.1", Port(Args, Mode == "crash" ? 4501 : 4805));
            Console.WriteLine(Mode + " server on 127.0.0.1, keeping files in " + gFolder);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        private static int Port(string[] Args, int Default)
        {
            return Args.Length > 1 ? int.Parse(Args[1]) : Default;
        }

        private static string NewFile(string Name)
        {
            return Path.Combine(gFolder, Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".txt");
        }

        /// <summary>
        /// "NewCrash2:App:Version:reports" or "NewCrash:reports", each report kept in a file of its own
        /// </summary>
        private static string KeepCrashReport(string Message)
        {
            if (!Message.StartsWith("NewCrash2:") && !Message.StartsWith("NewCrash:"))
            {
                return "error";
            }
            File.WriteAllText(NewFile("CrashReport"), Message);
            Console.WriteLine("Crash report kept: " + Message.Length + " characters");
            return "allok";
        }

        /// <summary>
        /// "Login|version|hardware hash|name|url" then "SendingFullList|list", the list read back and kept
        /// </summary>
        private static string ShareStations(string Message)
        {
            if (Message.StartsWith("Login|"))
            {
                Console.WriteLine("Login from " + Message.Split('|')[3]);
                return "LoginOk";
            }
            if (!Message.StartsWith("SendingFullList|"))
            {
                return "error";
            }
            string ListFile = NewFile("StationList");
            File.WriteAllText(ListFile, Message.Substring("SendingFullList|".Length));
            try
            {
                RadioStations Stations = new RadioStations();
                TagsList Tags = new TagsList();
                StationExportImporter.stStationListImporter Read = new StationExportImporter().ReadListFromFile(ListFile, ref Stations, ref Tags);
                Console.WriteLine("Station list kept: " + Read.StationsAdded + " stations, " + Read.TagsAdded + " tags in " + ListFile);
                return "allok";
            }
            catch (Exception Ex)
            {
                Console.WriteLine("Unreadable station list: " + Ex.Message);
                return "error";
            }
        }
    }
}
