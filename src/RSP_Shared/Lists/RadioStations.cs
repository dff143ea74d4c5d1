using System;
using System.Collections.Generic;

namespace RSP_Shared.Lists
{
    /// <summary>
    /// The list of radio stations, the names are unique. The revision number goes up on every change
    /// so that a reader can see if it has to reload
    /// </summary>
    public class RadioStations
    {
        List<stRadioStation> gList;
        int gRevisionNumber;

        /// <summary>
        /// Creates the new RadioStations list, also sets the RevisionNumber to 1
        /// </summary>
        public RadioStations()
        {
            gList = new List<stRadioStation>();
            gRevisionNumber = 1;
        }

        public int RevisionNumber
        {
            get { return gRevisionNumber; }
        }

        public int Count
        {
            get { return this.gList.Count; }
        }

        public void Clear()
        {
            lock (gList)
            {
                gList.Clear();
                gRevisionNumber += 1;
            }
        }

        public void AddItem(stRadioStation Station)
        {
            lock (gList)
            {
                gList.Add(Station);
                gRevisionNumber += 1;
            }
        }

        public stRadioStation GetItem(int Index)
        {
            lock (gList)
            {
                return gList[Index];
            }
        }

        /// <summary>
        /// Gets a station by its name, an empty station if there is none by that name
        /// </summary>
        public stRadioStation GetItem(string StationName)
        {
            lock (gList)
            {
                int Index = GetItemIndex(StationName);
                return Index == -1 ? new stRadioStation() : gList[Index];
            }
        }

        /// <summary>
        /// Gets the index of a station by its name, -1 if not found
        /// </summary>
        public int GetItemIndex(string StationName)
        {
            lock (gList)
            {
                return gList.FindIndex(Station => Station.StationName == StationName);
            }
        }

        public int GetItemIndex(stRadioStation Station)
        {
            return GetItemIndex(Station.StationName);
        }

        /// <summary>
        /// Replaces the station at a index location
        /// </summary>
        public void ReplaceAt(int Index, stRadioStation Station)
        {
            lock (gList)
            {
                gRevisionNumber += 1;
                gList[Index] = Station;
            }
        }

        public void RemoveAt(int Index)
        {
            lock (gList)
            {
                gRevisionNumber += 1;
                gList.RemoveAt(Index);
            }
        }

        /// <summary>
        /// Sorts the stations by name
        /// </summary>
        public void Sort()
        {
            lock (gList)
            {
                gRevisionNumber += 1;
                gList.Sort((A, B) => string.Compare(A.StationName, B.StationName, StringComparison.CurrentCultureIgnoreCase));
            }
        }

        /// <summary>
        /// The most used stations first, temporary and hidden stations are left out
        /// </summary>
        public List<stRadioStation> GenerateTopXList(int Count)
        {
            List<stRadioStation> TopList;
            lock (gList)
            {
                TopList = gList.FindAll(Station => Station.StationStatus != eStationStatus.TempStation && Station.StationStatus != eStationStatus.OrignalHidden);
            }
            // A stable sort, stations used as often keep their order
            TopList = new List<stRadioStation>(System.Linq.Enumerable.OrderByDescending(TopList, Station => Station.Usage));
            if (TopList.Count > Count)
            {
                TopList.RemoveRange(Count, TopList.Count - Count);
            }
            return TopList;
        }

        /// <summary>
        /// The names of the folders in use, sorted
        /// </summary>
        public string[] GetFolderList()
        {
            SortedSet<string> Folders = new SortedSet<string>(StringComparer.CurrentCultureIgnoreCase);
            lock (gList)
            {
                foreach (stRadioStation Station in gList)
                {
                    if (!string.IsNullOrEmpty(Station.Folder))
                    {
                        Folders.Add(Station.Folder);
                    }
                }
            }
            string[] Result = new string[Folders.Count];
            Folders.CopyTo(Result);
            return Result;
        }

        /// <summary>
        /// A station can be played when at least one of its urls is valid
        /// </summary>
        public static bool IsValidStation(ref stRadioStation Station)
        {
            return Station.StationUrlHigh.URLType != eStationURLType.ERROR ||
                Station.StationUrlMedium.URLType != eStationURLType.ERROR ||
                Station.StationUrlLow.URLType != eStationURLType.ERROR;
        }
    }
}
