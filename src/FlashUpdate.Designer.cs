namespace FlashUpdateCortex
{
    partial class FlashUpdate
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlashUpdate));
            this.serialPortWire = new System.IO.Ports.SerialPort(this.components);
            this.cbSerialPorts = new System.Windows.Forms.ComboBox();
            this.btnInit = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lbChipId = new System.Windows.Forms.Label();
            this.lbBootloaderVersion = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lbErase = new System.Windows.Forms.Label();
            this.tbResult = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lbFlashSize = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tbOptionBytes = new System.Windows.Forms.TextBox();
            this.tbUniqueID = new System.Windows.Forms.TextBox();
            this.btnLoadS19 = new System.Windows.Forms.Button();
            this.groupBoxS19 = new System.Windows.Forms.GroupBox();
            this.btnSaveS19 = new System.Windows.Forms.Button();
            this.label21 = new System.Windows.Forms.Label();
            this.lbError = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.tbBlockHeader = new System.Windows.Forms.TextBox();
            this.lbLines = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbAddressStart = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.lbAddressMax = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBoxBinFile = new System.Windows.Forms.GroupBox();
            this.lbDeviceID = new System.Windows.Forms.Label();
            this.lbManufID = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.lbDeviceName = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.lbManufName = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cbSaveBin = new System.Windows.Forms.CheckBox();
            this.btnSaveBin = new System.Windows.Forms.Button();
            this.btnLoadBin = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.numVersionH = new System.Windows.Forms.NumericUpDown();
            this.numVersionU = new System.Windows.Forms.NumericUpDown();
            this.numVersionD = new System.Windows.Forms.NumericUpDown();
            this.groupBoxFlashInfo = new System.Windows.Forms.GroupBox();
            this.lbNortadexBootloaderVersion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnProgram = new System.Windows.Forms.Button();
            this.progressBarFlash = new System.Windows.Forms.ProgressBar();
            this.groupBoxFlashData = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.RichTextBox();
            this.lbPageEnd = new System.Windows.Forms.Label();
            this.lbPageEndText = new System.Windows.Forms.Label();
            this.lbPageStart = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnKeyMngmntEncrypt = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBoxProgram = new System.Windows.Forms.GroupBox();
            this.lbFlashAction = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnStartFlash = new System.Windows.Forms.Button();
            this.groupBoxKeyMngmnt = new System.Windows.Forms.GroupBox();
            this.cbKeyMngmntExport = new System.Windows.Forms.CheckBox();
            this.cbKeyMngmntShow32Rep = new System.Windows.Forms.CheckBox();
            this.btnKeyMngmntExportAll = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.btnKeyMngmntAdd = new System.Windows.Forms.Button();
            this.btnKeyMngmntExport = new System.Windows.Forms.Button();
            this.tbKeyMngmntAdd = new System.Windows.Forms.TextBox();
            this.cbKeyMngmntAutosafe = new System.Windows.Forms.CheckBox();
            this.tbKeyMngmntNonce = new System.Windows.Forms.TextBox();
            this.btnKeyMngmntRemove = new System.Windows.Forms.Button();
            this.btnKeyMngmngSave = new System.Windows.Forms.Button();
            this.label29 = new System.Windows.Forms.Label();
            this.tbKeyMngmnt = new System.Windows.Forms.TextBox();
            this.tbKeyMngmntKey = new System.Windows.Forms.TextBox();
            this.btnKeyMngmntLoad = new System.Windows.Forms.Button();
            this.cbKeyMngmnt = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.lbKeyMngmntName = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnGo = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lb19200Mode = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.btnSync = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.saveFileDialogBIN = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialogS19 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogBIN = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogKM = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.extrasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFlashMode0x5555ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFlashMode0xA5A5ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.set19200ModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GroupboxFactory = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.lbDTRTTL = new System.Windows.Forms.Label();
            this.cB_DTR = new System.Windows.Forms.CheckBox();
            this.lbDTRRS232 = new System.Windows.Forms.Label();
            this.cB_RTS = new System.Windows.Forms.CheckBox();
            this.lbRTSTTL = new System.Windows.Forms.Label();
            this.lbRTS_RS232 = new System.Windows.Forms.Label();
            this.groupBoxS19.SuspendLayout();
            this.groupBoxBinFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVersionH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVersionU)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVersionD)).BeginInit();
            this.groupBoxFlashInfo.SuspendLayout();
            this.groupBoxFlashData.SuspendLayout();
            this.groupBoxProgram.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxKeyMngmnt.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.GroupboxFactory.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // serialPortWire
            // 
            this.serialPortWire.BaudRate = 115200;
            this.serialPortWire.Parity = System.IO.Ports.Parity.Even;
            // 
            // cbSerialPorts
            // 
            this.cbSerialPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerialPorts.FormattingEnabled = true;
            this.cbSerialPorts.Location = new System.Drawing.Point(9, 30);
            this.cbSerialPorts.Name = "cbSerialPorts";
            this.cbSerialPorts.Size = new System.Drawing.Size(100, 21);
            this.cbSerialPorts.TabIndex = 0;
            this.cbSerialPorts.SelectedIndexChanged += new System.EventHandler(this.cbSerialPorts_SelectedIndexChanged);
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(9, 19);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(185, 41);
            this.btnInit.TabIndex = 2;
            this.btnInit.Text = "Init / Get Info";
            this.toolTip.SetToolTip(this.btnInit, "Read info from bootloader.\r\nWorks only if target device is in ST- or NORTADEX bootl" +
        "oader.\r\n");
            this.btnInit.UseVisualStyleBackColor = true;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 163);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Chip ID";
            this.toolTip.SetToolTip(this.label2, "Chip ID\r\n0x0411 means STM32F207xx\r\n0x0420 means Medium Density Value Line (e.g.STM32F100xx)\r\n" +
        "0x0414 means High-Density (e.g. STM32F103xx)\r\n");
            // 
            // lbChipId
            // 
            this.lbChipId.AutoSize = true;
            this.lbChipId.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbChipId.Location = new System.Drawing.Point(96, 163);
            this.lbChipId.Name = "lbChipId";
            this.lbChipId.Size = new System.Drawing.Size(16, 13);
            this.lbChipId.TabIndex = 6;
            this.lbChipId.Text = "---";
            this.toolTip.SetToolTip(this.lbChipId, "Chip ID\r\n0x0411 means STM32F207xx\r\n0x0420 means Medium Density Value Line (e.g.STM32F100xx)\r\n" +
        "0x0414 means High-Density (e.g. STM32F103xx)\r\n");
            // 
            // lbBootloaderVersion
            // 
            this.lbBootloaderVersion.AutoSize = true;
            this.lbBootloaderVersion.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbBootloaderVersion.Location = new System.Drawing.Point(96, 121);
            this.lbBootloaderVersion.Name = "lbBootloaderVersion";
            this.lbBootloaderVersion.Size = new System.Drawing.Size(16, 13);
            this.lbBootloaderVersion.TabIndex = 9;
            this.lbBootloaderVersion.Text = "---";
            this.toolTip.SetToolTip(this.lbBootloaderVersion, "Bootloader protocol version. For example 0x22 means V2.2");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Bootloader Ver.";
            this.toolTip.SetToolTip(this.label3, "Bootloader protocol version. For example 0x22 means V2.2");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 142);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Erase command";
            this.toolTip.SetToolTip(this.label4, "Flash erase command supported by bootloader.\r\n0x43 or 0x44");
            // 
            // lbErase
            // 
            this.lbErase.AutoSize = true;
            this.lbErase.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbErase.Location = new System.Drawing.Point(96, 142);
            this.lbErase.Name = "lbErase";
            this.lbErase.Size = new System.Drawing.Size(16, 13);
            this.lbErase.TabIndex = 12;
            this.lbErase.Text = "---";
            this.toolTip.SetToolTip(this.lbErase, "Flash erase command supported by bootloader.\r\n0x43 or 0x44");
            // 
            // tbResult
            // 
            this.tbResult.BackColor = System.Drawing.SystemColors.Window;
            this.tbResult.Location = new System.Drawing.Point(9, 21);
            this.tbResult.Multiline = true;
            this.tbResult.Name = "tbResult";
            this.tbResult.ReadOnly = true;
            this.tbResult.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbResult.Size = new System.Drawing.Size(185, 145);
            this.tbResult.TabIndex = 14;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(55, 13);
            this.label7.TabIndex = 21;
            this.label7.Text = "Unique ID";
            this.toolTip.SetToolTip(this.label7, "Unique ID of microcontroller");
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 184);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 23;
            this.label8.Text = "Flash size";
            // 
            // lbFlashSize
            // 
            this.lbFlashSize.AutoSize = true;
            this.lbFlashSize.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbFlashSize.Location = new System.Drawing.Point(96, 184);
            this.lbFlashSize.Name = "lbFlashSize";
            this.lbFlashSize.Size = new System.Drawing.Size(16, 13);
            this.lbFlashSize.TabIndex = 24;
            this.lbFlashSize.Text = "---";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 252);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 25;
            this.label9.Text = "Option bytes:";
            // 
            // tbOptionBytes
            // 
            this.tbOptionBytes.BackColor = System.Drawing.SystemColors.Window;
            this.tbOptionBytes.Location = new System.Drawing.Point(9, 268);
            this.tbOptionBytes.Multiline = true;
            this.tbOptionBytes.Name = "tbOptionBytes";
            this.tbOptionBytes.ReadOnly = true;
            this.tbOptionBytes.Size = new System.Drawing.Size(185, 46);
            this.tbOptionBytes.TabIndex = 27;
            // 
            // tbUniqueID
            // 
            this.tbUniqueID.BackColor = System.Drawing.SystemColors.Window;
            this.tbUniqueID.Location = new System.Drawing.Point(6, 87);
            this.tbUniqueID.Multiline = true;
            this.tbUniqueID.Name = "tbUniqueID";
            this.tbUniqueID.ReadOnly = true;
            this.tbUniqueID.Size = new System.Drawing.Size(188, 24);
            this.tbUniqueID.TabIndex = 28;
            this.toolTip.SetToolTip(this.tbUniqueID, "Unique ID of microcontroller");
            // 
            // btnLoadS19
            // 
            this.btnLoadS19.Location = new System.Drawing.Point(9, 21);
            this.btnLoadS19.Name = "btnLoadS19";
            this.btnLoadS19.Size = new System.Drawing.Size(181, 39);
            this.btnLoadS19.TabIndex = 33;
            this.btnLoadS19.Text = "Load S19-File";
            this.btnLoadS19.UseVisualStyleBackColor = true;
            this.btnLoadS19.Click += new System.EventHandler(this.btnOpenS19_Click);
            // 
            // groupBoxS19
            // 
            this.groupBoxS19.Controls.Add(this.btnSaveS19);
            this.groupBoxS19.Controls.Add(this.label21);
            this.groupBoxS19.Controls.Add(this.lbError);
            this.groupBoxS19.Controls.Add(this.label18);
            this.groupBoxS19.Controls.Add(this.tbBlockHeader);
            this.groupBoxS19.Controls.Add(this.lbLines);
            this.groupBoxS19.Controls.Add(this.label15);
            this.groupBoxS19.Controls.Add(this.btnLoadS19);
            this.groupBoxS19.Location = new System.Drawing.Point(12, 38);
            this.groupBoxS19.Name = "groupBoxS19";
            this.groupBoxS19.Size = new System.Drawing.Size(200, 249);
            this.groupBoxS19.TabIndex = 34;
            this.groupBoxS19.TabStop = false;
            this.groupBoxS19.Text = "S19 - File";
            // 
            // btnSaveS19
            // 
            this.btnSaveS19.Enabled = false;
            this.btnSaveS19.Location = new System.Drawing.Point(9, 66);
            this.btnSaveS19.Name = "btnSaveS19";
            this.btnSaveS19.Size = new System.Drawing.Size(181, 39);
            this.btnSaveS19.TabIndex = 58;
            this.btnSaveS19.Text = "Save";
            this.btnSaveS19.UseVisualStyleBackColor = true;
            this.btnSaveS19.Click += new System.EventHandler(this.btnSaveS19_Click);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(3, 114);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(70, 13);
            this.label21.TabIndex = 57;
            this.label21.Text = "Block header";
            // 
            // lbError
            // 
            this.lbError.AutoSize = true;
            this.lbError.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbError.Location = new System.Drawing.Point(98, 200);
            this.lbError.Name = "lbError";
            this.lbError.Size = new System.Drawing.Size(16, 13);
            this.lbError.TabIndex = 52;
            this.lbError.Text = "---";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(13, 200);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(29, 13);
            this.label18.TabIndex = 51;
            this.label18.Text = "Error";
            // 
            // tbBlockHeader
            // 
            this.tbBlockHeader.Location = new System.Drawing.Point(6, 132);
            this.tbBlockHeader.Multiline = true;
            this.tbBlockHeader.Name = "tbBlockHeader";
            this.tbBlockHeader.ReadOnly = true;
            this.tbBlockHeader.Size = new System.Drawing.Size(188, 33);
            this.tbBlockHeader.TabIndex = 50;
            // 
            // lbLines
            // 
            this.lbLines.AutoSize = true;
            this.lbLines.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbLines.Location = new System.Drawing.Point(98, 172);
            this.lbLines.Name = "lbLines";
            this.lbLines.Size = new System.Drawing.Size(16, 13);
            this.lbLines.TabIndex = 43;
            this.lbLines.Text = "---";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(13, 172);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(33, 13);
            this.label15.TabIndex = 38;
            this.label15.Text = "Lines";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(6, 432);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(57, 13);
            this.label26.TabIndex = 59;
            this.label26.Text = "Checksum";
            // 
            // lbChecksum
            // 
            this.lbChecksum.AutoSize = true;
            this.lbChecksum.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbChecksum.Location = new System.Drawing.Point(108, 432);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(16, 13);
            this.lbChecksum.TabIndex = 58;
            this.lbChecksum.Text = "---";
            // 
            // lbAddressStart
            // 
            this.lbAddressStart.AutoSize = true;
            this.lbAddressStart.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbAddressStart.Location = new System.Drawing.Point(108, 347);
            this.lbAddressStart.Name = "lbAddressStart";
            this.lbAddressStart.Size = new System.Drawing.Size(16, 13);
            this.lbAddressStart.TabIndex = 49;
            this.lbAddressStart.Text = "---";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(5, 347);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(68, 13);
            this.label17.TabIndex = 48;
            this.label17.Text = "Address start";
            // 
            // lbAddressMax
            // 
            this.lbAddressMax.AutoSize = true;
            this.lbAddressMax.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbAddressMax.Location = new System.Drawing.Point(108, 388);
            this.lbAddressMax.Name = "lbAddressMax";
            this.lbAddressMax.Size = new System.Drawing.Size(16, 13);
            this.lbAddressMax.TabIndex = 45;
            this.lbAddressMax.Text = "---";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 388);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(67, 13);
            this.label16.TabIndex = 39;
            this.label16.Text = "Address max";
            // 
            // groupBoxBinFile
            // 
            this.groupBoxBinFile.Controls.Add(this.lbDeviceID);
            this.groupBoxBinFile.Controls.Add(this.lbManufID);
            this.groupBoxBinFile.Controls.Add(this.label14);
            this.groupBoxBinFile.Controls.Add(this.label13);
            this.groupBoxBinFile.Controls.Add(this.lbDeviceName);
            this.groupBoxBinFile.Controls.Add(this.label11);
            this.groupBoxBinFile.Controls.Add(this.lbManufName);
            this.groupBoxBinFile.Controls.Add(this.label10);
            this.groupBoxBinFile.Controls.Add(this.cbSaveBin);
            this.groupBoxBinFile.Controls.Add(this.btnSaveBin);
            this.groupBoxBinFile.Controls.Add(this.btnLoadBin);
            this.groupBoxBinFile.Location = new System.Drawing.Point(12, 293);
            this.groupBoxBinFile.Name = "groupBoxBinFile";
            this.groupBoxBinFile.Size = new System.Drawing.Size(200, 250);
            this.groupBoxBinFile.TabIndex = 35;
            this.groupBoxBinFile.TabStop = false;
            this.groupBoxBinFile.Text = "BIN - File";
            // 
            // lbDeviceID
            // 
            this.lbDeviceID.AutoSize = true;
            this.lbDeviceID.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbDeviceID.Location = new System.Drawing.Point(98, 156);
            this.lbDeviceID.Name = "lbDeviceID";
            this.lbDeviceID.Size = new System.Drawing.Size(16, 13);
            this.lbDeviceID.TabIndex = 67;
            this.lbDeviceID.Text = "---";
            // 
            // lbManufID
            // 
            this.lbManufID.AutoSize = true;
            this.lbManufID.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbManufID.Location = new System.Drawing.Point(98, 133);
            this.lbManufID.Name = "lbManufID";
            this.lbManufID.Size = new System.Drawing.Size(16, 13);
            this.lbManufID.TabIndex = 66;
            this.lbManufID.Text = "---";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(13, 154);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 13);
            this.label14.TabIndex = 65;
            this.label14.Text = "DeviceID";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(13, 133);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(51, 13);
            this.label13.TabIndex = 64;
            this.label13.Text = "Manuf.ID";
            // 
            // lbDeviceName
            // 
            this.lbDeviceName.AutoSize = true;
            this.lbDeviceName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbDeviceName.Location = new System.Drawing.Point(98, 112);
            this.lbDeviceName.Name = "lbDeviceName";
            this.lbDeviceName.Size = new System.Drawing.Size(16, 13);
            this.lbDeviceName.TabIndex = 63;
            this.lbDeviceName.Text = "---";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(13, 112);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(69, 13);
            this.label11.TabIndex = 62;
            this.label11.Text = "DeviceName";
            // 
            // lbManufName
            // 
            this.lbManufName.AutoSize = true;
            this.lbManufName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbManufName.Location = new System.Drawing.Point(98, 92);
            this.lbManufName.Name = "lbManufName";
            this.lbManufName.Size = new System.Drawing.Size(16, 13);
            this.lbManufName.TabIndex = 61;
            this.lbManufName.Text = "---";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(13, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(68, 13);
            this.label10.TabIndex = 60;
            this.label10.Text = "Manuf.Name";
            // 
            // cbSaveBin
            // 
            this.cbSaveBin.AutoSize = true;
            this.cbSaveBin.Location = new System.Drawing.Point(90, 66);
            this.cbSaveBin.Name = "cbSaveBin";
            this.cbSaveBin.Size = new System.Drawing.Size(100, 17);
            this.cbSaveBin.TabIndex = 59;
            this.cbSaveBin.Text = "Save ST comp.";
            this.toolTip.SetToolTip(this.cbSaveBin, "If enabled, the generated BIN file will not include the Nortadex header and the fi" +
        "rst 12 Pages of the FileBuffer.");
            this.cbSaveBin.UseVisualStyleBackColor = true;
            // 
            // btnSaveBin
            // 
            this.btnSaveBin.Enabled = false;
            this.btnSaveBin.Location = new System.Drawing.Point(104, 20);
            this.btnSaveBin.Name = "btnSaveBin";
            this.btnSaveBin.Size = new System.Drawing.Size(90, 31);
            this.btnSaveBin.TabIndex = 56;
            this.btnSaveBin.Text = "Save";
            this.btnSaveBin.UseVisualStyleBackColor = true;
            this.btnSaveBin.Click += new System.EventHandler(this.btnSaveBin_Click);
            // 
            // btnLoadBin
            // 
            this.btnLoadBin.Location = new System.Drawing.Point(6, 19);
            this.btnLoadBin.Name = "btnLoadBin";
            this.btnLoadBin.Size = new System.Drawing.Size(90, 33);
            this.btnLoadBin.TabIndex = 55;
            this.btnLoadBin.Text = "Load";
            this.btnLoadBin.UseVisualStyleBackColor = true;
            this.btnLoadBin.Click += new System.EventHandler(this.btnLoadBin_Click);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(6, 23);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(42, 13);
            this.label22.TabIndex = 60;
            this.label22.Text = "Version";
            // 
            // numVersionH
            // 
            this.numVersionH.Location = new System.Drawing.Point(70, 21);
            this.numVersionH.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numVersionH.Name = "numVersionH";
            this.numVersionH.Size = new System.Drawing.Size(35, 20);
            this.numVersionH.TabIndex = 59;
            // 
            // numVersionU
            // 
            this.numVersionU.Location = new System.Drawing.Point(111, 21);
            this.numVersionU.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.numVersionU.Name = "numVersionU";
            this.numVersionU.Size = new System.Drawing.Size(35, 20);
            this.numVersionU.TabIndex = 58;
            // 
            // numVersionD
            // 
            this.numVersionD.Location = new System.Drawing.Point(152, 21);
            this.numVersionD.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numVersionD.Name = "numVersionD";
            this.numVersionD.Size = new System.Drawing.Size(40, 20);
            this.numVersionD.TabIndex = 57;
            // 
            // groupBoxFlashInfo
            // 
            this.groupBoxFlashInfo.Controls.Add(this.lbNortadexBootloaderVersion);
            this.groupBoxFlashInfo.Controls.Add(this.label1);
            this.groupBoxFlashInfo.Controls.Add(this.tbUniqueID);
            this.groupBoxFlashInfo.Controls.Add(this.btnInit);
            this.groupBoxFlashInfo.Controls.Add(this.label7);
            this.groupBoxFlashInfo.Controls.Add(this.label3);
            this.groupBoxFlashInfo.Controls.Add(this.lbBootloaderVersion);
            this.groupBoxFlashInfo.Controls.Add(this.label4);
            this.groupBoxFlashInfo.Controls.Add(this.lbErase);
            this.groupBoxFlashInfo.Controls.Add(this.label9);
            this.groupBoxFlashInfo.Controls.Add(this.tbOptionBytes);
            this.groupBoxFlashInfo.Controls.Add(this.label2);
            this.groupBoxFlashInfo.Controls.Add(this.lbFlashSize);
            this.groupBoxFlashInfo.Controls.Add(this.lbChipId);
            this.groupBoxFlashInfo.Controls.Add(this.label8);
            this.groupBoxFlashInfo.Location = new System.Drawing.Point(218, 79);
            this.groupBoxFlashInfo.Name = "groupBoxFlashInfo";
            this.groupBoxFlashInfo.Size = new System.Drawing.Size(200, 339);
            this.groupBoxFlashInfo.TabIndex = 36;
            this.groupBoxFlashInfo.TabStop = false;
            this.groupBoxFlashInfo.Text = "Controller / FLASH - Info";
            // 
            // lbNortadexBootloaderVersion
            // 
            this.lbNortadexBootloaderVersion.AutoSize = true;
            this.lbNortadexBootloaderVersion.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbNortadexBootloaderVersion.Location = new System.Drawing.Point(22, 225);
            this.lbNortadexBootloaderVersion.Name = "lbNortadexBootloaderVersion";
            this.lbNortadexBootloaderVersion.Size = new System.Drawing.Size(16, 13);
            this.lbNortadexBootloaderVersion.TabIndex = 30;
            this.lbNortadexBootloaderVersion.Text = "---";
            this.toolTip.SetToolTip(this.lbNortadexBootloaderVersion, "Version number of NORTADEX bootloader.\r\nNot supported by ST bootloader");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 205);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 13);
            this.label1.TabIndex = 29;
            this.label1.Text = "NORTADEX bootloader version:";
            this.toolTip.SetToolTip(this.label1, "Version number of NORTADEX bootloader.\r\nNot supported by ST bootloader\r\n");
            // 
            // btnProgram
            // 
            this.btnProgram.Enabled = false;
            this.btnProgram.Location = new System.Drawing.Point(9, 19);
            this.btnProgram.Name = "btnProgram";
            this.btnProgram.Size = new System.Drawing.Size(185, 41);
            this.btnProgram.TabIndex = 37;
            this.btnProgram.Text = "Program";
            this.toolTip.SetToolTip(this.btnProgram, "Program data into Flash.\r\nWorks only if target device is in ST- or NORTADEX bootl" +
        "oader.\r\n");
            this.btnProgram.UseVisualStyleBackColor = true;
            this.btnProgram.Click += new System.EventHandler(this.btnProgram_Click);
            // 
            // progressBarFlash
            // 
            this.progressBarFlash.Location = new System.Drawing.Point(6, 67);
            this.progressBarFlash.Name = "progressBarFlash";
            this.progressBarFlash.Size = new System.Drawing.Size(188, 23);
            this.progressBarFlash.TabIndex = 38;
            // 
            // groupBoxFlashData
            // 
            this.groupBoxFlashData.Controls.Add(this.textBox1);
            this.groupBoxFlashData.Controls.Add(this.lbPageEnd);
            this.groupBoxFlashData.Controls.Add(this.lbPageEndText);
            this.groupBoxFlashData.Controls.Add(this.lbPageStart);
            this.groupBoxFlashData.Controls.Add(this.label5);
            this.groupBoxFlashData.Controls.Add(this.label26);
            this.groupBoxFlashData.Controls.Add(this.lbChecksum);
            this.groupBoxFlashData.Controls.Add(this.lbAddressStart);
            this.groupBoxFlashData.Controls.Add(this.label17);
            this.groupBoxFlashData.Controls.Add(this.label16);
            this.groupBoxFlashData.Controls.Add(this.lbAddressMax);
            this.groupBoxFlashData.Controls.Add(this.btnKeyMngmntEncrypt);
            this.groupBoxFlashData.Controls.Add(this.label22);
            this.groupBoxFlashData.Controls.Add(this.label23);
            this.groupBoxFlashData.Controls.Add(this.numVersionH);
            this.groupBoxFlashData.Controls.Add(this.numVersionU);
            this.groupBoxFlashData.Controls.Add(this.numVersionD);
            this.groupBoxFlashData.Location = new System.Drawing.Point(0, 0);
            this.groupBoxFlashData.Name = "groupBoxFlashData";
            this.groupBoxFlashData.Size = new System.Drawing.Size(253, 512);
            this.groupBoxFlashData.TabIndex = 39;
            this.groupBoxFlashData.TabStop = false;
            this.groupBoxFlashData.Text = "FLASH data / info";
            // 
            // textBox1
            // 
            this.textBox1.DetectUrls = false;
            this.textBox1.Font = new System.Drawing.Font("Courier New", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(9, 66);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(235, 270);
            this.textBox1.TabIndex = 67;
            this.textBox1.Text = "";
            // 
            // lbPageEnd
            // 
            this.lbPageEnd.AutoSize = true;
            this.lbPageEnd.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbPageEnd.Location = new System.Drawing.Point(108, 409);
            this.lbPageEnd.Name = "lbPageEnd";
            this.lbPageEnd.Size = new System.Drawing.Size(16, 13);
            this.lbPageEnd.TabIndex = 66;
            this.lbPageEnd.Text = "---";
            // 
            // lbPageEndText
            // 
            this.lbPageEndText.AutoSize = true;
            this.lbPageEndText.Location = new System.Drawing.Point(6, 411);
            this.lbPageEndText.Name = "lbPageEndText";
            this.lbPageEndText.Size = new System.Drawing.Size(53, 13);
            this.lbPageEndText.TabIndex = 65;
            this.lbPageEndText.Text = "Page end";
            // 
            // lbPageStart
            // 
            this.lbPageStart.AutoSize = true;
            this.lbPageStart.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbPageStart.Location = new System.Drawing.Point(108, 367);
            this.lbPageStart.Name = "lbPageStart";
            this.lbPageStart.Size = new System.Drawing.Size(16, 13);
            this.lbPageStart.TabIndex = 64;
            this.lbPageStart.Text = "---";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 367);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 63;
            this.label5.Text = "Page start";
            // 
            // btnKeyMngmntEncrypt
            // 
            this.btnKeyMngmntEncrypt.Enabled = false;
            this.btnKeyMngmntEncrypt.Location = new System.Drawing.Point(8, 456);
            this.btnKeyMngmntEncrypt.Name = "btnKeyMngmntEncrypt";
            this.btnKeyMngmntEncrypt.Size = new System.Drawing.Size(235, 43);
            this.btnKeyMngmntEncrypt.TabIndex = 62;
            this.btnKeyMngmntEncrypt.Text = "Encrypt";
            this.btnKeyMngmntEncrypt.UseVisualStyleBackColor = true;
            this.btnKeyMngmntEncrypt.Click += new System.EventHandler(this.btnKeyMngmntEncrypt_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(9, 50);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(71, 13);
            this.label23.TabIndex = 58;
            this.label23.Text = "Flash memory";
            // 
            // groupBoxProgram
            // 
            this.groupBoxProgram.Controls.Add(this.lbFlashAction);
            this.groupBoxProgram.Controls.Add(this.btnProgram);
            this.groupBoxProgram.Controls.Add(this.progressBarFlash);
            this.groupBoxProgram.Location = new System.Drawing.Point(462, 0);
            this.groupBoxProgram.Name = "groupBoxProgram";
            this.groupBoxProgram.Size = new System.Drawing.Size(200, 127);
            this.groupBoxProgram.TabIndex = 40;
            this.groupBoxProgram.TabStop = false;
            this.groupBoxProgram.Text = "Program";
            // 
            // lbFlashAction
            // 
            this.lbFlashAction.Location = new System.Drawing.Point(6, 94);
            this.lbFlashAction.Name = "lbFlashAction";
            this.lbFlashAction.Size = new System.Drawing.Size(188, 24);
            this.lbFlashAction.TabIndex = 39;
            this.lbFlashAction.Text = "---";
            this.lbFlashAction.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.btnStartFlash);
            this.groupBox1.Location = new System.Drawing.Point(462, 133);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 116);
            this.groupBox1.TabIndex = 41;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Commands for application";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(100, 66);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(94, 42);
            this.button4.TabIndex = 12;
            this.button4.Text = "Does the application run?";
            this.toolTip.SetToolTip(this.button4, "Try to communicate with application to check if it is running.");
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(9, 64);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(85, 44);
            this.button3.TabIndex = 11;
            this.button3.Text = "Switch to ST bootloader";
            this.toolTip.SetToolTip(this.button3, "Try to switch from application to ST Bootloader using\r\nASCII command *STARTFLASH:" +
        "ST or LD command 2619 / 0xA5A5");
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(100, 18);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(94, 40);
            this.button2.TabIndex = 10;
            this.button2.Text = "Set Flashmode via power cycle";
            this.toolTip.SetToolTip(this.button2, "Try to switch to NORTADEX Bootloader by \r\nsending DEL character during power on");
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnStartFlash
            // 
            this.btnStartFlash.Location = new System.Drawing.Point(9, 18);
            this.btnStartFlash.Name = "btnStartFlash";
            this.btnStartFlash.Size = new System.Drawing.Size(85, 40);
            this.btnStartFlash.TabIndex = 9;
            this.btnStartFlash.Text = "Set Flashmode via command";
            this.toolTip.SetToolTip(this.btnStartFlash, "Try to switch from application to NORTADEX Bootloader using\r\nASCII command *STARTF" +
        "LASH or LD command 2619 / 0x5555");
            this.btnStartFlash.UseVisualStyleBackColor = true;
            this.btnStartFlash.Click += new System.EventHandler(this.btnStartFlash_Click);
            // 
            // groupBoxKeyMngmnt
            // 
            this.groupBoxKeyMngmnt.Controls.Add(this.cbKeyMngmntExport);
            this.groupBoxKeyMngmnt.Controls.Add(this.cbKeyMngmntShow32Rep);
            this.groupBoxKeyMngmnt.Controls.Add(this.btnKeyMngmntExportAll);
            this.groupBoxKeyMngmnt.Controls.Add(this.label30);
            this.groupBoxKeyMngmnt.Controls.Add(this.btnKeyMngmntAdd);
            this.groupBoxKeyMngmnt.Controls.Add(this.btnKeyMngmntExport);
            this.groupBoxKeyMngmnt.Controls.Add(this.tbKeyMngmntAdd);
            this.groupBoxKeyMngmnt.Controls.Add(this.cbKeyMngmntAutosafe);
            this.groupBoxKeyMngmnt.Controls.Add(this.tbKeyMngmntNonce);
            this.groupBoxKeyMngmnt.Controls.Add(this.btnKeyMngmntRemove);
            this.groupBoxKeyMngmnt.Controls.Add(this.btnKeyMngmngSave);
            this.groupBoxKeyMngmnt.Controls.Add(this.label29);
            this.groupBoxKeyMngmnt.Controls.Add(this.tbKeyMngmnt);
            this.groupBoxKeyMngmnt.Controls.Add(this.tbKeyMngmntKey);
            this.groupBoxKeyMngmnt.Controls.Add(this.btnKeyMngmntLoad);
            this.groupBoxKeyMngmnt.Controls.Add(this.cbKeyMngmnt);
            this.groupBoxKeyMngmnt.Controls.Add(this.label25);
            this.groupBoxKeyMngmnt.Controls.Add(this.label28);
            this.groupBoxKeyMngmnt.Controls.Add(this.label27);
            this.groupBoxKeyMngmnt.Controls.Add(this.lbKeyMngmntName);
            this.groupBoxKeyMngmnt.Location = new System.Drawing.Point(12, 549);
            this.groupBoxKeyMngmnt.Name = "groupBoxKeyMngmnt";
            this.groupBoxKeyMngmnt.Size = new System.Drawing.Size(871, 144);
            this.groupBoxKeyMngmnt.TabIndex = 42;
            this.groupBoxKeyMngmnt.TabStop = false;
            this.groupBoxKeyMngmnt.Text = "Key Management";
            // 
            // cbKeyMngmntExport
            // 
            this.cbKeyMngmntExport.AutoSize = true;
            this.cbKeyMngmntExport.Checked = true;
            this.cbKeyMngmntExport.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKeyMngmntExport.Location = new System.Drawing.Point(682, 96);
            this.cbKeyMngmntExport.Name = "cbKeyMngmntExport";
            this.cbKeyMngmntExport.Size = new System.Drawing.Size(143, 17);
            this.cbKeyMngmntExport.TabIndex = 20;
            this.cbKeyMngmntExport.Text = "Set selected entry active";
            this.toolTip.SetToolTip(this.cbKeyMngmntExport, "If enabled, the macro definition of the currently selected\nkey/nonce entry will be" +
        " set as active when all entries are\nexported. If disabled, a macro has to be se" +
        "t active manually.");
            this.cbKeyMngmntExport.UseVisualStyleBackColor = true;
            // 
            // cbKeyMngmntShow32Rep
            // 
            this.cbKeyMngmntShow32Rep.AutoSize = true;
            this.cbKeyMngmntShow32Rep.Location = new System.Drawing.Point(311, 117);
            this.cbKeyMngmntShow32Rep.Name = "cbKeyMngmntShow32Rep";
            this.cbKeyMngmntShow32Rep.Size = new System.Drawing.Size(263, 17);
            this.cbKeyMngmntShow32Rep.TabIndex = 19;
            this.cbKeyMngmntShow32Rep.Text = "Display in 32-bit little-endian register representation";
            this.toolTip.SetToolTip(this.cbKeyMngmntShow32Rep, "If enabled, the byte streams of the key and the nonce are\ndisplayed in a little-en" +
        "dian representation for 32-bit registers.");
            this.cbKeyMngmntShow32Rep.UseVisualStyleBackColor = true;
            this.cbKeyMngmntShow32Rep.CheckedChanged += new System.EventHandler(this.cbKeyMngmntShow32Rep_CheckedChanged);
            // 
            // btnKeyMngmntExportAll
            // 
            this.btnKeyMngmntExportAll.Enabled = false;
            this.btnKeyMngmntExportAll.Location = new System.Drawing.Point(763, 116);
            this.btnKeyMngmntExportAll.Name = "btnKeyMngmntExportAll";
            this.btnKeyMngmntExportAll.Size = new System.Drawing.Size(75, 23);
            this.btnKeyMngmntExportAll.TabIndex = 16;
            this.btnKeyMngmntExportAll.Text = "Export all";
            this.toolTip.SetToolTip(this.btnKeyMngmntExportAll, "Export all key/nonce entries as preprocessor\nmacros in a C header file.");
            this.btnKeyMngmntExportAll.UseVisualStyleBackColor = true;
            this.btnKeyMngmntExportAll.Click += new System.EventHandler(this.btnKeyMngmntExportAll_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(677, 50);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(135, 13);
            this.label30.TabIndex = 17;
            this.label30.Text = "Add new company / name:";
            // 
            // btnKeyMngmntAdd
            // 
            this.btnKeyMngmntAdd.Enabled = false;
            this.btnKeyMngmntAdd.Location = new System.Drawing.Point(680, 22);
            this.btnKeyMngmntAdd.Name = "btnKeyMngmntAdd";
            this.btnKeyMngmntAdd.Size = new System.Drawing.Size(75, 23);
            this.btnKeyMngmntAdd.TabIndex = 15;
            this.btnKeyMngmntAdd.Text = "Add";
            this.toolTip.SetToolTip(this.btnKeyMngmntAdd, "Generate and add the new key/nonce entry.");
            this.btnKeyMngmntAdd.UseVisualStyleBackColor = true;
            this.btnKeyMngmntAdd.Click += new System.EventHandler(this.btnKeyMngmntAdd_Click);
            // 
            // btnKeyMngmntExport
            // 
            this.btnKeyMngmntExport.Enabled = false;
            this.btnKeyMngmntExport.Location = new System.Drawing.Point(682, 116);
            this.btnKeyMngmntExport.Name = "btnKeyMngmntExport";
            this.btnKeyMngmntExport.Size = new System.Drawing.Size(75, 23);
            this.btnKeyMngmntExport.TabIndex = 13;
            this.btnKeyMngmntExport.Text = "Export";
            this.toolTip.SetToolTip(this.btnKeyMngmntExport, "Export the currently selected key/nonce entry\nas a preprocessor macro in a C head" +
        "er file.");
            this.btnKeyMngmntExport.UseVisualStyleBackColor = true;
            this.btnKeyMngmntExport.Click += new System.EventHandler(this.btnKeyMngmntExport_Click);
            // 
            // tbKeyMngmntAdd
            // 
            this.tbKeyMngmntAdd.Enabled = false;
            this.tbKeyMngmntAdd.Location = new System.Drawing.Point(680, 66);
            this.tbKeyMngmntAdd.Name = "tbKeyMngmntAdd";
            this.tbKeyMngmntAdd.Size = new System.Drawing.Size(155, 20);
            this.tbKeyMngmntAdd.TabIndex = 17;
            this.toolTip.SetToolTip(this.tbKeyMngmntAdd, "Enter a name for the new key/nonce entry.");
            this.tbKeyMngmntAdd.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbKeyMngmntAdd_KeyUp);
            // 
            // cbKeyMngmntAutosafe
            // 
            this.cbKeyMngmntAutosafe.AutoSize = true;
            this.cbKeyMngmntAutosafe.Checked = true;
            this.cbKeyMngmntAutosafe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKeyMngmntAutosafe.Location = new System.Drawing.Point(9, 93);
            this.cbKeyMngmntAutosafe.Name = "cbKeyMngmntAutosafe";
            this.cbKeyMngmntAutosafe.Size = new System.Drawing.Size(103, 17);
            this.cbKeyMngmntAutosafe.TabIndex = 14;
            this.cbKeyMngmntAutosafe.Text = "Enable autosafe";
            this.toolTip.SetToolTip(this.cbKeyMngmntAutosafe, "If enabled, the keys config file will automatically be safed\nwhen enties are added" +
        " or removed. Otherwise the file must\nbe manually saved before the application" +
        " is closed.");
            this.cbKeyMngmntAutosafe.UseVisualStyleBackColor = true;
            // 
            // tbKeyMngmntNonce
            // 
            this.tbKeyMngmntNonce.BackColor = System.Drawing.SystemColors.Window;
            this.tbKeyMngmntNonce.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbKeyMngmntNonce.Location = new System.Drawing.Point(311, 87);
            this.tbKeyMngmntNonce.Name = "tbKeyMngmntNonce";
            this.tbKeyMngmntNonce.ReadOnly = true;
            this.tbKeyMngmntNonce.Size = new System.Drawing.Size(354, 20);
            this.tbKeyMngmntNonce.TabIndex = 14;
            // 
            // btnKeyMngmntRemove
            // 
            this.btnKeyMngmntRemove.Enabled = false;
            this.btnKeyMngmntRemove.Location = new System.Drawing.Point(761, 22);
            this.btnKeyMngmntRemove.Name = "btnKeyMngmntRemove";
            this.btnKeyMngmntRemove.Size = new System.Drawing.Size(75, 23);
            this.btnKeyMngmntRemove.TabIndex = 11;
            this.btnKeyMngmntRemove.Text = "Remove";
            this.toolTip.SetToolTip(this.btnKeyMngmntRemove, "Remove the currently selected key/nonce entry.");
            this.btnKeyMngmntRemove.UseVisualStyleBackColor = true;
            this.btnKeyMngmntRemove.Click += new System.EventHandler(this.btnKeyMngmntRemove_Click);
            // 
            // btnKeyMngmngSave
            // 
            this.btnKeyMngmngSave.Enabled = false;
            this.btnKeyMngmngSave.Location = new System.Drawing.Point(90, 19);
            this.btnKeyMngmngSave.Name = "btnKeyMngmngSave";
            this.btnKeyMngmngSave.Size = new System.Drawing.Size(75, 23);
            this.btnKeyMngmngSave.TabIndex = 10;
            this.btnKeyMngmngSave.Text = "Save";
            this.toolTip.SetToolTip(this.btnKeyMngmngSave, "Save all key/nonce entries to the\ncurrently loaded key config file.");
            this.btnKeyMngmngSave.UseVisualStyleBackColor = true;
            this.btnKeyMngmngSave.Click += new System.EventHandler(this.btnKeyMngmngSave_Click);
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(6, 47);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(102, 13);
            this.label29.TabIndex = 8;
            this.label29.Text = "Key config file name";
            // 
            // tbKeyMngmnt
            // 
            this.tbKeyMngmnt.BackColor = System.Drawing.SystemColors.Window;
            this.tbKeyMngmnt.Location = new System.Drawing.Point(9, 63);
            this.tbKeyMngmnt.Name = "tbKeyMngmnt";
            this.tbKeyMngmnt.ReadOnly = true;
            this.tbKeyMngmnt.Size = new System.Drawing.Size(185, 20);
            this.tbKeyMngmnt.TabIndex = 9;
            this.tbKeyMngmnt.TabStop = false;
            // 
            // tbKeyMngmntKey
            // 
            this.tbKeyMngmntKey.BackColor = System.Drawing.SystemColors.Window;
            this.tbKeyMngmntKey.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbKeyMngmntKey.Location = new System.Drawing.Point(311, 63);
            this.tbKeyMngmntKey.Name = "tbKeyMngmntKey";
            this.tbKeyMngmntKey.ReadOnly = true;
            this.tbKeyMngmntKey.Size = new System.Drawing.Size(354, 20);
            this.tbKeyMngmntKey.TabIndex = 12;
            // 
            // btnKeyMngmntLoad
            // 
            this.btnKeyMngmntLoad.Location = new System.Drawing.Point(9, 19);
            this.btnKeyMngmntLoad.Name = "btnKeyMngmntLoad";
            this.btnKeyMngmntLoad.Size = new System.Drawing.Size(75, 23);
            this.btnKeyMngmntLoad.TabIndex = 4;
            this.btnKeyMngmntLoad.Text = "Load";
            this.toolTip.SetToolTip(this.btnKeyMngmntLoad, "Load a key config file. A backup\n*.bak of the file will be created.");
            this.btnKeyMngmntLoad.UseVisualStyleBackColor = true;
            this.btnKeyMngmntLoad.Click += new System.EventHandler(this.btnKeyMngmntLoad_Click);
            // 
            // cbKeyMngmnt
            // 
            this.cbKeyMngmnt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKeyMngmnt.FormattingEnabled = true;
            this.cbKeyMngmnt.Location = new System.Drawing.Point(215, 21);
            this.cbKeyMngmnt.Name = "cbKeyMngmnt";
            this.cbKeyMngmnt.Size = new System.Drawing.Size(450, 21);
            this.cbKeyMngmnt.TabIndex = 3;
            this.cbKeyMngmnt.SelectedIndexChanged += new System.EventHandler(this.cbKeyMngmnt_SelectedIndexChanged);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(212, 47);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(90, 13);
            this.label25.TabIndex = 0;
            this.label25.Text = "Company / Name";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(212, 94);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(83, 13);
            this.label28.TabIndex = 2;
            this.label28.Text = "Nonce (12 byte)";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(212, 66);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(69, 13);
            this.label27.TabIndex = 1;
            this.label27.Text = "Key (16 byte)";
            // 
            // lbKeyMngmntName
            // 
            this.lbKeyMngmntName.AutoSize = true;
            this.lbKeyMngmntName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.lbKeyMngmntName.Location = new System.Drawing.Point(308, 47);
            this.lbKeyMngmntName.Name = "lbKeyMngmntName";
            this.lbKeyMngmntName.Size = new System.Drawing.Size(16, 13);
            this.lbKeyMngmntName.TabIndex = 5;
            this.lbKeyMngmntName.Text = "---";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 15000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.IsBalloon = true;
            this.toolTip.ReshowDelay = 100;
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(153, 20);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(41, 43);
            this.btnGo.TabIndex = 9;
            this.btnGo.Text = "Go";
            this.toolTip.SetToolTip(this.btnGo, "Send \"Go\" commando (0x21) to bootloader.\r\nWorks only if target device is in ST- o" +
        "r NORTADEX bootloader.");
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(9, 20);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(66, 44);
            this.button1.TabIndex = 0;
            this.button1.Text = "Read out unprotect";
            this.toolTip.SetToolTip(this.button1, "Send \"Read out unprotect\" commando (0x92) to bootloader.\r\nThis function only works" +
        " with the ST bootloader.\r\nAttention!\r\nThis deletes the complete Flash memory inc" +
        "l. NORTADEX bootloader!");
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnReadoutUnprotect_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(81, 22);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(66, 42);
            this.button5.TabIndex = 10;
            this.button5.Text = "Write unprotect";
            this.toolTip.SetToolTip(this.button5, "Send \"Read out unprotect\" commando (0x92) to bootloader.\r\nThis function only works" +
        " with the ST bootloader.\r\nAttention!\r\nThis deletes the complete Flash memory inc" +
        "l. NORTADEX bootloader!");
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbResult);
            this.groupBox2.Location = new System.Drawing.Point(462, 332);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 173);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Result log";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lb19200Mode);
            this.groupBox3.Controls.Add(this.button6);
            this.groupBox3.Controls.Add(this.btnSync);
            this.groupBox3.Controls.Add(this.cbSerialPorts);
            this.groupBox3.Location = new System.Drawing.Point(218, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(200, 73);
            this.groupBox3.TabIndex = 44;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "COM Port";
            // 
            // lb19200Mode
            // 
            this.lb19200Mode.AutoSize = true;
            this.lb19200Mode.Location = new System.Drawing.Point(52, 57);
            this.lb19200Mode.Name = "lb19200Mode";
            this.lb19200Mode.Size = new System.Drawing.Size(93, 13);
            this.lb19200Mode.TabIndex = 2;
            this.lb19200Mode.Text = "19200 baud mode";
            this.lb19200Mode.Visible = false;
            // 
            // button6
            // 
            this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
            this.button6.Location = new System.Drawing.Point(115, 25);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(30, 30);
            this.button6.TabIndex = 1;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // btnSync
            // 
            this.btnSync.Location = new System.Drawing.Point(153, 25);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(41, 30);
            this.btnSync.TabIndex = 0;
            this.btnSync.Text = "Sync";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2});
            this.statusStrip1.Location = new System.Drawing.Point(0, 698);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(894, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 45;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(798, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(81, 17);
            this.toolStripStatusLabel2.Text = "No file loaded";
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.button5);
            this.groupBox4.Controls.Add(this.btnGo);
            this.groupBox4.Controls.Add(this.button1);
            this.groupBox4.Location = new System.Drawing.Point(218, 424);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(200, 73);
            this.groupBox4.TabIndex = 46;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Commands for bootloader";
            // 
            // saveFileDialogBIN
            // 
            this.saveFileDialogBIN.DefaultExt = "bin";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.extrasToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(894, 24);
            this.menuStrip1.TabIndex = 47;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // extrasToolStripMenuItem
            // 
            this.extrasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setFlashMode0x5555ToolStripMenuItem,
            this.setFlashMode0xA5A5ToolStripMenuItem,
            this.set19200ModeToolStripMenuItem});
            this.extrasToolStripMenuItem.Name = "extrasToolStripMenuItem";
            this.extrasToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.extrasToolStripMenuItem.Text = "Extras";
            // 
            // setFlashMode0x5555ToolStripMenuItem
            // 
            this.setFlashMode0x5555ToolStripMenuItem.Name = "setFlashMode0x5555ToolStripMenuItem";
            this.setFlashMode0x5555ToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.setFlashMode0x5555ToolStripMenuItem.Text = "Set Flash Mode 0x5555";
            this.setFlashMode0x5555ToolStripMenuItem.Click += new System.EventHandler(this.setFlashMode0x5555ToolStripMenuItem_Click);
            // 
            // setFlashMode0xA5A5ToolStripMenuItem
            // 
            this.setFlashMode0xA5A5ToolStripMenuItem.Name = "setFlashMode0xA5A5ToolStripMenuItem";
            this.setFlashMode0xA5A5ToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.setFlashMode0xA5A5ToolStripMenuItem.Text = "Set Flash Mode 0xA5A5";
            this.setFlashMode0xA5A5ToolStripMenuItem.Click += new System.EventHandler(this.setFlashMode0xA5A5ToolStripMenuItem_Click);
            // 
            // set19200ModeToolStripMenuItem
            // 
            this.set19200ModeToolStripMenuItem.Name = "set19200ModeToolStripMenuItem";
            this.set19200ModeToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.set19200ModeToolStripMenuItem.Text = "19200 baud Mode";
            this.set19200ModeToolStripMenuItem.Click += new System.EventHandler(this.set19200ModeToolStripMenuItem_Click);
            // 
            // GroupboxFactory
            // 
            this.GroupboxFactory.Controls.Add(this.groupBox5);
            this.GroupboxFactory.Controls.Add(this.groupBoxFlashInfo);
            this.GroupboxFactory.Controls.Add(this.groupBoxProgram);
            this.GroupboxFactory.Controls.Add(this.groupBoxFlashData);
            this.GroupboxFactory.Controls.Add(this.groupBox2);
            this.GroupboxFactory.Controls.Add(this.groupBox1);
            this.GroupboxFactory.Controls.Add(this.groupBox3);
            this.GroupboxFactory.Controls.Add(this.groupBox4);
            this.GroupboxFactory.Location = new System.Drawing.Point(218, 38);
            this.GroupboxFactory.Name = "GroupboxFactory";
            this.GroupboxFactory.Size = new System.Drawing.Size(665, 505);
            this.GroupboxFactory.TabIndex = 48;
            this.GroupboxFactory.TabStop = false;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.lbDTRTTL);
            this.groupBox5.Controls.Add(this.cB_DTR);
            this.groupBox5.Controls.Add(this.lbDTRRS232);
            this.groupBox5.Controls.Add(this.cB_RTS);
            this.groupBox5.Controls.Add(this.lbRTSTTL);
            this.groupBox5.Controls.Add(this.lbRTS_RS232);
            this.groupBox5.Location = new System.Drawing.Point(462, 255);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(200, 71);
            this.groupBox5.TabIndex = 47;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Control Lines";
            // 
            // lbDTRTTL
            // 
            this.lbDTRTTL.AutoSize = true;
            this.lbDTRTTL.ForeColor = System.Drawing.Color.OrangeRed;
            this.lbDTRTTL.Location = new System.Drawing.Point(116, 52);
            this.lbDTRTTL.Name = "lbDTRTTL";
            this.lbDTRTTL.Size = new System.Drawing.Size(75, 13);
            this.lbDTRTTL.TabIndex = 18;
            this.lbDTRTTL.Text = "TTL +3.3/+5V";
            // 
            // cB_DTR
            // 
            this.cB_DTR.AutoSize = true;
            this.cB_DTR.Enabled = false;
            this.cB_DTR.Location = new System.Drawing.Point(99, 19);
            this.cB_DTR.Name = "cB_DTR";
            this.cB_DTR.Size = new System.Drawing.Size(89, 17);
            this.cB_DTR.TabIndex = 14;
            this.cB_DTR.Text = "DTR (!Boot0)";
            this.cB_DTR.UseVisualStyleBackColor = true;
            this.cB_DTR.CheckedChanged += new System.EventHandler(this.cB_DTR_CheckedChanged);
            // 
            // lbDTRRS232
            // 
            this.lbDTRRS232.AutoSize = true;
            this.lbDTRRS232.ForeColor = System.Drawing.Color.Blue;
            this.lbDTRRS232.Location = new System.Drawing.Point(116, 37);
            this.lbDTRRS232.Name = "lbDTRRS232";
            this.lbDTRRS232.Size = new System.Drawing.Size(65, 13);
            this.lbDTRRS232.TabIndex = 17;
            this.lbDTRRS232.Text = "RS232 -12V";
            // 
            // cB_RTS
            // 
            this.cB_RTS.AutoSize = true;
            this.cB_RTS.Enabled = false;
            this.cB_RTS.Location = new System.Drawing.Point(8, 19);
            this.cB_RTS.Name = "cB_RTS";
            this.cB_RTS.Size = new System.Drawing.Size(85, 17);
            this.cB_RTS.TabIndex = 13;
            this.cB_RTS.Text = "RTS (Reset)";
            this.cB_RTS.UseVisualStyleBackColor = true;
            this.cB_RTS.CheckedChanged += new System.EventHandler(this.cB_RTS_CheckedChanged);
            // 
            // lbRTSTTL
            // 
            this.lbRTSTTL.AutoSize = true;
            this.lbRTSTTL.ForeColor = System.Drawing.Color.OrangeRed;
            this.lbRTSTTL.Location = new System.Drawing.Point(5, 52);
            this.lbRTSTTL.Name = "lbRTSTTL";
            this.lbRTSTTL.Size = new System.Drawing.Size(78, 13);
            this.lbRTSTTL.TabIndex = 16;
            this.lbRTSTTL.Text = "TTL: +3.3/+5V";
            // 
            // lbRTS_RS232
            // 
            this.lbRTS_RS232.AutoSize = true;
            this.lbRTS_RS232.ForeColor = System.Drawing.Color.Blue;
            this.lbRTS_RS232.Location = new System.Drawing.Point(5, 37);
            this.lbRTS_RS232.Name = "lbRTS_RS232";
            this.lbRTS_RS232.Size = new System.Drawing.Size(68, 13);
            this.lbRTS_RS232.TabIndex = 15;
            this.lbRTS_RS232.Text = "RS232: -12V";
            // 
            // FlashUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 720);
            this.Controls.Add(this.GroupboxFactory);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.groupBoxKeyMngmnt);
            this.Controls.Add(this.groupBoxBinFile);
            this.Controls.Add(this.groupBoxS19);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FlashUpdate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FlashUpdate Cortex-M3/M4";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FlashUpdate_FormClosing);
            this.Load += new System.EventHandler(this.FlashUpdate_Load);
            this.groupBoxS19.ResumeLayout(false);
            this.groupBoxS19.PerformLayout();
            this.groupBoxBinFile.ResumeLayout(false);
            this.groupBoxBinFile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numVersionH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVersionU)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numVersionD)).EndInit();
            this.groupBoxFlashInfo.ResumeLayout(false);
            this.groupBoxFlashInfo.PerformLayout();
            this.groupBoxFlashData.ResumeLayout(false);
            this.groupBoxFlashData.PerformLayout();
            this.groupBoxProgram.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBoxKeyMngmnt.ResumeLayout(false);
            this.groupBoxKeyMngmnt.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.GroupboxFactory.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.IO.Ports.SerialPort serialPortWire;
        private System.Windows.Forms.ComboBox cbSerialPorts;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbChipId;
        private System.Windows.Forms.Label lbBootloaderVersion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbErase;
        private System.Windows.Forms.TextBox tbResult;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbFlashSize;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbOptionBytes;
        private System.Windows.Forms.TextBox tbUniqueID;
        private System.Windows.Forms.Button btnLoadS19;
        private System.Windows.Forms.GroupBox groupBoxS19;
        private System.Windows.Forms.Button btnSaveS19;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lbError;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox tbBlockHeader;
        private System.Windows.Forms.Label lbLines;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbAddressStart;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lbAddressMax;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.GroupBox groupBoxBinFile;
        private System.Windows.Forms.Label lbDeviceID;
        private System.Windows.Forms.Label lbManufID;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbDeviceName;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lbManufName;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox cbSaveBin;
        private System.Windows.Forms.Button btnSaveBin;
        private System.Windows.Forms.Button btnLoadBin;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.NumericUpDown numVersionH;
        private System.Windows.Forms.NumericUpDown numVersionU;
        private System.Windows.Forms.NumericUpDown numVersionD;
        private System.Windows.Forms.GroupBox groupBoxFlashInfo;
        private System.Windows.Forms.Label lbNortadexBootloaderVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnProgram;
        private System.Windows.Forms.ProgressBar progressBarFlash;
        private System.Windows.Forms.GroupBox groupBoxFlashData;
        private System.Windows.Forms.RichTextBox textBox1;
        private System.Windows.Forms.Label lbPageEnd;
        private System.Windows.Forms.Label lbPageEndText;
        private System.Windows.Forms.Label lbPageStart;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnKeyMngmntEncrypt;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox groupBoxProgram;
        private System.Windows.Forms.Label lbFlashAction;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnStartFlash;
        private System.Windows.Forms.GroupBox groupBoxKeyMngmnt;
        private System.Windows.Forms.CheckBox cbKeyMngmntExport;
        private System.Windows.Forms.CheckBox cbKeyMngmntShow32Rep;
        private System.Windows.Forms.Button btnKeyMngmntExportAll;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button btnKeyMngmntAdd;
        private System.Windows.Forms.Button btnKeyMngmntExport;
        private System.Windows.Forms.TextBox tbKeyMngmntAdd;
        private System.Windows.Forms.CheckBox cbKeyMngmntAutosafe;
        private System.Windows.Forms.TextBox tbKeyMngmntNonce;
        private System.Windows.Forms.Button btnKeyMngmntRemove;
        private System.Windows.Forms.Button btnKeyMngmngSave;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.TextBox tbKeyMngmnt;
        private System.Windows.Forms.TextBox tbKeyMngmntKey;
        private System.Windows.Forms.Button btnKeyMngmntLoad;
        private System.Windows.Forms.ComboBox cbKeyMngmnt;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label lbKeyMngmntName;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnGo;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lb19200Mode;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.SaveFileDialog saveFileDialogBIN;
        private System.Windows.Forms.OpenFileDialog openFileDialogS19;
        private System.Windows.Forms.OpenFileDialog openFileDialogBIN;
        private System.Windows.Forms.OpenFileDialog openFileDialogKM;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem extrasToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setFlashMode0x5555ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setFlashMode0xA5A5ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem set19200ModeToolStripMenuItem;
        private System.Windows.Forms.GroupBox GroupboxFactory;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Label lbDTRTTL;
        private System.Windows.Forms.CheckBox cB_DTR;
        private System.Windows.Forms.Label lbDTRRS232;
        private System.Windows.Forms.CheckBox cB_RTS;
        private System.Windows.Forms.Label lbRTSTTL;
        private System.Windows.Forms.Label lbRTS_RS232;
    }
}
