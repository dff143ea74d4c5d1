/*
 * Declares enums for station status, stream URL type and preferred quality, plus a struct that
 * pairs a station URL with its type.
 */
namespace RSP_Shared.Lists
{
    public enum eStationStatus {OrignalHidden, Orginal, UnOriginal, TempStation}
    public enum eStationURLType { ERROR, WinAmp, WindowsMediaPlayer }

    public struct stStationURL
    {
        public eStationURLType URLType;
        public string URL;
    }

    public enum ePrefedStationQuality {Low, Medium, High };

    public struct stRadioStation
    {
        public string StationName;
        public stStationURL StationUrlHigh;
        public stStationURL StationUrlMedium;
        public stStationURL StationUrlLow;
        public string StationHomePage;
        public ulong Usage;
        public System.TimeSpan TotalPlayTime;
        public eStationStatus StationStatus;
        public string Folder;
        /// <summary>
        /// Indexes into the TagsList
        /// </summary>
        public System.Collections.Generic.List<short> Tags;
    }

  

}
