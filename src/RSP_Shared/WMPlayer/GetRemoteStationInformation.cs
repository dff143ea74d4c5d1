/*
 * Looks up a station from a playlist given as a local path or an http address and reports the
 * result through one GRSIParseDone callback. GetStationInformation resets the per-request state,
 * then either reads the file directly or starts an HttpDownloader whose completion or error
 * callback carries the work on. ParseAllInformation picks a parser by URL type. WinAmp content is
 * scanned for NumberOfEntries, File and Title lines, and anything else for an M3U or ASX title and
 * an ASX MoreInfo link. The parsers write into shared fields and a success flag, which
 * ParseAllInformation hands to the callback in a single call.
 */
using System;
using System.Text;

namespace RSP_Shared.WMPlayer
{
    /// <summary>
    /// Gets the remote information from WinAmp, M3U or ASX files online or offline, it can
    /// retrive the title and sometimes a webpage link for parsing also
    /// </summary>
    internal class GetRemoteStationInformation
    {
        private SolreRen.AutomaticUpdateSystems.HttpDownloader gWebDownloader;
        private GRSIParseDone gOnParseDone;
        private RSP_Shared.Lists.eStationURLType gUrlType;

        /// <summary>
        /// Only stored for callers through IsTempStation; parsing does not read it.
        /// </summary>
        private bool gDoingTempStation = false; //Set during synconizer moves
        private string gFileURL;        //Used also for synconizer moves
        private string gStationTitle;
        private string[] gStationsUrls;
        private string gWebpageURL;

        /// <summary>
        /// Starts true for each request, and the parsers only ever clear it, so one bad line marks
        /// the whole result as failed.
        /// </summary>
        private bool gWasSuccfullParsing;

        public delegate void GRSIParseDone(bool WasSuccefull, string[] Stations, string Title, string WebPageURL);

