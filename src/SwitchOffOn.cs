using System;
using System.Windows.Forms;

namespace FlashUpdateCortex
{
    /// <summary>
    /// Shown while 0x7F is sent: asks the user to switch the device off and on, then whether its
    /// LED blinks green (bootloader reached).
    /// </summary>
    public partial class SwitchOffOn : Form
    {
        public SwitchOffOn()
        {
            InitializeComponent();
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            Program.LeakDetectorBlinksGreen = 1;
            Close();
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            Program.LeakDetectorBlinksGreen = 0;
            Close();
        }
    }
}
