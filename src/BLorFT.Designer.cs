namespace FlashUpdateCortex
{
    partial class BLorFT
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.btnBL = new System.Windows.Forms.Button();
            this.btnFT = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(260, 40);
            this.label1.Text = "The file starts at 0x08000000.\r\nIs it the bootloader or the factory test?";
            // 
            // btnBL
            // 
            this.btnBL.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.btnBL.Location = new System.Drawing.Point(12, 56);
            this.btnBL.Name = "btnBL";
            this.btnBL.Size = new System.Drawing.Size(120, 30);
            this.btnBL.Text = "Bootloader";
            // 
            // btnFT
            // 
            this.btnFT.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnFT.Location = new System.Drawing.Point(152, 56);
            this.btnFT.Name = "btnFT";
            this.btnFT.Size = new System.Drawing.Size(120, 30);
            this.btnFT.Text = "Factory test";
            // 
            // BLorFT
            // 
            this.ClientSize = new System.Drawing.Size(284, 98);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnBL);
            this.Controls.Add(this.btnFT);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BLorFT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Bootloader or factory test";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBL;
        private System.Windows.Forms.Button btnFT;
    }
}
