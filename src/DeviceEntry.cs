/*
 * Holds the identifiers and names for one device and its manufacturer, plus a project search list.
 * Values are set only through a constructor and read back through get-only properties, so an entry
 * cannot be changed through this class once built.
 */
namespace FlashUpdateCortex
{
    public class DeviceEntry
    {
        private string _DeviceID;
        private string _DeviceName;
        private string _HeaderName;
        private string _ManufacturerID;
        private string _ManufacturerName;
        private string[] _SearchList;

        /// <summary>
        /// Empty entry: every string is empty and the search list is null, so callers must check
        /// ProjectSearchList for null before using it.
        /// </summary>
        public DeviceEntry()
        {
            _DeviceID = "";
            _DeviceName = "";
            _HeaderName = "";
            _ManufacturerID = "";
            _ManufacturerName = "";
            _SearchList = null;
        }

        public DeviceEntry(string DeviceID, string DeviceName, string HeaderName, string ManufacturerID, string ManufacturerName, string[] ProjectSearchList)
        {
            _DeviceID = DeviceID;
            _DeviceName = DeviceName;
            _HeaderName = HeaderName;
            _ManufacturerID = ManufacturerID;
            _ManufacturerName = ManufacturerName;
            // The array reference is stored as given, so changes made by the caller to its
            // elements show up through ProjectSearchList.
            _SearchList = ProjectSearchList;
        }

        public string DeviceID
        {
            get { return _DeviceID; }
        }

        public string DeviceName
        {
            get { return _DeviceName; }
        }

        public string HeaderName
        {
            get { return _HeaderName; }
        }

        public string ManufacturerID
        {
            get { return _ManufacturerID; }
        }

        public string ManufacturerName
        {
            get { return _ManufacturerName; }
        }

        public string[] ProjectSearchList
        {
            get { return _SearchList; }
        }
    }//class DeviceEntry
}
