using System;
using System.Windows.Forms;

namespace FlashUpdateCortex
{
    /// <summary>
    /// Chooses the device whose header is written into a BIN file. OK sets the header fields in
    /// Program; Cancel leaves DeviceID and ManuID 0, which stops the save.
    /// </summary>
    public partial class Header_Info : Form
    {
        public Header_Info(string projectName, bool option)
        {
            InitializeComponent();
            Program.DeviceID = 0;
            Program.ManuID = 0;
            foreach (DeviceEntry de in FlashUpdate.DeviceList)
            {
                lbDevices.Items.Add(de.DeviceName + " (" + de.ManufacturerName + ")");
                if (de.ProjectSearchList != null && Array.IndexOf(de.ProjectSearchList, projectName) >= 0)
                    lbDevices.SelectedIndex = lbDevices.Items.Count - 1;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lbDevices.SelectedIndex < 0)
                return;
            DeviceEntry de = FlashUpdate.DeviceList[lbDevices.SelectedIndex];
            Program.DeviceID = int.Parse(de.DeviceID);
            Program.ManuID = int.Parse(de.ManufacturerID);
            Program.DeviceName = de.DeviceName;
            Program.HeaderName = de.HeaderName;
            Program.ManuName = de.ManufacturerName;
            DialogResult = DialogResult.OK;
        }
    }
}
