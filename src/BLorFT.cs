using System.Windows.Forms;

namespace FlashUpdateCortex
{
    /// <summary>
    /// Asks whether an image that starts in page 0 is the bootloader (Yes) or the factory test (No).
    /// </summary>
    public partial class BLorFT : Form
    {
        public BLorFT()
        {
            InitializeComponent();
        }
    }
}
