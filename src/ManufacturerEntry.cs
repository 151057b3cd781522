namespace FlashUpdateCortex
{
    /// <summary>
    /// Manufacturer read from the configuration file.
    /// </summary>
    public class ManufacturerEntry
    {
        private string _ID;
        private string _Name;

        /// <summary>
        /// Both values are stored as passed, null included, and cannot change afterwards.
        /// </summary>
        public ManufacturerEntry(string ID, string Name)
        {
            _ID = ID;
            _Name = Name;
        }

        public string ID
        {
            get { return _ID; }
        }

        public string Name
        {
            get { return _Name; }
        }
    }//class ManufacturerEntry
}
