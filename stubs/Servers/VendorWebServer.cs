/*
 * Stand-in for the vendor's web server (www.vendor.example): the update information, the station
 * list (made from stubs/vendor-web/stations.txt in StationExportImporter's compressed format), the
 * translation list (the program's own RadioStreamPlayer_Translations.dat, gzip-compressed), the
 * stations' playlists and endless audio-like streams, and a small web site for Find stations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using RSP_Shared;
using RSP_Shared.Lists;

namespace StandInServers
{
    internal class VendorWebServer
    {
        private const string gHost = "http://www.vendor.example";
        private const int gStreamBytesPerSecond = 16000;
        private readonly string gDataFolder;
        private readonly string gTranslationFile;

        public VendorWebServer(string DataFolder, string TranslationFile)
        {
            gDataFolder = DataFolder;
            gTranslationFile = TranslationFile;
        }

        public void Run(int Port)
        {
            TcpListener Listener = new TcpListener(IPAddress.Loopback, Port);
            Listener.Start();
            Console.WriteLine("Vendor web server on 127.0.0.1:" + Port);
            while (true)
            {
                TcpClient Client = Listener.AcceptTcpClient();
                new Thread(() => Serve(Client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient Client)
        {
            try
            {
                using (Client)
                using (NetworkStream Stream = Client.GetStream())
                {
                    StreamReader Reader = new StreamReader(Stream, Encoding.ASCII);
                    string[] RequestLine = (Reader.ReadLine() ?? "").Split(' ');
                    while (!string.IsNullOrEmpty(Reader.ReadLine()))
                    {
                    }
                    string Path = RequestLine.Length > 1 ? Uri.UnescapeDataString(RequestLine[1].Split('?')[0]) : "/";
                    Console.WriteLine("GET " + Path);
                    Answer(Path, Stream);
                }
            }
            catch (IOException)
            {
                //The client went away
            }
        }

        private void Answer(string Path, Stream Stream)
        {
            string Name = System.IO.Path.GetFileNameWithoutExtension(Path);
            string Extension = System.IO.Path.GetExtension(Path).ToLowerInvariant();
            if (Path == "/AutoUpdateFiles/RadioStreamPlayer_Update_v6.txt")
            {
                Send(Stream, "text/plain", Encoding.UTF8.GetBytes(UpdateInformation()));
            }
            else if (Path == "/StationList.zip")
            {
                Send(Stream, "application/octet-stream", StationListFile());
            }
            else if (Path == "/Translations.gz")
            {
                Send(Stream, "application/octet-stream", GZip(File.ReadAllBytes(gTranslationFile)));
            }
            else if (Path.StartsWith("/Stations/") && Extension == ".pls")
            {
                Send(Stream, "audio/x-scpls", Encoding.UTF8.GetBytes("[playlist]\r\nNumberOfEntries=1\r\nFile1=" + gHost + "/Streams/" + Name + "\r\nTitle1=" + Name + "\r\nLength1=-1\r\nVersion=2\r\n"));
            }
            else if (Path.StartsWith("/Stations/") && Extension == ".m3u")
            {
                Send(Stream, "audio/x-mpegurl", Encoding.UTF8.GetBytes("#EXTM3U\n#EXTINF:-1," + Name + "\n" + gHost + "/Streams/" + Name + "\n"));
            }
            else if (Path.StartsWith("/Stations/") && Extension == ".asx")
            {
                Send(Stream, "video/x-ms-asf", Encoding.UTF8.GetBytes("<ASX version = \"3.0\">\n<TITLE>" + Name + "</TITLE>\n<MoreInfo href = \"" + gHost + "/Site/\"/>\n<ENTRY><REF href = \"" + gHost + "/Streams/" + Name + "\"/></ENTRY>\n</ASX>\n"));
            }
            else if (Path.StartsWith("/Streams/"))
            {
                SendStream(Stream);
            }
            else if (Path == "/Site/" || Path == "/Site/index.html")
            {
                SendPage(Stream, "Stand-in radio site", "<a href=\"page2.html\">More stations</a> <a href=\"" + gHost + "/Stations/SiteRock.pls\">Site Rock</a>");
            }
            else if (Path == "/Site/page2.html")
            {
                SendPage(Stream, "More stations", "<a href=\"index.html\">Home</a> <a href=\"" + gHost + "/Stations/SiteJazz.m3u\">Site Jazz</a> <a href=\"" + gHost + "/Stations/SitePop.asx\">Site Pop</a> <a href=\"page3.html\">Even more</a>");
            }
            else if (Path == "/Site/page3.html")
            {
                SendPage(Stream, "Even more stations", "<a href=\"page4.html\">Archive</a> <a href=\"https://www.vendor.example/Stations/SiteSecure.pls\">Site Secure</a>");
            }
            else if (Path == "/Site/page4.html")
            {
                // the deepest page, cut off inside an image tag
                Send(Stream, "text/html", Encoding.UTF8.GetBytes("<html><body><a href=\"" + gHost + "/Stations/SiteDeep.pls\">Site Deep</a> <img src=\"logo.png\""));
            }
            else
            {
                SendPage(Stream, "www.vendor.example stand-in", "This page stands in for " + WebUtility.HtmlEncode(Path) + ". <a href=\"/Site/\">Stations site</a>");
            }
        }

        private string ReadValue(string FileName, string ItemName)
        {
            foreach (string Line in File.ReadAllLines(System.IO.Path.Combine(gDataFolder, FileName)))
            {
                if (Line.StartsWith(ItemName + ":"))
                {
                    return Line.Substring(ItemName.Length + 1).Trim();
                }
            }
            throw new InvalidDataException(ItemName + " is missing in " + FileName);
        }

        private string UpdateInformation()
        {
            string TranslationVersion = Regex.Match(File.ReadAllText(gTranslationFile), @"ListVersion=([0-9.]+)").Groups[1].Value;
            return "Program Version: " + ReadValue("versions.txt", "Program Version") + "\r\n" +
                "Beta Program Version: " + ReadValue("versions.txt", "Beta Program Version") + "\r\n" +
                "Normal URL: " + gHost + "/Download\r\n" +
                "Beta URL: " + gHost + "/DownloadBeta\r\n" +
                "TranslationListVersion: " + TranslationVersion + "\r\n" +
                "StationListVersion: " + ReadValue("stations.txt", "StationListVersion") + "\r\n" +
                "StationListDownloadUrl: " + gHost + "/StationList.zip\r\n" +
                "TranslationListUrl: " + gHost + "/Translations.gz\r\n";
        }

        private byte[] StationListFile()
        {
            RadioStations Stations = new RadioStations();
            TagsList Tags = new TagsList();
            foreach (string Line in File.ReadAllLines(System.IO.Path.Combine(gDataFolder, "stations.txt")))
            {
                string[] Parts = Line.Split('|');
                if (Line.StartsWith("#") || Parts.Length != 7)
                {
                    continue;
                }
                stRadioStation Station = new stRadioStation();
                Station.StationName = Parts[0];
                Station.StationUrlHigh = RSPUtils.GetStationUrlInformation(Parts[1]);
                Station.StationUrlMedium = RSPUtils.GetStationUrlInformation(Parts[2]);
                Station.StationUrlLow = RSPUtils.GetStationUrlInformation(Parts[3]);
                Station.StationHomePage = Parts[4];
                Station.Folder = Parts[5];
                Station.StationStatus = eStationStatus.Orginal;
                Station.Tags = new List<short>();
                foreach (string Tag in Parts[6].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] TypeAndName = Tag.Split(':');
                    TagsList.eTagType Type = (TagsList.eTagType)Enum.Parse(typeof(TagsList.eTagType), TypeAndName[0]);
                    Station.Tags.Add((short)Tags.AddItem(TypeAndName[1], Type));
                }
                Stations.AddItem(Station);
            }
            string TempFile = System.IO.Path.GetTempFileName();
            new StationExportImporter().WriteCurrentListToFile(TempFile, ref Stations, ref Tags, true);
            byte[] ListFile = File.ReadAllBytes(TempFile);
            File.Delete(TempFile);
            return ListFile;
        }

        private static byte[] GZip(byte[] Data)
        {
            MemoryStream Output = new MemoryStream();
            using (GZipStream Zip = new GZipStream(Output, CompressionMode.Compress))
            {
                Zip.Write(Data, 0, Data.Length);
            }
            return Output.ToArray();
        }

        private static void SendPage(Stream Stream, string Title, string Body)
        {
            Send(Stream, "text/html", Encoding.UTF8.GetBytes("<html><head><title>" + Title + "</title></head><body><h1>" + Title + "</h1><p>" + Body + "</p></body></html>"));
        }

        private static void Send(Stream Stream, string ContentType, byte[] Content)
        {
            byte[] Header = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: " + ContentType + "\r\nContent-Length: " + Content.Length + "\r\nConnection: close\r\n\r\n");
            Stream.Write(Header, 0, Header.Length);
            Stream.Write(Content, 0, Content.Length);
        }

        /// <summary>
        /// An audio-like stream: noise at a steady rate until the listener goes away, an hour at the most
        /// </summary>
        private static void SendStream(Stream Stream)
        {
            byte[] Header = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: audio/mpeg\r\nConnection: close\r\n\r\n");
            Stream.Write(Header, 0, Header.Length);
            Random Noise = new Random();
            byte[] Chunk = new byte[gStreamBytesPerSecond / 10];
            for (int i = 0; i < 36000; i++)
            {
                Noise.NextBytes(Chunk);
                Stream.Write(Chunk, 0, Chunk.Length);
                Thread.Sleep(100);
            }
        }
    }
}
