/*
 * Crawls a website from a start address, downloading pages one at a time and scanning each for
 * links, so that addresses ending in the wanted endings can be reported. Every address seen is
 * kept once in gUrlsDiscovered with a status and a link depth. A background TaskMaster thread
 * picks the first NotChecked entry and hands it to a free HttpDownloader. The downloader's
 * completion callback parses the page, adds new links, marks the entry Checked and wakes the
 * TaskMaster again. The search ends when no NotChecked entry remains and no downloader is fetching
 * or reading a page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SolreRen.AutomaticUpdateSystems;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.IO;

namespace Radio_Stream_Player.EditStationList
{
    public class WebSpider : IDisposable
    {
        /// <summary>
        /// Links found at this depth or deeper are stored as ToDeep instead of being queued; the
        /// start page is depth 0.
        /// </summary>
        private const int NormalSearchDepth = 6;
        private const int DeepSearchDepth = 6;
        /// <summary>
        /// Number of HttpDownloader slots; ClientID is set to the slot index, and every
        /// per-downloader loop runs this many times.
        /// </summary>
        private const int SearchThreads = 1;

        public delegate void NewStationURL(string NewStationURL);
        public delegate void NewURLDiscovered(Boolean WasUnique);
        public delegate void UpdateTick();
        public delegate void SearchingFinnished();
        /// <summary>
        /// Receives the running total of bytes downloaded in this search, not the size of one page.
        /// </summary>
        public delegate void DownloadedBytes(long BytesGotten);

        /// <summary>
        /// Lifecycle of a discovered address; DownloadNextFile only ever takes NotChecked entries.
        /// </summary>
        public enum eURLStatus
        {
            NotChecked,
            Checked,
            /// <summary>
            /// Set when a downloader is given the address and kept until its page has been read,
            /// which IsReadingPage relies on.
            /// </summary>
            Checking,
            /// <summary>
            /// Matches a wanted ending; it is reported through cbNewStationFound and is never
            /// downloaded.
            /// </summary>
            UrlOfInterest,
            DontCheck,
            ErrorChecking,
            /// <summary>
            /// Too many link hops from the start page; DoDeepSearch puts these back to NotChecked.
            /// </summary>
            ToDeep
        }
        /// <summary>
        /// A struct, so an entry read from the List is a copy and must be written back after its
        /// Status changes.
        /// </summary>
        public struct stUrlInformation
        {
            /// <summary>
            /// Directory-style base produced by GetUrlBase, used to resolve relative links found on
            /// this page and also compared in GetURLIndex.
            /// </summary>
            public String BaseURL1;
            public String URLToCheck;
            public int UrlDepth;
            public eURLStatus Status;
        }
        /// <summary>
        /// Kept in an array, so gWebDownloaders[i].Field assignments change the stored element
        /// directly, unlike the struct entries in the List.
        /// </summary>
        public struct stDownloader
        {
            public HttpDownloader Downloader;
            public int UrlDepth;
            public String UrlBase;
            /// <summary>
            /// Position in gUrlsDiscovered of the page this downloader was last given; the
            /// completion and error callbacks update that entry.
            /// </summary>
            public int UrlIndex;
        }

        private Thread gThreadTaskMaster;
        private stDownloader[] gWebDownloaders;

        /// <summary>
        /// Cleared by TaskMasterWake and set again by the TaskMaster loop; volatile because
        /// callback threads and the TaskMaster thread share it.
        /// </summary>
        private volatile Boolean gTaskMasterSleep;
        /// <summary>
        /// Once true the TaskMaster loop exits and TaskMasterWake does nothing;
        /// SearchWebsiteForStations resets it.
        /// </summary>
        private volatile Boolean gTaskMasterDieTime;
        /// <summary>
        /// Every distinct address seen in the current search, cleared at each new search and on
        /// Dispose.
        /// </summary>
        private List<stUrlInformation> gUrlsDiscovered;
        private Boolean gIsDisposing;
        /// <summary>
        /// When set, CheckNewURL drops links whose text does not contain gBaseURL, without
        /// recording them.
        /// </summary>
        private Boolean gDontLeaveDomain;
        private int gSearchDepth;
        private Int64 gBytesDownloaded;

        private NewStationURL gNewStationFound;
        private UpdateTick gUpdateTick;
        private SearchingFinnished gSearchingFinnished;
        private DownloadedBytes gDownloadedBytes;

        /// <summary>
        /// The normalized start address, always ending in '/', also used as the substring test for
        /// DontLeaveDomain.
        /// </summary>
        private String gBaseURL;
        /// <summary>
        /// Endings that mark a link DontCheck; starts with ".css".
        /// </summary>
        private List<String> gIgnoreURLEndings;
        /// <summary>
        /// Must be assigned before links are found, because GetURLStatus reads its Length.
        /// </summary>
        private String[] gUrlsEndingWeAreLookingFor;

        public Boolean DontLeaveDomain 
        { 
            get{return gDontLeaveDomain;}
            set{gDontLeaveDomain=value;}
        }
        public String[] UrlsEndingWeAreLookingFor
        {
            get{return gUrlsEndingWeAreLookingFor;}
            set{gUrlsEndingWeAreLookingFor=value;}
        }
        /// <summary>
        /// Shares its field with the eNewStationURL event, so assigning here replaces every handler
        /// added through the event.
        /// </summary>
        public NewStationURL cbNewStationFound
        {
            get { return gNewStationFound; }
            set { gNewStationFound = value; }
        }
        public DownloadedBytes cbDownloadedBytes
        {
            get { return gDownloadedBytes; }
            set { gDownloadedBytes = value; }
        }
        public UpdateTick cbUpdateTick
        {
            get { return gUpdateTick; }
            set { gUpdateTick = value; }
        }
        public SearchingFinnished cbSearchingFinnished
        {
            get { return gSearchingFinnished; }
            set { gSearchingFinnished = value; }
        }

        /// <summary>
        /// Synchronized instance accessors lock on this object, so adds and removes from different
        /// threads do not lose handlers.
        /// </summary>
        public event NewStationURL eNewStationURL
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                gNewStationFound += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                gNewStationFound -= value;
            }

        }
        public event UpdateTick eUpdateTick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                gUpdateTick += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                gUpdateTick -= value;
            }

        }
        public event SearchingFinnished eSearchingFinnished
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                gSearchingFinnished += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                gSearchingFinnished -= value;
            }

        }
        public event DownloadedBytes eDownloadedBytes
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                gDownloadedBytes += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                gDownloadedBytes -= value;
            }

        }


        /// <summary>
        /// Creates the downloader slots and wires their progress, completion and error callbacks to
        /// this spider before any search starts.
        /// </summary>
        public WebSpider()
        {
            gUrlsDiscovered = new List<stUrlInformation>();
            gWebDownloaders = new stDownloader[SearchThreads];

            gIgnoreURLEndings = new List<string>();
            gIgnoreURLEndings.Add(".css");

            for (int i = 0; i < SearchThreads; i++)
            {
                gWebDownloaders[i].Downloader = new HttpDownloader();
                // The callbacks only report a ClientID, so the slot index is stored here to find
                // the slot again.
                gWebDownloaders[i].Downloader.ClientID = i;
                gWebDownloaders[i].Downloader.cbProgressReports = new HttpDownloader.dOnProgressReports(this.cbUpdateProgress);
                gWebDownloaders[i].Downloader.cbOnDoneWorking = new HttpDownloader.dOnDoneWorking(this.cbOnDownloadCompelete);
                gWebDownloaders[i].Downloader.cbOnError = new HttpDownloader.dOnError(this.cbOnTransferError);
            }

        }

        /// <summary>
        /// Endings are matched case-insensitively at the end of the full address, so a value such
        /// as ".jpg" covers "a.JPG".
        /// </summary>
        public void AddExtentionIgnore(String ExtIgnore)
        {
            gIgnoreURLEndings.Add(ExtIgnore);
        }

        /// <summary>
        /// gIsDisposing makes DownloadNextFile return, and AbortSearch stops the TaskMaster and the
        /// transfers before the downloaders are disposed.
        /// </summary>
        public void Dispose()
        {
            gIsDisposing = true;
            AbortSearch();
            for (int i = 0; i < SearchThreads; i++)
            {
                gWebDownloaders[i].Downloader.Dispose();
            }
            // Clearing these fields also removes every handler added through the matching events.
            cbNewStationFound = null;
            cbUpdateTick = null;
            cbSearchingFinnished = null;
            cbDownloadedBytes = null; 
            gUrlsDiscovered.Clear();
        }

        /// <summary>
        /// Starts a new search: resets state, normalizes the address, queues it as the depth-0
        /// entry, starts its download directly and starts a new TaskMaster thread asleep.
        /// </summary>
        public void SearchWebsiteForStations(String sURL)
        {
            
            gSearchDepth = NormalSearchDepth;
            gBytesDownloaded = 0;
            gUrlsDiscovered.Clear();

            sURL = sURL.Replace('\\', '/');

            //Check that theres http on it
            int i = sURL.IndexOf("//");
            if (i == -1)
            {
                sURL = "http://" + sURL;
            }

            //Check if it ends with slash
            if (!sURL.EndsWith("/"))
            {
                sURL += "/";
            }
            
            gBaseURL = sURL;

            // UrlIndex 0 points the first completion callback at the seed entry added below, which
            // is always at index 0 after the Clear.
            for (int j = 0; j < SearchThreads; j++)
            {
                gWebDownloaders[j].UrlDepth = 0;
                gWebDownloaders[j].UrlIndex = 0;
                if (gWebDownloaders[j].Downloader.IsWorking)
                {
                    gWebDownloaders[j].Downloader.Stop();
                }
            }

            stUrlInformation NewStation = new stUrlInformation();
            NewStation.Status = eURLStatus.NotChecked;
            NewStation.UrlDepth = 0;
            NewStation.BaseURL1 = GetUrlBase(sURL);
            NewStation.URLToCheck = gBaseURL;
            gUrlsDiscovered.Add(NewStation);

            // The seed is fetched here rather than by the TaskMaster, which starts asleep and is
            // first woken by this download's completion or error callback.
            gWebDownloaders[0].Downloader.Download(sURL);

            gTaskMasterSleep = true;
            gTaskMasterDieTime = false;
            gThreadTaskMaster = new Thread(TaskMasterHome);
            gThreadTaskMaster.Name = "WebSpider - TaskMaster";
            gThreadTaskMaster.Start();
        }

        /// <summary>
        /// Re-queues every ToDeep entry and sets the depth limit to DeepSearchDepth, then wakes the
        /// TaskMaster to fetch them.
        /// </summary>
        public void DoDeepSearch()
        {
            gSearchDepth = DeepSearchDepth;

            //Clear URLS that are marked at to deep
            for (int j = 0; j < gUrlsDiscovered.Count; j++)
            {
                stUrlInformation Test = gUrlsDiscovered[j];
                if (Test.Status == eURLStatus.ToDeep)
                {
                    Test.Status = eURLStatus.NotChecked;
                }
                // Written back on every pass because the entry is a struct copy.
                gUrlsDiscovered[j] = Test;
            }
            TaskMasterWake();
        }

        /// <summary>
        /// Sets the stop flag first so the TaskMaster does not start new downloads while the
        /// transfers are being stopped.
        /// </summary>
        public void AbortSearch()
        {
            TaskMasterKill();
            for (int i = 0; i < SearchThreads; i++)
            {
                gWebDownloaders[i].Downloader.Stop();
            }
        }

        /// <summary>
        /// Runs when a downloader finishes; on success it parses the page and adds its links one
        /// level deeper, and in every case it marks the page Checked and wakes the TaskMaster.
        /// </summary>
        private void cbOnDownloadCompelete(int ClientID)
        {
            // Finds the slot whose ClientID matches; since ClientID equals the slot index, ID ends
            // equal to ClientID.
            int ID = 0;
            for (; ID < SearchThreads; ID++)
            {
                if (gWebDownloaders[ID].Downloader.ClientID == ClientID)
                {
                    break;
                }
            }

            // An unsuccessful finish skips parsing but still reaches the Checked update below.
            if (gWebDownloaders[ID].Downloader.DownloadStatus == HttpDownloader.eDownloadStatus.SuccesfullDownloaded)
            {
                byte[] buffer = gWebDownloaders[ID].Downloader.DownloadedContent;
                if (buffer != null)
                {
                    if (buffer.Length > 0)
                    {
                        gBytesDownloaded += buffer.LongLength;

                        //Parseer hier die info
                        String HttpText = Encoding.UTF8.GetString(buffer);

                        // Each parsed page is written to the same "Debug.html" in the working
                        // directory, replacing the previous one.
                        String fileNameDebug = DebugGetFileNameFromURL();
                        File.WriteAllText(fileNameDebug, HttpText);
                                 
                        int URLIndex = gWebDownloaders[ID].UrlIndex;
                        if (URLIndex != -1)
                        {
                            // Takes depth and base from the list entry, so links are resolved
                            // against the directory of the page that was fetched.
                            stUrlInformation Info = gUrlsDiscovered[URLIndex];

                            gWebDownloaders[ID].UrlDepth = Info.UrlDepth;
                            gWebDownloaders[ID].UrlBase = Info.BaseURL1;

                            int index = gWebDownloaders[ID].UrlBase.LastIndexOf("/");
                            if (index == -1)
                            {
                                gWebDownloaders[ID].UrlBase = gWebDownloaders[ID].UrlBase.Remove(index);
                            }
                        }

                        // Example: links on the depth-0 start page are stored at depth 1; with a
                        // limit of 6, links at depth 6 become ToDeep.
                        gWebDownloaders[ID].UrlDepth += 1;
                        
                        if (HttpText.Length > 0)
                        {
                            ScanForURLsInString(ref HttpText, gWebDownloaders[ID].UrlBase, gWebDownloaders[ID].UrlDepth);
                        }

                        // Sends the running total gBytesDownloaded, not the size of this page.
                        if (this.cbDownloadedBytes != null)
                        {
                            cbDownloadedBytes(gBytesDownloaded);
                        }
                    }
                }
                if (this.cbUpdateTick != null)
                {
                    cbUpdateTick();
                }
            }
            //The page stays Checking until its links are in the list: the search ends, and its downloader
            //takes the next page, only once it has been read
            int ReadIndex = gWebDownloaders[ID].UrlIndex;
            // Entry is a struct copy, so the Checked status only takes effect once written back.
            if (ReadIndex != -1)
            {
                stUrlInformation Read = gUrlsDiscovered[ReadIndex];
                Read.Status = eURLStatus.Checked;
                gUrlsDiscovered[ReadIndex] = Read;
            }
            TaskMasterWake();
        }
        /// <summary>
        /// Runs the four scanners in turn over the same page; each hands found addresses to
        /// CheckNewURL with the page's base and depth.
        /// </summary>
        private void ScanForURLsInString(ref string HttpText, string BaseURL, int UrlLevel)
        {
            SearchForRegularHTMLLinks(ref HttpText, BaseURL, UrlLevel);
            SearchForRegularJavaScriptLinks(ref HttpText, BaseURL, UrlLevel);
            SearchForMediaPlayerAppletsLinks(ref HttpText, BaseURL, UrlLevel);
            SearchForImgLinks(ref HttpText, BaseURL, UrlLevel);
        }

        /// <summary>
        /// Looks inside each embed element of type application/x-mplayer2 and passes on its src
        /// value.
        /// </summary>
        private void SearchForMediaPlayerAppletsLinks(ref string HttpText, string BaseURL, int UrlLevel)
        {

            int Index = 0;
            while (true)
            {
                Index = HttpText.IndexOf("embed type=\"application/x-mplayer2\"", Index + "embed type=\"application/x-mplayer2\"".Length);
                if (Index == -1)
                {
                    break;
                }

                // Without a closing </embed> this element is skipped; the next IndexOf starts past
                // the marker, so the loop still moves forward.
                int EndIndex = HttpText.IndexOf("</embed>", Index);
                if (EndIndex == -1)
                {
                    continue;
                }

                Index += "embed type=\"application/x-mplayer2\"".Length;
                string TempString = HttpText.Substring(Index, EndIndex - Index);
                
                int IndexOfStart = TempString.IndexOf("src=");
                // Starting six past "src=" skips 'src="' and the first character of the value
                // before looking for the closing quote.
                int IndexOfEnd = TempString.IndexOf("\"", IndexOfStart + 6);

                if (IndexOfStart == -1)
                {
                    continue;
                }
                if (IndexOfEnd == -1)
                {
                    continue;
                }
                
                // Example: for 'src="live.asx"' this gives 'src="live.asx' and removing through
                // the first quote leaves "live.asx".
                String URL = TempString.Substring(IndexOfStart, IndexOfEnd - IndexOfStart);
                IndexOfStart = URL.IndexOf("\"");
                URL = URL.Remove(0, IndexOfStart + 1);
                CheckNewURL(URL, BaseURL, UrlLevel);
            }
        }
        private void SearchForRegularJavaScriptLinks(ref string HttpText, string BaseURL, int UrlLevel)
        {
            // The greedy ".+" runs to the last double quote on the same line, since "." does not
            // match a newline.
            String JavaSearchString = "onclick\\s*=\\s*\".+\"";
            
            MatchCollection LinkMatches = Regex.Matches(HttpText, JavaSearchString, RegexOptions.IgnoreCase);
            foreach (Match Matched in LinkMatches)
            {
                string LinkedWebsite = Matched.Value;

                //Lets find the first http we have
                if (LinkedWebsite.Contains("http://"))
                {
                    // Takes the text between the first double quote and the next one after it as
                    // the handler body.
                    int Index = LinkedWebsite.IndexOf('"');
                    if (Index != -1)
                    {
                        Index++;
                        int EndIndex = LinkedWebsite.IndexOf('"', Index + 1);
                        string NewURL = LinkedWebsite.Substring(Index, EndIndex - Index);

                        Index = NewURL.IndexOf("http://");
                        if (Index == -1)
                        {
                            continue;
                        }
                        EndIndex = NewURL.IndexOf('"', Index + 1);
                        int SingleQuoteEndIndex = NewURL.IndexOf('\'', Index + 1);

                        if (EndIndex == -1)
                        {
                            if (SingleQuoteEndIndex == -1)
                            {
                                continue;
                            }
                        }
                        if (EndIndex == -1)
                        {
                            EndIndex = SingleQuoteEndIndex;
                        }
                        if (EndIndex > SingleQuoteEndIndex)
                        {
                            EndIndex = SingleQuoteEndIndex;
                        }
                        NewURL = NewURL.Substring(Index, EndIndex - Index);
                        CheckNewURL(NewURL, BaseURL, UrlLevel);
                    }
                }
            }
        }
        /// <summary>
        /// Finds each "href" (any case), reads the quoted value between its '=' and the next
        /// "&lt;/a", and jumps to that end tag before searching again.
        /// </summary>
        private void SearchForRegularHTMLLinks(ref string HttpText, string BaseURL, int UrlLevel)
        {
            int SearchIndex = 0;
            while (true)
            {
                SearchIndex = HttpText.IndexOf("href", SearchIndex, StringComparison.OrdinalIgnoreCase);
                if (SearchIndex == -1)
                {
                    break;
                }

                // The "</a" search is case-sensitive and bounds the quote search, so an href with
                // no later "</a" ends the scan.
                int EndtagIndex = HttpText.IndexOf("</a", SearchIndex);

                int StartIndex = HttpText.IndexOf('=', SearchIndex + "href".Length);
                if (StartIndex == -1)
                {
                    //No Link found
                    break;
                }
                else
                {
                    if (EndtagIndex == -1)
                    {
                        break;
                    }

                    //Start of URL
                    StartIndex = GetIndexOfQuote(ref HttpText, StartIndex, EndtagIndex);
                    // Any missing piece ends the scan of the whole page rather than moving on to
                    // the next href.
                    if (StartIndex == -1)
                    {
                        break;
                    }

                    //End of URL
                    int EndIndex = GetIndexOfQuote(ref HttpText, StartIndex + 1, EndtagIndex);
                    // The closing quote may be either kind, whatever the opening quote was.
                    if (EndIndex == -1)
                    {
                        break;
                    }

                    //Get rid of the starting quote
                    StartIndex++;

                    //switch the search index to be at the end pos 
                    SearchIndex = EndtagIndex;
                    //Extract URL from string
                    String NewURL = HttpText.Substring(StartIndex, EndIndex- StartIndex);
                    CheckNewURL(NewURL, BaseURL, UrlLevel);
                }
            }
            //Ok no more goddamn links
        }

        /// <summary>
        /// Finds each "&lt;img" tag (case-sensitive), cuts it off at the next '&gt;', and takes the
        /// text between the first two quotes after "src".
        /// </summary>
        private void SearchForImgLinks(ref string HttpText, string BaseURL, int UrlLevel)
        {
            int SearchIndex = 0;
            int StartIndexx = 0;
            int EndIndexx = 0;

            int TargetEndIndex = HttpText.Length - 1;
            while ((SearchIndex = HttpText.IndexOf("<img", SearchIndex)) != -1)
            {
                EndIndexx = HttpText.IndexOf(">", SearchIndex + 1);
                if (EndIndexx == -1)
                {
                    //The page ends inside the tag
                    break;
                }

                string ImageTag = HttpText.Substring(SearchIndex, EndIndexx - SearchIndex);

                StartIndexx = ImageTag.IndexOf("src");
                TargetEndIndex = ImageTag.Length;
                if (StartIndexx != -1)
                {
                    // The search starts one past the "s" of "src", and the +1 steps over the
                    // opening quote.
                    StartIndexx = GetIndexOfQuote(ref ImageTag, StartIndexx + 1, TargetEndIndex) + 1;
                    EndIndexx = GetIndexOfQuote(ref ImageTag, StartIndexx, TargetEndIndex);
                    if (StartIndexx != -1 && EndIndexx != -1)
                    {
                        //Found a working pic URL
                        string URL = ImageTag.Substring(StartIndexx, EndIndexx - StartIndexx);
                        CheckNewURL(URL, BaseURL, UrlLevel);
                    }
                }
                // Moves one character past this "<img" so the same tag is not found again.
                SearchIndex++;
            }
        }

        /// <summary>
        /// Returns the first single or double quote in [StartIndex, EndSearchIndex), or -1 if there
        /// is none in that range.
        /// </summary>
        private int GetIndexOfQuote(ref string HttpText, int StartIndex, int EndSearchIndex)
        {
            for (int i = StartIndex; i < EndSearchIndex; i++)
            {
                if (HttpText[i] == '\'')
                {
                    return i;
                }
                if (HttpText[i] == '\"')
                {
                    return i;
                }
            }
            return -1;
        }

        private void CheckNewURL(String TempURL, String BaseURL, int UrlLevel)
        {
            //Check if URL needs some adjusting, an address with its own http or https scheme needs none
            if (!TempURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !TempURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                if (TempURL.StartsWith(".."))
                {
                    while (TempURL.IndexOf("../") != -1)
                    {
                        BaseURL = BaseURL.Remove(BaseURL.Length - 1);
                        TempURL = TempURL.Remove(0, "../".Length);

                        int index = BaseURL.LastIndexOf("/");
                        BaseURL = BaseURL.Remove(index+1);                       
                    }

                    TempURL = BaseURL + TempURL;
                }

                if (TempURL.StartsWith("/"))
                {
                    TempURL = TempURL.Remove(0, 1);
                }
                if (!TempURL.StartsWith(BaseURL, StringComparison.OrdinalIgnoreCase))
                {
                    TempURL = BaseURL + TempURL;
                }
                // Only reached when neither the link nor its base had a scheme.
                if (!TempURL.Contains("www") && !TempURL.Contains("://"))
                {
                    TempURL = "www" + TempURL;
                }

                //Check if URL begins with http
                if (!TempURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    TempURL = "http://" + TempURL;
                }
            }

            //Check if url allready exists
            if (GetURLIndex(TempURL) == -1)
            {
                //No its a new URL :D
                stUrlInformation Info = new stUrlInformation();
                // The status is fixed when the address is first seen; later sightings match in
                // GetURLIndex and change nothing.
                Info.Status = GetURLStatus(UrlLevel, TempURL);
                Info.UrlDepth = UrlLevel;
                Info.BaseURL1 = GetUrlBase(TempURL);
                Info.URLToCheck = TempURL;

                // Dropped links are not recorded, so they are tested again each time they are
                // found.
                if (gDontLeaveDomain)
                {
                    if (!TempURL.Contains(gBaseURL))
                    {
                        return;
                    }
                }

                // Reported before being added, and the duplicate check stops a second report
                // within the same search.
                if (Info.Status == eURLStatus.UrlOfInterest)
                {
                    if (cbNewStationFound != null)
                    {
                        cbNewStationFound(TempURL);
                    }
                    if (this.cbUpdateTick != null)
                    {
                        cbUpdateTick();
                    }
                }

                // Every kept status is stored, including DontCheck and ToDeep, so the same address
                // is not classified again.
                gUrlsDiscovered.Add(Info);
            }
        }


        /// <summary>
        /// Case-sensitive match against either the full address or the stored base of each entry;
        /// returns the first index found or -1.
        /// </summary>
        private int GetURLIndex(String sURL)
        {
            for (int i = 0; i < gUrlsDiscovered.Count; i++ )
            {
                stUrlInformation Test = gUrlsDiscovered[i];
                if (Test.BaseURL1.Equals(sURL))
                {
                    return i;
                }
                if (Test.URLToCheck.Equals(sURL))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Does nothing after a kill, so late callbacks cannot restart a stopped search.
        /// </summary>
        private void TaskMasterWake()
        {
            if (gTaskMasterDieTime)
            {
                return;
            }
            gTaskMasterSleep = false;
        }
        private void TaskMasterKill()
        {
            gTaskMasterDieTime = true;
        }

        /// <summary>
        /// TaskMaster thread body: polls every millisecond while asleep, and on a wake runs
        /// DownloadNextFile once.
        /// </summary>
        private void TaskMasterHome()
        {
            while (!gTaskMasterDieTime)
            {
                if (gTaskMasterDieTime)
                {
                    return;
                }

                if (gTaskMasterSleep)
                {
                    Thread.Sleep(1);
                    continue;
                }
                // Set back to sleep before the work, so a wake that arrives while DownloadNextFile
                // runs clears it again and forces another pass.
                gTaskMasterSleep = true;

                DownloadNextFile();
            }
        }

        /// <summary>
        /// Hands the first NotChecked entry to a free downloader, or fires cbSearchingFinnished
        /// once nothing is queued and no downloader is busy.
        /// </summary>
        private void DownloadNextFile()
        {
            while (true)
            {
                if (gIsDisposing)
                {
                    return;
                }

                int Index = -1;
                // The lowest index is taken first, so pages are fetched in the order their links
                // were found.
                for (int i = 0; i < gUrlsDiscovered.Count; i++)
                {
                    if (gUrlsDiscovered[i].Status == eURLStatus.NotChecked)
                    {
                        Index = i;
                        break;
                    }
                }
                if (Index == -1)
                {
                    //No more URLS with not checked
                    for (int j = 0; j < SearchThreads; j++)
                    {
                        // A busy downloader will wake the TaskMaster from its callback, so this
                        // pass returns without finishing the search.
                        if (gWebDownloaders[j].Downloader.IsWorking || IsReadingPage(j))
                        {
                            return;
                        }
                    }

                    // The kill flag makes sure cbSearchingFinnished fires only once, even if
                    // another wake arrives.
                    if (!gTaskMasterDieTime)
                    {
                        if (this.cbSearchingFinnished != null)
                        {
                            cbSearchingFinnished();
                        }
                        TaskMasterKill();
                    }
                    return;
                }

                //Set uplocked
                for (int i = 0; i < SearchThreads; i++)
                {
                    // When no slot is free, the outer loop runs again and keeps checking until one
                    // is, so this method stays running while NotChecked entries remain.
                    if (!gWebDownloaders[i].Downloader.IsWorking && !IsReadingPage(i))
                    {
                        // Locks the list while the chosen entry is copied, changed and written
                        // back.
                        Monitor.Enter(gUrlsDiscovered);

                        stUrlInformation Test = gUrlsDiscovered[Index];

                        gWebDownloaders[i].UrlDepth = Test.UrlDepth;
                        gWebDownloaders[i].UrlBase = Test.BaseURL1;

                        // Marked Checking before Download is called, so IsReadingPage reports the
                        // slot busy until a callback sets Checked or ErrorChecking.
                        Test.Status = eURLStatus.Checking;

                        gUrlsDiscovered[Index] = Test;

                        Monitor.Exit(gUrlsDiscovered);

                        int index = gWebDownloaders[i].UrlBase.LastIndexOf("/");
                        if (index == -1)
                        {
                            gWebDownloaders[i].UrlBase = gWebDownloaders[i].UrlBase.Remove(index);   
                        }

                        gWebDownloaders[i].UrlIndex = Index;

                        // Skips starting a transfer if the search was aborted after this entry was
                        // chosen.
                        if (!gTaskMasterDieTime)
                        {
                            gWebDownloaders[i].Downloader.Download(Test.URLToCheck);
                        }
                        break;
                    }
                }
            }
        }

        //A downloader that is done downloading may still be reading its page in cbOnDownloadCompelete
        private bool IsReadingPage(int Downloader)
        {
            // True while the entry this downloader last took is still Checking, which is from
            // assignment until its completion or error callback updates it.
            return gUrlsDiscovered[gWebDownloaders[Downloader].UrlIndex].Status == eURLStatus.Checking;
        }

        /// <summary>
        /// Wanted endings are tested first, then ignored endings, then depth, so a wanted address
        /// is reported even beyond the depth limit.
        /// </summary>
        private eURLStatus GetURLStatus(int CurrentDepth, String URL)
        {
            //Check if a url of interest
            for (int i = 0; i < this.UrlsEndingWeAreLookingFor.Length; i++)
            {
                if (URL.EndsWith(gUrlsEndingWeAreLookingFor[i], StringComparison.OrdinalIgnoreCase))
                {
                    return eURLStatus.UrlOfInterest;
                }
            }

            for (int i = 0; i < gIgnoreURLEndings.Count; i++)
            {
                if (URL.EndsWith(gIgnoreURLEndings[i], StringComparison.OrdinalIgnoreCase))
                {
                    return eURLStatus.DontCheck;
                }
            }


            //If the urls don't have the extentions we like, then lets see if they are to deep in the hierarcy
            if (CurrentDepth >= gSearchDepth)
            {
                return eURLStatus.ToDeep;
            }

            return eURLStatus.NotChecked;
        }

        /// <summary>
        /// Returns the directory part of an address for resolving relative links; it treats an
        /// address with two or more dots as ending in a file name.
        /// </summary>
        private String GetUrlBase(String sURL)
        {
            String BaseURL = sURL;
            if (!sURL.EndsWith("/"))
            {
                int LastSlash = sURL.LastIndexOf('/');

                int indexOfDots = sURL.IndexOf('.');
                bool multDots = false;
                if (indexOfDots != -1)
                {
                    indexOfDots = sURL.IndexOf('.', indexOfDots + 1);
                    if (indexOfDots != -1)
                    {
                        multDots = true;
                    }
                }
                if (multDots)
                {
                    BaseURL = sURL.Substring(0, LastSlash + 1);
                }
                else
                {
                    BaseURL = sURL + "/";
                }
            }
            if (BaseURL.ToLower() == "http://" || BaseURL.Length == 0)
            {
                if (!sURL.EndsWith("/"))
                {
                    sURL += "/";
                }
                BaseURL = sURL;
            }
            
            return BaseURL;
        }

        #region Event catching
        /// <summary>
        /// Each progress report from any downloader is forwarded as a plain tick, without its byte
        /// counts.
        /// </summary>
        private void cbUpdateProgress(int ClientID, Int64 BytesRead, Int64 TotalBytes)
        {
            if (this.cbUpdateTick != null)
            {
                cbUpdateTick();
            }
        }
        /// <summary>
        /// Marks the failed page ErrorChecking, which is never queued again, then wakes the
        /// TaskMaster for the next page.
        /// </summary>
        private void cbOnTransferError(int ClientID, HttpDownloader.eDownloadStatus Error)
        {
            // Errors raised while stopping an aborted search leave the list unchanged.
            if (gTaskMasterDieTime)
            {
                return;
            }

            int ID = 0;
            for (; ID < SearchThreads; ID++)
            {
                if (gWebDownloaders[ID].Downloader.ClientID == ClientID)
                {
                    break;
                }
            }

            int Index = gWebDownloaders[ID].UrlIndex;
            if (Index != -1)
            {
                stUrlInformation Info = gUrlsDiscovered[Index];
                Info.Status = eURLStatus.ErrorChecking;
                gUrlsDiscovered[Index] = Info;
            }

            if (this.cbUpdateTick != null)
            {
                cbUpdateTick();
            }

            TaskMasterWake();
        }

        #endregion


        #region Debug
        private String DebugGetFileNameFromURL()
        {
            // Fixed name, so every parsed page overwrites the previous file.
            return "Debug.html";
        }

        #endregion
    }

}
