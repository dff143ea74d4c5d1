/*
 * Stand-in for the media player control of the interop assembly (a renderer: it plays no sound).
 * It opens the URL over HTTP on a background thread (an .m3u or .asx playlist is opened for its first
 * stream address, one level deep) and reads the stream: the buffering progress
 * comes from the bytes read into its buffer, then it is Playing; the bandwidth is measured from the
 * bytes read per second; a refused connection or the end of the stream gives MediaEnded, and
 * stop() closes an open stream and gives Stopped before it returns (with nothing open it changes no
 * state). PlayStateChange and Buffering are delivered through _WMPOCXEvents_SinkHelper on the thread
 * that created the player.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;

namespace WMPLib
{
    /// <summary>
    /// The real control interface also has members such as pause and currentPosition. This stub has
    /// only play and stop.
    /// </summary>
    public interface IWMPControls
    {
        void play();
        void stop();
    }

    /// <summary>
    /// The real settings interface also has members such as autoStart, balance and rate. This stub
    /// has only volume and mute.
    /// </summary>
    public interface IWMPSettings
    {
        int volume { get; set; }
        bool mute { get; set; }
    }

    /// <summary>
    /// The real network interface also has members such as bufferingTime and downloadProgress. This
    /// stub has only these two.
    /// </summary>
    public interface IWMPNetwork
    {
        int bufferingProgress { get; }
        int bandWidth { get; }
    }

    public class WindowsMediaPlayer : IWMPControls, IWMPSettings, IWMPNetwork
    {
        private const int BufferSize = 32 * 1024;

        private readonly _WMPOCXEvents_SinkHelper gSink = new _WMPOCXEvents_SinkHelper();
        private readonly SynchronizationContext gContext = SynchronizationContext.Current;
        private readonly int gThreadId = Thread.CurrentThread.ManagedThreadId;
        private readonly object gLock = new object();
        private int gGeneration;
        private bool gOpen;
        private Stream gStream;
        private int gVolume = 50;
        private volatile int gBufferingProgress;
        private volatile int gBandWidth;

        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange
        {
            add { gSink.m_PlayStateChangeDelegate += value; }
            remove { gSink.m_PlayStateChangeDelegate -= value; }
        }

        public event _WMPOCXEvents_BufferingEventHandler Buffering
        {
            add { gSink.m_BufferingDelegate += value; }
            remove { gSink.m_BufferingDelegate -= value; }
        }

        /// <summary>
        /// Setting URL here only stores it, and nothing opens until play() is called. The real
        /// player, with autoStart on by default, begins opening the media as soon as URL is set.
        /// </summary>
        public string URL { get; set; }
        public IWMPControls controls { get { return this; } }
        public IWMPSettings settings { get { return this; } }
        public IWMPNetwork network { get { return this; } }

        public int volume
        {
            get { return gVolume; }
            set { gVolume = Math.Max(0, Math.Min(100, value)); }
        }

        public bool mute { get; set; }
        public int bufferingProgress { get { return gBufferingProgress; } }
        public int bandWidth { get { return gBandWidth; } }

        public void play()
        {
            int lGeneration;
            lock (gLock)
            {
                CloseStream();
                lGeneration = ++gGeneration;
                gOpen = true;
            }
            string lUrl = URL;
            Thread lReader = new Thread(() => ReadStream(lUrl, lGeneration));
            lReader.IsBackground = true;
            lReader.Name = "WindowsMediaPlayer stream reader";
            lReader.Start();
        }

        public void stop()
        {
            bool lWasOpen;
            lock (gLock)
            {
                gGeneration++;
                CloseStream();
                lWasOpen = gOpen;
                gOpen = false;
            }
            gBufferingProgress = 0;
            gBandWidth = 0;
            if (lWasOpen)
            {
                Deliver(() => ((_WMPOCXEvents)gSink).PlayStateChange((int)WMPPlayState.wmppsStopped), true);
            }
        }

        private void CloseStream()
        {
            if (gStream != null)
            {
                gStream.Dispose();
                gStream = null;
            }
        }

        private void ReadStream(string Url, int Generation)
        {
            gBufferingProgress = 0;
            gBandWidth = 0;
            Report(Generation, true, WMPPlayState.wmppsBuffering);
            try
            {
                WebResponse lResponse = Open(Url);
                lock (gLock)
                {
                    if (Generation != gGeneration)
                    {
                        lResponse.Close();
                        return;
                    }
                    gStream = lResponse.GetResponseStream();
                }
                byte[] lBuffer = new byte[BufferSize];
                int lBuffered = 0;
                long lBytesThisSecond = 0;
                DateTime lSecondStart = DateTime.Now;
                int lRead;
                while ((lRead = gStream.Read(lBuffer, 0, lBuffer.Length)) > 0)
                {
                    if (Generation != gGeneration)
                    {
                        return;
                    }
                    lBytesThisSecond += lRead;
                    double lSeconds = (DateTime.Now - lSecondStart).TotalSeconds;
                    if (lSeconds >= 1)
                    {
                        gBandWidth = (int)(lBytesThisSecond * 8 / lSeconds);
                        lBytesThisSecond = 0;
                        lSecondStart = DateTime.Now;
                    }
                    if (lBuffered < BufferSize)
                    {
                        lBuffered = Math.Min(BufferSize, lBuffered + lRead);
                        gBufferingProgress = lBuffered * 100 / BufferSize;
                        if (lBuffered == BufferSize)
                        {
                            Report(Generation, false, WMPPlayState.wmppsPlaying);
                        }
                    }
                }
            }
            catch (Exception)
            {
                //A refused connection or a closed stream ends the media as the end of the stream does
            }
            gBandWidth = 0;
            lock (gLock)
            {
                if (Generation == gGeneration)
                {
                    gOpen = false;
                }
            }
            Report(Generation, null, WMPPlayState.wmppsMediaEnded);
        }

        private static WebResponse Open(string Url)
        {
            WebResponse lResponse = WebRequest.Create(Url).GetResponse();
            string lPath = lResponse.ResponseUri.AbsolutePath.ToLowerInvariant();
            if (!lPath.EndsWith(".m3u") && !lPath.EndsWith(".asx"))
            {
                return lResponse;
            }
            string lPlaylist;
            using (StreamReader lReader = new StreamReader(lResponse.GetResponseStream()))
            {
                lPlaylist = lReader.ReadToEnd();
            }
            lResponse.Close();
            string lEntryPattern = lPath.EndsWith(".asx") ? "<ref\\s+href\\s*=\\s*[\"']([^\"']+)" : "^\\s*([^#\\s].*?)\\s*$";
            Match lEntry = Regex.Match(lPlaylist, lEntryPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            if (!lEntry.Success)
            {
                throw new InvalidDataException("The playlist holds no stream address");
            }
            return WebRequest.Create(new Uri(lResponse.ResponseUri, lEntry.Groups[1].Value)).GetResponse();
        }

        private void Report(int Generation, bool? BufferingStart, WMPPlayState State)
        {
            Deliver(() =>
            {
                if (Generation != gGeneration)
                {
                    return;
                }
                _WMPOCXEvents lEvents = gSink;
                if (BufferingStart.HasValue)
                {
                    lEvents.Buffering(BufferingStart.Value);
                }
                lEvents.PlayStateChange((int)State);
            });
        }

        private void Deliver(Action Event, bool Wait = false)
        {
            if (gContext == null || Thread.CurrentThread.ManagedThreadId == gThreadId)
            {
                Event();
            }
            else if (Wait)
            {
                gContext.Send(_ => Event(), null);
            }
            else
            {
                gContext.Post(_ => Event(), null);
            }
        }
    }
}
