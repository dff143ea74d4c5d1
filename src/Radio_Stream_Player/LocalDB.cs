/*
 * Keeps the player's station list, tag list, top-X list and settings in static state and saves
 * them as gzip-compressed XML. Setting FileName derives a pair of paths: a compressed data file
 * that is read and written, and a plain XML file that is only read when the data file is missing.
 * ReadFile resets the station list and settings to defaults, then overlays values from
 * RadioStation, Tag and AppSettings elements. WriteFile builds an XmlDocument, compresses it with
 * Compressor and writes it over the data file. DoLocalDBChecks prunes station tag indexes against
 * TagList, so it depends on the tags being loaded first.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using SolreRen.UtilityClasses;
using static SolreRen.GlobalHotKeys.Constants;

using RSP_Shared;
using RSP_Shared.Lists;

namespace Radio_Stream_Player
{
    /// <summary>
    /// Static, so every caller shares one set of lists and settings; FileName must be set before
    /// ReadFile or WriteFile use the paths.
    /// </summary>
    public static class LocalDB
    {
        /// <summary>
        /// Plain XML path; only ever assigned through FileName and only read by ReadFile as a
        /// fallback.
        /// </summary>
        private static string gXmlFile;
        /// <summary>
        /// Compressed data path; ReadFile prefers it and WriteFile always writes to it.
        /// </summary>
        private static string gDataFile;
        /// <summary>
        /// Nothing in this file fills this list; TopXList hands out the same object.
        /// </summary>
        private static List<stRadioStation> gRadioStationsTopList = new List<stRadioStation>();

        /// <summary>
        /// The setter replaces the list reference rather than copying items into it.
        /// </summary>
        public static List<stRadioStation> TopXList { get { return gRadioStationsTopList; } set { gRadioStationsTopList = value; } }
        /// <summary>
        /// A struct field, so members must be assigned through LocalDB.AppSettings directly;
        /// editing a local copy of it changes nothing stored here.
        /// </summary>
        public static stSettings AppSettings;
        public struct stSettings
        {
            public bool ShowDesktopForm;
            public bool DesktopFormAllwaysOnTop;
            public bool StartMinimized;
            public bool LargeVolumeSlider;
            public bool GlobalHotkeys;

            /// <summary>
            /// Defaults to 5; ReadFile raises any value below 3 to 3.
            /// </summary>
            public int TopXCount;
            public int LastVolumeSetting;

            public string StationSubmitName;
            public string StationSubmitURL;

            /// <summary>
            /// Saved as the enum name; ReadFile only recognises "High", "Medium" and "Low" and
            /// otherwise keeps the default High.
            /// </summary>
            public ePrefedStationQuality PreferedStreamQuality;
            public Version LastVersionSettingsShown;
            public Version StationListVersion;

            /// <summary>
            /// Tag indexes into TagList, saved through TagList.GetTagsString like station tags.
            /// </summary>
            public List<short> FilterContent;
            public List<short> FilterLang;    // We Store only on attribute in case more at laster point

            /// <summary>
            /// The hot keys are neither written nor read by WriteFile/ReadFile here, so each
            /// ReadFile leaves them at the SetDefaultSettings values.
            /// </summary>
            public stHotKey HotKeyMute;
            public stHotKey HotKeyStop;
            public stHotKey HotKeyVolumeUp;
            public stHotKey HotKeyVolumeDwn;
            public stHotKey HotKeyPlayTopX1;
            public stHotKey HotKeyPlayTopX2;
            public stHotKey HotKeyPlayTopX3;
        }

        // Properties
        public static RSP_Shared.Lists.TagsList TagList = new RSP_Shared.Lists.TagsList();
        /// <summary>
        /// ReadFile clears this list before loading, but TagList is not cleared there.
        /// </summary>
        public static RSP_Shared.Lists.RadioStations StationList = new RSP_Shared.Lists.RadioStations();
        /// <summary>
        /// Set to true by ReadFile when parsing throws or no station was loaded; nothing in this
        /// file sets it back to false except the setter.
        /// </summary>
        private static bool gErrorInList = false;
        /// <summary>
        /// The getter returns the data path, not necessarily the value that was assigned.
        /// </summary>
        public static string FileName
        {
            get { return gDataFile; }
            set
            {
                // A null value throws in EndsWith, and a value shorter than three characters
                // throws in Remove.
                if (value.EndsWith(".xml"))
                {
                    // Example: "stations.xml" keeps that XML path and gives the data path
                    // "stations.dat".
                    gXmlFile = value;
                    gDataFile = value.Remove(value.Length - 3) + "dat";
                }
                else
                {
                    // Any other name is taken as the data path and its last three characters are
                    // swapped, so "stations.dat" gives "stations.xml" and "data.bin" gives
                    // "data.xml".
                    gDataFile = value;
                    gXmlFile = value.Remove(value.Length - 3) + "xml";
                }
            }
        }

        public static bool ErrorInList
        {
            get { return gErrorInList; }
            set { gErrorInList = value; }
        }

        // Does Local DB Checks
        public static void DoLocalDBChecks()
        {
            // Tags is a List<short>, a reference type, so RemoveAt acts on the station's own list
            // even though nothing is written back to StationList.
            stRadioStation TempRadStat;
            int z, i;

            // Need to clear out any dead tag indexes
            for (z = 0; z < StationList.Count; z++)
            {
                TempRadStat = StationList.GetItem(z);

                for (i = 0; i < TempRadStat.Tags.Count; i++)
                {
                    int j = 0;
                    // An index at or past TagList.Count is removed; i-- with continue makes the
                    // element that shifted into position i get checked next. Example: with four
                    // tags, index 5 is dropped.
                    if (TempRadStat.Tags[i] >= LocalDB.TagList.Count)
                    {
                        TempRadStat.Tags.RemoveAt(i);
                        i--;
                        continue;
                    }

                    // Compares Tags[i] with every other position j. Example: [2,5,2] with i = 0
                    // finds the match at j = 2 and removes it, giving [2,5]; i is set to 0, and
                    // the for increment then resumes at i = 1, where 5 has no duplicate.
                    do
                    {
                        if (TempRadStat.Tags[i] == TempRadStat.Tags[j] && i != j)
                        {
                            TempRadStat.Tags.RemoveAt(j);

                            // Need to rest loop del do we know we made changes
                            j = 0;
                            i = 0;
                            break;
                        }
                        j++;
                    } while (j < TempRadStat.Tags.Count);
                }
            }
        }

        // Sets default settings
        public static void SetDefaultSettings()
        {
            // Sets the values ReadFile may not find in the file; ShowDesktopForm,
            // DesktopFormAllwaysOnTop, StartMinimized, LargeVolumeSlider and the two StationSubmit
            // strings are left as they were.
            AppSettings.PreferedStreamQuality = ePrefedStationQuality.High;    
            AppSettings.TopXCount = 5;
            AppSettings.LastVolumeSetting = 50;
            AppSettings.GlobalHotkeys = true;
            AppSettings.LastVersionSettingsShown = new Version("0.0.0.1");
            AppSettings.StationListVersion = new Version("0.0.0.1");

            AppSettings.FilterContent = new List<short>();
            AppSettings.FilterLang = new List<short>();


            // Volume up and volume down share the V key and differ only in modifiers.
            AppSettings.HotKeyMute = new stHotKey(Keys.M, eKeyModifiers.Control | eKeyModifiers.Shift);
            AppSettings.HotKeyStop = new stHotKey(Keys.S, eKeyModifiers.Control | eKeyModifiers.Shift);
            AppSettings.HotKeyVolumeUp = new stHotKey(Keys.V, eKeyModifiers.Control | eKeyModifiers.Shift);
            AppSettings.HotKeyVolumeDwn = new stHotKey(Keys.V, eKeyModifiers.Alt | eKeyModifiers.Shift);
            AppSettings.HotKeyPlayTopX1 = new stHotKey(Keys.Insert, eKeyModifiers.Control);
            AppSettings.HotKeyPlayTopX2 = new stHotKey(Keys.Home, eKeyModifiers.Control);
            AppSettings.HotKeyPlayTopX3 = new stHotKey(Keys.PageUp, eKeyModifiers.Control);
        }

        // Writes data to Data file
        public static void WriteFile()
        {
            stRadioStation TempStation;
            int i;

            // Remove Old Data File
            if (File.Exists(gDataFile)) File.Delete(gDataFile);

            // Setup XML Document
            XmlDocument objXmlDoc = new XmlDocument();
            // Writes a plain UTF-8 skeleton holding Root and the warning comments, then loads it
            // back so those comments become part of objXmlDoc ahead of the appended elements.
            XmlTextWriter objTextWriter = new XmlTextWriter(gDataFile, System.Text.Encoding.UTF8);
            objTextWriter.Formatting = Formatting.Indented;
            objTextWriter.WriteProcessingInstruction("xml", "version='1.0' encoding='UTF-8'");
            objTextWriter.WriteStartElement("Root");
            objTextWriter.WriteComment("DONT EDIT THIS FILE MANUALY");
            objTextWriter.WriteComment("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            objTextWriter.WriteComment("If you start playing with the tags you can screw it all up, as may notice station tags are based around indexes and changing anything here requires understanding of what a index is. So if you dont know that DONT EDIT THIS FILE");
            objTextWriter.WriteComment("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            objTextWriter.WriteComment("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
            objTextWriter.Close();

            objXmlDoc.Load(gDataFile);
            XmlNode objRoot = objXmlDoc.DocumentElement;

            // Setup Station List
            StationList.Sort();
            for (i = 0; i < StationList.Count; i++)
            {
                TempStation = StationList.GetItem(i);

                // Do not write out temp station we should never save them
                if (TempStation.StationStatus != eStationStatus.TempStation)
                {
                    XmlElement objXmlElement = objXmlDoc.CreateElement("RadioStation");
                    objRoot.AppendChild(objXmlElement);

                    // Each stream URL is read through .URL, so all three URL members must be set
                    // for every saved station.
                    objXmlElement.SetAttribute("UrlLow", TempStation.StationUrlLow.URL);
                    objXmlElement.SetAttribute("UrlNormal", TempStation.StationUrlMedium.URL);
                    objXmlElement.SetAttribute("UrlHigh", TempStation.StationUrlHigh.URL);
                    objXmlElement.SetAttribute("Name", TempStation.StationName);
                    objXmlElement.SetAttribute("Usage", TempStation.Usage.ToString());
                    // Stored as whole minutes with the fraction cut off: 90.5 minutes is saved as
                    // "90". ReadFile rebuilds a TimeSpan from minutes, so seconds are lost on each
                    // save and load.
                    objXmlElement.SetAttribute("PlayTime", ((int)TempStation.TotalPlayTime.TotalMinutes).ToString());
                    // Saved as the enum's integer value; ReadFile maps "0" and "1" to two statuses
                    // and every other value to UnOriginal.
                    objXmlElement.SetAttribute("StationStatus", ((int)TempStation.StationStatus).ToString());
                    objXmlElement.SetAttribute("Folder", TempStation.Folder);
                    objXmlElement.SetAttribute("StationHomePage", TempStation.StationHomePage);
                    // Tags are saved as index text; they only stay meaningful if the Tag elements
                    // below keep the same order on reload.
                    objXmlElement.SetAttribute("Tags", TagList.GetTagsString(TempStation.Tags));
                }
            }

            RSP_Shared.Lists.TagsList.stTagItem TempTagItem;
            // Tag elements are written after all stations, in TagList index order from 0 to
            // Count-1.
            for (i = 0; i < TagList.Count; i++)
            {
                TempTagItem = TagList.GetItem(i);
                XmlElement objXmlElement = objXmlDoc.CreateElement("Tag");
                objRoot.AppendChild(objXmlElement);

                objXmlElement.SetAttribute("Name", TempTagItem.TagName);
                objXmlElement.SetAttribute("TagType", ((int)TempTagItem.TagType).ToString());
            }

            // Settings
            XmlElement objSettings = objXmlDoc.CreateElement("AppSettings");
            objSettings.SetAttribute("RadioStationListVersion", AppSettings.StationListVersion.ToString());
            // The language comes from MainWindow.TranSystem, not from AppSettings, and ReadFile
            // passes it back there.
            objSettings.SetAttribute("Language", MainWindow.TranSystem.GetCurrentLanguage());
            objSettings.SetAttribute("ShowDesktopForm", AppSettings.ShowDesktopForm.ToString());
            objSettings.SetAttribute("DesktopFormAllwaysOnTop", AppSettings.DesktopFormAllwaysOnTop.ToString());
            objSettings.SetAttribute("TopXCount", AppSettings.TopXCount.ToString());
            // Enum ToString gives the name, which matches the string cases ReadFile switches on.
            objSettings.SetAttribute("PreferedStreamQuality", AppSettings.PreferedStreamQuality.ToString());
            objSettings.SetAttribute("StartMinimized", AppSettings.StartMinimized.ToString());
            objSettings.SetAttribute("LastVersionSettingsShown", AppSettings.LastVersionSettingsShown.ToString());
            objSettings.SetAttribute("LargeVolumeSlider", AppSettings.LargeVolumeSlider.ToString());
            objSettings.SetAttribute("GlobalHotkeys", AppSettings.GlobalHotkeys.ToString());
            objSettings.SetAttribute("FilterLang", TagList.GetTagsString(AppSettings.FilterLang));
            objSettings.SetAttribute("FilterContent", TagList.GetTagsString(AppSettings.FilterContent));

            objSettings.SetAttribute("LastVolumeSetting", AppSettings.LastVolumeSetting.ToString());
            objSettings.SetAttribute("StationSubmitName", AppSettings.StationSubmitName);
            objSettings.SetAttribute("StationSubmitURL", AppSettings.StationSubmitURL);

            objRoot.AppendChild(objSettings);

            //Zip Data in here
            TextWriter tw = new StringWriter();
            objXmlDoc.Save(tw);
            objTextWriter.Close();
            string pXmlString = tw.ToString(); /*Here I've get the string representation of my XML*/
            // Gzip-compresses the UTF-8 bytes of the XML text.
            byte[] Zipped = Compressor.Compress(pXmlString);

            // Write Out File
            System.IO.File.WriteAllBytes(gDataFile, Zipped);
        }

        // Loads the Data File
        public static void ReadFile()
        {
            // Throws only when both files are missing; the message names the XML path.
            if ((!File.Exists(gXmlFile)) && (!File.Exists(gDataFile)))
                throw new Exception("Target XML file does not exist: " + gXmlFile);

            // Init Settings
            StationList.Clear();
            // The defaults come first so that any attribute missing from the file keeps its
            // default value.
            SetDefaultSettings();

            XmlTextReader objXMLReader = null;
            string Language = "English";

            string ResultString;
            // The compressed file wins when both exist. Decompression runs outside the try block,
            // so a corrupt data file throws to the caller instead of setting gErrorInList.
            if (File.Exists(gDataFile))
            {
                byte[] Zipped = File.ReadAllBytes(gDataFile);
                ResultString = Compressor.DecompressToString(Zipped);
            }
            else
                ResultString = File.ReadAllText(gXmlFile);

            TextReader trForXmlReader = new StringReader(ResultString);
            try
            {
                objXMLReader = new XmlTextReader(trForXmlReader);
                // Null resolver, so no external resources are fetched while parsing.
                objXMLReader.XmlResolver = null;
                
                // A streaming read: only elements named RadioStation, Tag and AppSettings are
                // handled, and everything else, Root included, is passed over.
                while (objXMLReader.Read())
                {
                    switch (objXMLReader.NodeType)
                    {
                        // Check to see if we have a XML element
                        case XmlNodeType.Element:
                            {
                                if (objXMLReader.Name == "RadioStation")
                                {
                                    // Get radio station information
                                    stRadioStation NewRadStation = new stRadioStation();
                                    NewRadStation.Tags = new List<short>();

                                    // Streams
                                    NewRadStation.StationUrlHigh = RSPUtils.GetStationUrlInformation(objXMLReader.GetAttribute("UrlHigh"));
                                    NewRadStation.StationUrlMedium = RSPUtils.GetStationUrlInformation(objXMLReader.GetAttribute("UrlNormal"));
                                    NewRadStation.StationUrlLow = RSPUtils.GetStationUrlInformation(objXMLReader.GetAttribute("UrlLow"));
                                    NewRadStation.StationHomePage = objXMLReader.GetAttribute("StationHomePage");

                                    // Misc Stuff
                                    NewRadStation.Usage = Convert.ToUInt64(objXMLReader.GetAttribute("Usage"));
                                    // A station with no Name attribute throws on Trim and ends the
                                    // read the same way.
                                    NewRadStation.StationName = objXMLReader.GetAttribute("Name").Trim();
                                    // Parsed against TagList as it stands right now; in files
                                    // written by WriteFile every Tag element comes after the
                                    // stations.
                                    NewRadStation.Tags = TagList.GetTagsFromString(objXMLReader.GetAttribute("Tags"));
                                    NewRadStation.Folder = objXMLReader.GetAttribute("Folder");

                                    // Bug fix due to VB dosnt have concept of null allows me to check for it and blank it out
                                    if (NewRadStation.Folder == null) NewRadStation.Folder = "";
                                    if (NewRadStation.StationHomePage == null) NewRadStation.StationHomePage = "";


                                    string ConvertStr = objXMLReader.GetAttribute("PlayTime");
                                    int PlayTime;
                                    // Missing or non-numeric play time becomes zero minutes.
                                    if (!int.TryParse(ConvertStr, out PlayTime))
                                        PlayTime = 0;
                                    NewRadStation.TotalPlayTime = new TimeSpan(0, PlayTime, 0);

                                    // Station Status
                                    ConvertStr = objXMLReader.GetAttribute("StationStatus");
                                    // Only "0" and "1" are told apart; any other value, a missing
                                    // one included, becomes UnOriginal.
                                    switch (ConvertStr)
                                    {
                                        case "0":
                                            NewRadStation.StationStatus = eStationStatus.OrignalHidden;
                                            break;
                                        case "1":
                                            NewRadStation.StationStatus = eStationStatus.Orginal;
                                            break;
                                        default:
                                            NewRadStation.StationStatus = eStationStatus.UnOriginal;
                                            break;

                                    }

           
                                    StationList.AddItem(NewRadStation);
                                }
                                else if (objXMLReader.Name == "Tag")
                                {
                                    string TagName = objXMLReader.GetAttribute("Name");
                                    // Empty names are skipped, and continue moves on to the next
                                    // node of the while loop. A missing Name makes TagName null,
                                    // so Length throws into the catch.
                                    if (TagName.Length == 0) continue;

                                    // Get attributes
                                    string ConvertStr = objXMLReader.GetAttribute("TagType");
                                    int ConvertedInt;
                                    // Unparsable text gives type 0; the integer is cast to
                                    // eTagType without any range check.
                                    if (!int.TryParse(ConvertStr, out ConvertedInt)) ConvertedInt = 0;
                                    RSP_Shared.Lists.TagsList.eTagType TagType = (RSP_Shared.Lists.TagsList.eTagType)ConvertedInt;

                                    TagList.AddItem(TagName, TagType);
                                }
                                else if (objXMLReader.Name == "AppSettings")
                                {
                                    string VersionStr = objXMLReader.GetAttribute("RadioStationListVersion");
                                    AppSettings.StationListVersion = UtilFunctions.GetVersionFromString(VersionStr);

                                    // Each flag is read with true as the second argument.
                                    AppSettings.ShowDesktopForm = UtilsString.GetBoolFromString(objXMLReader.GetAttribute("ShowDesktopForm"), true);
                                    AppSettings.DesktopFormAllwaysOnTop = UtilsString.GetBoolFromString(objXMLReader.GetAttribute("DesktopFormAllwaysOnTop"), true);
                                    AppSettings.StartMinimized = UtilsString.GetBoolFromString(objXMLReader.GetAttribute("StartMinimized"), true);
                                    AppSettings.LargeVolumeSlider = UtilsString.GetBoolFromString(objXMLReader.GetAttribute("LargeVolumeSlider"), true);
                                    AppSettings.GlobalHotkeys = UtilsString.GetBoolFromString(objXMLReader.GetAttribute("GlobalHotkeys"), true);
                                    AppSettings.LastVersionSettingsShown = UtilFunctions.GetVersionFromString(objXMLReader.GetAttribute("LastVersionSettingsShown"));

                                    // Prefered Language
                                    Language = objXMLReader.GetAttribute("Language");
                                    if (String.IsNullOrEmpty(Language)) Language = "English";

                                    // Read in volume and prefered strema settings
                                    AppSettings.TopXCount = UtilsString.GetIntFromString(objXMLReader.GetAttribute("TopXCount"), 5);
                                    AppSettings.LastVolumeSetting = UtilsString.GetIntFromString(objXMLReader.GetAttribute("LastVolumeSetting"), 50);

                                    // Read in Prefered stream quality
                                    string Converstr = objXMLReader.GetAttribute("PreferedStreamQuality");
                                    // A missing or unrecognised value leaves the High default set
                                    // at the start.
                                    if (Converstr != null)
                                    {
                                        switch(Converstr)
                                        {
                                            case "High":
                                                AppSettings.PreferedStreamQuality = ePrefedStationQuality.High;
                                                break;
                                            case "Medium":
                                                AppSettings.PreferedStreamQuality = ePrefedStationQuality.Medium;
                                                break;
                                            case "Low":
                                                AppSettings.PreferedStreamQuality = ePrefedStationQuality.Low;
                                                break;
                                         }
                                    }

                                    // These stay null when the attributes are absent.
                                    AppSettings.StationSubmitName = objXMLReader.GetAttribute("StationSubmitName");
                                    AppSettings.StationSubmitURL = objXMLReader.GetAttribute("StationSubmitURL");

                                    // This is done on end due to those values being needed to be there already
                                    AppSettings.FilterContent = TagList.GetTagsFromString(objXMLReader.GetAttribute("FilterContent"));
                                    AppSettings.FilterLang = TagList.GetTagsFromString(objXMLReader.GetAttribute("FilterLang"));
   
                                }
                            }
                            break;
                    }
                }

            }
            catch
            {
                // Any exception is swallowed: stations read before it stay in StationList, later
                // elements are never read, and the error is only flagged.
                gErrorInList = true;
            }
            finally
            {
                // The reader is closed on both the success path and the error path.
                if (objXMLReader != null) objXMLReader.Close();
            }

            // Because due to the press of everyone like everything in between there bad top x list of less than 3 I am going to check for that and make sure they have more than enough to make it useful
            if (AppSettings.TopXCount < 3) AppSettings.TopXCount = 3;

            // Check for critical read error
            if (StationList.Count == 0) gErrorInList = true;

            // Set Language for MainForm
            MainWindow.TranSystem.SetLanguage(Language);
        }
    }

    /// <summary>
    /// UTF-8 gzip round trip shared by WriteFile and ReadFile.
    /// </summary>
    public static class Compressor
    {
        public static byte[] Compress(string RawSTR)
        {
            byte[] buff = System.Text.Encoding.UTF8.GetBytes(RawSTR);
            return Compress(buff);
        }

        /// <summary>
        /// The data goes through a GZipStream into memory, and the compressed bytes are returned as
        /// an array.
        /// </summary>
        private static byte[] Compress(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(output, System.IO.Compression.CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                    // Closing the gzip stream flushes the last compressed block and footer before
                    // ToArray; MemoryStream.ToArray still works after its stream has been closed.
                    gzip.Close();
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Expects data produced by Compress and decodes the result as UTF-8.
        /// </summary>
        public static string DecompressToString(byte[] data)
        {
            byte[] buffTemp = Decompress(data);
            return System.Text.Encoding.UTF8.GetString(buffTemp, 0, buffTemp.Length);
        }

        private static byte[] Decompress(byte[] data)
        {
            using (MemoryStream inStream = new MemoryStream(data))
            using (System.IO.Compression.GZipStream gzip = new System.IO.Compression.GZipStream(inStream, System.IO.Compression.CompressionMode.Decompress))
            using (MemoryStream outStream = new MemoryStream())
            {
                // Copies in 4096-byte chunks until Read returns 0, so output of any length is
                // collected; input that is not gzip makes GZipStream throw.
                byte[] buff = new byte[4096];
                int read = -1;
                while ((read = gzip.Read(buff, 0, buff.Length)) > 0) outStream.Write(buff, 0, read);

                return outStream.ToArray();
            }
        }
    }
}
