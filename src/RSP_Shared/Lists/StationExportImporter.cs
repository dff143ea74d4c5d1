/*
 * Turns the station and tag lists into XML text, with RadioStation elements and then Tag elements
 * under Root, and reads such text back, merging it into the lists. For a string the text can be
 * gzip-compressed and then base64-encoded; for a file it can be gzip-compressed and written as raw
 * bytes. Stations refer to tags by their position among the Tag elements, so GetListXml writes the
 * tags in index order. On reading, the file's tag positions are first mapped onto local tag
 * indexes, and each station is then built through that map. Finally, original stations that are
 * missing from the file are removed, and the counts of what changed are returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;

namespace RSP_Shared.Lists
{
    /// <summary>
    /// Writes and reads station lists in the local database's own format: RadioStation and Tag elements
    /// under a Root element, a station's Tags are indexes into the Tag elements of the same file.
    /// A compressed list is that text gzip-compressed.
    /// </summary>
    public class StationExportImporter
    {
        /// <summary>
        /// These are the counts ReadListFromFile collects while merging a file into the lists.
        /// </summary>
        public struct stStationListImporter
        {
            public int StationsAdded;
            public int StationsRemoved;
            public int StationsUpdated;
            public int TagsAdded;
            public int TagsUpdated;
        }

        /// <summary>
        /// Gets the list as a string, a compressed list is given as base64 text
        /// </summary>
        /// <param name="IncludeUserStations">true to send the user's own stations too, otherwise only the original ones</param>
        public string ExportCurrentList(bool IncludeUserStations, bool Compress, ref RadioStations Stations, ref TagsList Tags)
        {
            string ListXml = GetListXml(IncludeUserStations, Stations, Tags);
            // Gzip output is binary, so a compressed list is returned as base64 to stay a string.
            return Compress ? Convert.ToBase64String(GZip(Encoding.UTF8.GetBytes(ListXml))) : ListXml;
        }

        public void WriteCurrentListToFile(string FilePath, ref RadioStations Stations, ref TagsList Tags, bool Compress)
        {
            // A file always includes the user's own stations, unlike ExportCurrentList, which
            // leaves them out when asked to.
            byte[] ListBytes = Encoding.UTF8.GetBytes(GetListXml(true, Stations, Tags));
            File.WriteAllBytes(FilePath, Compress ? GZip(ListBytes) : ListBytes);
        }

        /// <summary>
        /// Reads a list file (compressed or not) and merges it into the given lists: tags by name, stations by name.
        /// New stations are added as original ones, changed original stations are updated and keep what the user
        /// made of them, original stations no longer in the file are removed, the user's own stations are left alone.
        /// </summary>
        public stStationListImporter ReadListFromFile(string FilePath, ref RadioStations Stations, ref TagsList Tags)
        {
            byte[] ListBytes = File.ReadAllBytes(FilePath);
            // 0x1f 0x8b are the gzip magic bytes; a file written by WriteCurrentListToFile with
            // Compress set begins with them, and any other file is read as plain XML.
            if (ListBytes.Length > 2 && ListBytes[0] == 0x1f && ListBytes[1] == 0x8b)
            {
                ListBytes = GUnzip(ListBytes);
            }
            XmlDocument Doc = new XmlDocument();
            // With no resolver, loading the XML fetches no external DTDs or entities.
            Doc.XmlResolver = null;
            Doc.LoadXml(Encoding.UTF8.GetString(ListBytes));

            stStationListImporter Stats = new stStationListImporter();

            // The file's tag indexes mapped to the local tag list
            List<short> TagMap = new List<short>();
            // Tags are read in document order, so entry i of TagMap holds the local index for file
            // tag i; every tag adds one entry, changed or not, which keeps the positions aligned.
            foreach (XmlElement TagElement in Doc.DocumentElement.GetElementsByTagName("Tag"))
            {
                string TagName = TagElement.GetAttribute("Name");
                int TypeNumber;
                // A TagType that is missing or not a number leaves TypeNumber at 0, and enum value
                // 0 is used.
                int.TryParse(TagElement.GetAttribute("TagType"), out TypeNumber);
                TagsList.eTagType TagType = (TagsList.eTagType)TypeNumber;
                short LocalIndex = Tags.GetItemIndex(TagName);
                if (LocalIndex == -1)
                {
                    LocalIndex = (short)Tags.AddItem(TagName, TagType);
                    Stats.TagsAdded++;
                }
                else if (Tags.GetItemType(LocalIndex) != TagType)
                {
                    // A tag with the same name but a different type is replaced in place, so its
                    // index and the stations that point to it stay valid.
                    Tags.ReplaceAt(LocalIndex, new TagsList.stTagItem(TagName, TagType));
                    Stats.TagsUpdated++;
                }
                // For example, if the file has Rock, Jazz and the local list has only Jazz at
                // index 3, Rock is added and TagMap becomes [Rock's new index, 3], so a station
                // with file tag 1 gets local tag 3.
                TagMap.Add(LocalIndex);
            }

            List<string> NamesInFile = new List<string>();
            foreach (XmlElement StationElement in Doc.DocumentElement.GetElementsByTagName("RadioStation"))
            {
                stRadioStation NewStation = ReadStation(StationElement, Tags, TagMap);
                NamesInFile.Add(NewStation.StationName);
                int Index = Stations.GetItemIndex(NewStation.StationName);
                if (Index == -1)
                {
                    Stations.AddItem(NewStation);
                    Stats.StationsAdded++;
                    continue;
                }
                stRadioStation OldStation = Stations.GetItem(Index);
                // The user's own stations are never overwritten, and an identical original is
                // skipped, so the revision number only goes up on a real change.
                if (!IsOriginal(OldStation) || IsSameStation(OldStation, NewStation))
                {
                    continue;
                }
                // Only the URLs, home page and tags are copied in; Usage, TotalPlayTime, Folder
                // and StationStatus stay as they were, so a hidden original stays hidden.
                OldStation.StationUrlHigh = NewStation.StationUrlHigh;
                OldStation.StationUrlMedium = NewStation.StationUrlMedium;
                OldStation.StationUrlLow = NewStation.StationUrlLow;
                OldStation.StationHomePage = NewStation.StationHomePage;
                OldStation.Tags = NewStation.Tags;
                // GetItem returns a copy of the struct, so the changed station has to be written
                // back for the change to stick.
                Stations.ReplaceAt(Index, OldStation);
                Stats.StationsUpdated++;
            }

            // The loop runs backwards so that RemoveAt does not shift stations that are still to
            // be checked.
            for (int Index = Stations.Count - 1; Index >= 0; Index--)
            {
                stRadioStation Station = Stations.GetItem(Index);
                if (IsOriginal(Station) && !NamesInFile.Contains(Station.StationName))
                {
                    Stations.RemoveAt(Index);
                    Stats.StationsRemoved++;
                }
            }
            return Stats;
        }

        private static bool IsOriginal(stRadioStation Station)
        {
            // Both the shown and the hidden original statuses count as original stations that come
            // from a list file.
            return Station.StationStatus == eStationStatus.Orginal || Station.StationStatus == eStationStatus.OrignalHidden;
        }

        private static bool IsSameStation(stRadioStation A, stRadioStation B)
        {
            // The tag lists are compared as joined text, so the order counts ([1,2] is not [2,1]);
            // a null Tags on the old station counts as empty, and ReadStation always sets a
            // non-null list on the new one.
            return A.StationUrlHigh.URL == B.StationUrlHigh.URL && A.StationUrlMedium.URL == B.StationUrlMedium.URL &&
                A.StationUrlLow.URL == B.StationUrlLow.URL && A.StationHomePage == B.StationHomePage &&
                string.Join(",", A.Tags ?? new List<short>()) == string.Join(",", B.Tags);
        }

        private static stRadioStation ReadStation(XmlElement StationElement, TagsList Tags, List<short> TagMap)
        {
            stRadioStation Station = new stRadioStation();
            // The name is trimmed because names are the key for matching stations, so surrounding
            // spaces would create a second station.
            Station.StationName = StationElement.GetAttribute("Name").Trim();
            Station.StationUrlHigh = RSPUtils.GetStationUrlInformation(StationElement.GetAttribute("UrlHigh"));
            Station.StationUrlMedium = RSPUtils.GetStationUrlInformation(StationElement.GetAttribute("UrlNormal"));
            Station.StationUrlLow = RSPUtils.GetStationUrlInformation(StationElement.GetAttribute("UrlLow"));
            Station.StationHomePage = StationElement.GetAttribute("StationHomePage");
            Station.Folder = StationElement.GetAttribute("Folder");
            // Every station read from a file is marked as original, and its usage and play time
            // start at zero; the Usage, PlayTime and StationStatus attributes are not read.
            Station.StationStatus = eStationStatus.Orginal;
            Station.TotalPlayTime = new TimeSpan(0);
            Station.Tags = new List<short>();
            foreach (short FileTag in Tags.GetTagsFromString(StationElement.GetAttribute("Tags")))
            {
                // File tag numbers with no Tag element are dropped, and two file tags that map to
                // the same local tag are kept only once.
                if (FileTag < TagMap.Count && !Station.Tags.Contains(TagMap[FileTag]))
                {
                    Station.Tags.Add(TagMap[FileTag]);
                }
            }
            return Station;
        }

        private static string GetListXml(bool IncludeUserStations, RadioStations Stations, TagsList Tags)
        {
            XmlDocument Doc = new XmlDocument();
            XmlElement Root = Doc.CreateElement("Root");
            Doc.AppendChild(Root);
            for (int i = 0; i < Stations.Count; i++)
            {
                stRadioStation Station = Stations.GetItem(i);
                // Temporary stations are never written; the user's own stations are written only
                // when IncludeUserStations is true.
                if (Station.StationStatus == eStationStatus.TempStation || (!IncludeUserStations && !IsOriginal(Station)))
                {
                    continue;
                }
                XmlElement StationElement = Doc.CreateElement("RadioStation");
                Root.AppendChild(StationElement);
                StationElement.SetAttribute("UrlLow", Station.StationUrlLow.URL);
                StationElement.SetAttribute("UrlNormal", Station.StationUrlMedium.URL);
                StationElement.SetAttribute("UrlHigh", Station.StationUrlHigh.URL);
                StationElement.SetAttribute("Name", Station.StationName);
                StationElement.SetAttribute("Usage", Station.Usage.ToString());
                // The play time is written as whole minutes, truncated, so 90.9 minutes becomes
                // "90".
                StationElement.SetAttribute("PlayTime", ((int)Station.TotalPlayTime.TotalMinutes).ToString());
                StationElement.SetAttribute("StationStatus", ((int)Station.StationStatus).ToString());
                StationElement.SetAttribute("Folder", Station.Folder);
                StationElement.SetAttribute("StationHomePage", Station.StationHomePage);
                StationElement.SetAttribute("Tags", Tags.GetTagsString(Station.Tags));
            }
            // Every tag is written in index order, so the tag numbers written with the stations
            // above point at the right Tag elements.
            for (int i = 0; i < Tags.Count; i++)
            {
                XmlElement TagElement = Doc.CreateElement("Tag");
                Root.AppendChild(TagElement);
                TagElement.SetAttribute("Name", Tags.GetItem(i).TagName);
                TagElement.SetAttribute("TagType", ((int)Tags.GetItemType(i)).ToString());
            }
            return Doc.OuterXml;
        }

        private static byte[] GZip(byte[] Data)
        {
            MemoryStream Output = new MemoryStream();
            // The gzip stream writes its last block and footer when it is disposed, so ToArray is
            // called only after the using block; MemoryStream.ToArray still works after the stream
            // is closed.
            using (GZipStream Zip = new GZipStream(Output, CompressionMode.Compress))
            {
                Zip.Write(Data, 0, Data.Length);
            }
            return Output.ToArray();
        }

        private static byte[] GUnzip(byte[] Data)
        {
            MemoryStream Output = new MemoryStream();
            using (GZipStream Unzip = new GZipStream(new MemoryStream(Data), CompressionMode.Decompress))
            {
                // CopyTo reads the decompressed data to its end, so no output size has to be known
                // in advance.
                Unzip.CopyTo(Output);
            }
            return Output.ToArray();
        }
    }
}