        public event GRSIParseDone eParseDone
        {
            add
            {
                this.gOnParseDone += value;
            }
            remove
            {
                this.gOnParseDone -= value;
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="_Event">The event dealing with when parsing is finished</param>
        public GetRemoteStationInformation(GRSIParseDone _Event)
        {
            this.gWasSuccfullParsing = true;
            // The constructor's handler is first in the callback chain; more handlers can be added
            // through eParseDone.
            this.gOnParseDone += _Event;
            this.gUrlType = RSP_Shared.Lists.eStationURLType.ERROR;
            this.gWebDownloader = new SolreRen.AutomaticUpdateSystems.HttpDownloader();
            gWebDownloader.cbOnDoneWorking = new SolreRen.AutomaticUpdateSystems.HttpDownloader.dOnDoneWorking(this.cbOnDownloadCompelete);
            gWebDownloader.cbOnError = new SolreRen.AutomaticUpdateSystems.HttpDownloader.dOnError(this.cbOnTransferError);
        }

        /// <summary>
        /// If its a file, does this determine if its a temporary station or not
        /// </summary>
        public bool IsTempStation
        {
            get { return this.gDoingTempStation; }
            set { this.gDoingTempStation = value; }
        }

        public string FileURL
        {
            get { return this.gFileURL; }
        }

        public void Abort()
        {
            gWebDownloader.Stop();
        }

        /// <summary>
        /// Used to decide if the input is a file or a URL, and to parse it
        /// </summary>
        public void GetStationInformation(string FileOrURL)
        {
            gUrlType = RSP_Shared.Lists.eStationURLType.ERROR;
            gFileURL = FileOrURL;
            //Nothing of an earlier station's parsing is kept
            gWasSuccfullParsing = true;
            gStationTitle = null;
            gStationsUrls = null;
            gWebpageURL = null;

            // The URL type decides the parser later. The http test below is separate from it, is
            // case-sensitive, and also matches "https" addresses.
            gUrlType = RSPUtils.GetStationUrlInformation(FileOrURL).URLType;

            if (FileOrURL.StartsWith("http") == true)
            {
                // Returns before any parsing happens; the result comes through
                // cbOnDownloadCompelete or cbOnTransferError.
                gWebDownloader.Download(FileOrURL);
            }
            else
            {
                if (!System.IO.File.Exists(FileOrURL))
                {
                    gWasSuccfullParsing = false;
                    // A missing file reports failure with all three values null and skips the "No
                    // title found" default.
                    gOnParseDone.Invoke(false, null, null, null);
                    return;
                }

                string FileContent = System.IO.File.ReadAllText(FileOrURL);
                ParseAllInformation(FileContent);
            }
        }

        private void ParseContentForURLs(string ContentToParse)
        {

            string[] LineItems = ContentToParse.Split('\n');

            int FileItemIndex = 0;
            int TitleItemIndex = 0;
            int CharSpot;
            foreach (string Item in LineItems)
            {
                if (Item.StartsWith("NumberOfEntries", StringComparison.OrdinalIgnoreCase) == true)
                {
                    // If the line has no '=', the index is -1, the whole line goes to TryParse,
                    // and the parse fails.
                    CharSpot = Item.IndexOf('=');
                    if (CharSpot == 0)
                    {
                        gWasSuccfullParsing = false;
                        return;
                    }

                    int NumberOfEnteries = 0;
                    if (Int32.TryParse(Item.Substring(CharSpot + 1), out NumberOfEnteries) == false || NumberOfEnteries < 0)
                    {
                        gWasSuccfullParsing = false;
                        return;
                    }

                    // The size is capped at the line count, so "NumberOfEntries=50" in a 10-line
                    // file gives 10 slots. A negative count was already rejected above.
                    gStationsUrls = new string[Math.Min(NumberOfEnteries, LineItems.Length)];
                    break;
                }
            }

            // If no NumberOfEntries line exists, the array stays null and the first File line
            // fails the parse.
            foreach (string Item in LineItems)
            {
                if (Item.Length > 5)
                {
                    // File lines fill slots in the order they appear, not by the number in their
                    // key, and any line starting with "File" counts.
                    if (Item.StartsWith("File", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        CharSpot = Item.IndexOf('=');
                        if (this.gStationsUrls == null || CharSpot == -1 || FileItemIndex >= this.gStationsUrls.Length)
                        {
                            gWasSuccfullParsing = false;
                            // Scanning stops here, but the URLs collected so far are still passed
                            // on together with the failure flag.
                            break;
                        }

                        // Trim also removes the '\r' left behind when CRLF text is split on '\n'.
                        this.gStationsUrls[FileItemIndex] = Item.Substring(CharSpot + 1).Trim();
                        FileItemIndex += 1;
                    }
                    else if(Item.StartsWith("Title", StringComparison.OrdinalIgnoreCase) == true)
                    {
                        CharSpot = Item.IndexOf('=');
                        if (CharSpot == -1)
                        {
                            gWasSuccfullParsing = false;
                            break;
                        }

                        // Each Title line overwrites the previous one, so the last one wins.
                        this.gStationTitle = Item.Substring(CharSpot + 1).Trim();
                        TitleItemIndex += 1;
                    }
                }
            }
        }

        private void ParseContentForTitle(string ContentToParse)
        {
            string[] LineItems = ContentToParse.Split('\n');

            if (ContentToParse.StartsWith("#EXTM3U") && LineItems.Length > 1)
            {
                // The title is the text after the first comma of the second line, so
                // "#EXTINF:-1,My Station" gives "My Station". With no comma, the whole line is
                // used.
                gStationTitle = (LineItems[1].Substring(LineItems[1].IndexOf(',') + 1));
            }
            else if (ContentToParse.StartsWith("<ASX version"))
            {
                // The ASX markers are matched case-sensitively, and the MoreInfo lookup below
                // needs exactly the spacing shown.
                int TitleStart = ContentToParse.IndexOf("<TITLE>");
                int TitleEnd = ContentToParse.IndexOf("</TITLE>");

                if (TitleStart == -1 || TitleEnd == -1)
                {
                    return;
                }

                TitleStart += "<TITLE>".Length;

                gStationTitle = ContentToParse.Substring(TitleStart, TitleEnd - TitleStart).Trim();

                TitleStart = ContentToParse.IndexOf("<MoreInfo href = \"");
                TitleEnd = TitleStart == -1 ? -1 : ContentToParse.IndexOf("/>", TitleStart);
                if (TitleStart > -1 && TitleEnd > -1)
                {
                    TitleStart += "<MoreInfo href = \"".Length;
                    // The text runs up to the next "/>". For `<MoreInfo href = "page" />` it is
                    // `page" `; the quote becomes a space, and Trim leaves `page`.
                    gWebpageURL = ContentToParse.Substring(TitleStart, TitleEnd - TitleStart);
                    gWebpageURL = gWebpageURL.Replace('"', ' ');
                    gWebpageURL = gWebpageURL.Trim();
                }
            }
        }

        private void ParseAllInformation(string FileOrUrlContent)
        {
            if (gUrlType == RSP_Shared.Lists.eStationURLType.WinAmp)
            {
                ParseContentForURLs(FileOrUrlContent);
            }
            else
            {
                ParseContentForTitle(FileOrUrlContent);
            }

            // The default title is applied even when parsing failed.
            if (gStationTitle == null || gStationTitle.Length == 0)
            {
                gStationTitle = "No title found";
            }

            // gStationsUrls is non-null only for WinAmp content that has a NumberOfEntries line.
            gOnParseDone.Invoke(gWasSuccfullParsing, gStationsUrls, gStationTitle, gWebpageURL);
        }
     
        /// <summary>
        /// Event for downloading URL information
        /// </summary>
        private void cbOnDownloadCompelete(int ClientID)
        {
            // The body is decoded as UTF-8 whatever the server declares, and ClientID is not
            // checked.
            string WinAmpFileContent = System.Text.Encoding.UTF8.GetString(gWebDownloader.DownloadedContent);
            ParseAllInformation(WinAmpFileContent);
        }

        /// <summary>
        /// Handles download errors
        /// </summary>
        private void cbOnTransferError(int ClientID, SolreRen.AutomaticUpdateSystems.HttpDownloader.eDownloadStatus e)
        {
            // The download status is not passed on; callers see only a failure with null values.
            gOnParseDone.Invoke(false, null, null, null);
        }

        private void cbUpdateProgress(int ClientID, long BytesRead, long TotalBytes)
        {
            
        }
    }
}
