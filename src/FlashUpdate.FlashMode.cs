/*
 * Switches a connected device into a bootloader over the serial port, loads the manufacturer and
 * device lists from an XML file, and handles several form controls and the form's shutdown. Each
 * flash-mode handler follows the same order. It first sends an ASCII identity query at 19.2k, then
 * tries LD_Detection at 19.2k and again at 115k. On a match it sends a start command and finally
 * calls SetPortForBootloader(-1). All handlers share serialPortWire and write their progress to
 * tbResult. The XML loader fills the static ManufacturerList before DeviceList, because each
 * device resolves its manufacturer ID from entries already loaded.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.IO;
using System.Configuration;
using System.Xml;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;


namespace FlashUpdateCortex
{
    public partial class FlashUpdate : Form
    {
        /// <summary>
        /// Writes an 8-byte start command into the first 8 bytes of the caller's buffer, sends it
        /// and logs whatever comes back. The reply can be up to 20 bytes long and overwrites the
        /// buffer, so the caller must pass at least 20 bytes; every caller passes a 20-byte array.
        /// If the read throws, for example on a timeout, the exception is ignored and the caller
        /// continues whether or not the device answered.
        /// </summary>
        private void StartNortadexBootloader(byte[] buffer)
        {
            // Boot loader start command
            buffer[0] = 0x05;
            buffer[1] = 0x06;
            buffer[2] = 0x01;
            buffer[3] = 0x2A;
            buffer[4] = 0x3B;
            buffer[5] = 0x55;
            buffer[6] = 0x55;
            buffer[7] = 0xAE;
            // Stale bytes left over from protocol detection are dropped, so the read below sees
            // only the reply to this command.
            serialPortWire.DiscardInBuffer();
            serialPortWire.Write(buffer, 0, 8);
            LogSerialWrite(buffer, 0, 8);
            try
            {
                // Read returns as soon as some bytes arrive, anywhere from 1 to 20, so only nRead
                // bytes are logged rather than the whole buffer.
                int nRead = serialPortWire.Read(buffer, 0, 20);
                LogSerialRead(buffer, 0, nRead);
            }
            catch { }
        }

        /// <summary>
        /// Sends the 8-byte start command for the ST bootloader variant. It uses the same framing
        /// as StartNortadexBootloader, but bytes 5 to 7 differ. The reply is only logged.
        /// </summary>
        private void StartSTBootloader(byte[] buffer)
        {
            // Boot loader start command
            buffer[0] = 0x05;
            buffer[1] = 0x06;
            buffer[2] = 0x01;
            buffer[3] = 0x2A;
            buffer[4] = 0x3B;
            buffer[5] = 0xA5;
            buffer[6] = 0xA5;
            buffer[7] = 0x43;
            // Like the other start command, leftover input is cleared first so the logged reply
            // belongs to this command.
            serialPortWire.DiscardInBuffer();
            serialPortWire.Write(buffer, 0, 8);
            LogSerialWrite(buffer, 0, 8);
            try
            {
                // Up to 20 reply bytes overwrite the command in the buffer, so the command bytes
                // cannot be reused after this call.
                int nRead = serialPortWire.Read(buffer, 0, 20);
                LogSerialRead(buffer, 0, nRead);
            }
            catch { }
        }

        /// <summary>
        /// Shows the SwitchOffOn window and then keeps sending single INIT bytes until the shared
        /// flag leaves its waiting value, after which it reports NACK or ACK.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            byte[] byte_array = new byte[20];
            SwitchOffOn SwitchOffOn = new SwitchOffOn();

            Log("btl_Click: " + button2.Text);
            SwitchOffOn.Show();
            // The value 2 means "still waiting". The loop only ends when something outside this
            // method changes Program.LeakDetectorBlinksGreen. A result of 0 is treated as failure,
            // and any other value as success.
            Program.LeakDetectorBlinksGreen = 2;
            while (Program.LeakDetectorBlinksGreen == 2)
            {
                // Only the first byte of the 20-byte array is ever used here; it is rewritten on
                // each pass and sent alone.
                byte_array[0] = (byte)FlashCmdNos.INIT;
                serialPortWire.Write(byte_array, 0, 1);
                // Pumping the message loop keeps the shown window and the rest of the UI
                // responsive; without it, no UI event handler could run to change the flag that
                // ends this loop.
                Application.DoEvents();
            }
            if (Program.LeakDetectorBlinksGreen == 0)
            {
                Set_tbResult("Start flash mode", NACK);
                MessageBox.Show("Switch to boot loader not successful!\nPlease check your cable connection and your COM port selection and retry", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                Set_tbResult("Start flash mode", ACK);
            }
        }

        //************************************************************************************************
        // Load Configuration from XML file
        //************************************************************************************************
        private static void LoadConfigFromXml()
        {
            // Reads Configuration.xml as a stream of nodes and uses small state machines to build
            // the lists. A list is replaced only once its first valid entry is seen, and rcs
            // becomes OK only when a closing DeviceList tag is reached with at least one device
            // added. Every other outcome, including a missing file, falls back to the built-in
            // device list below.
            string strID = "";
            string Id = "";
            string manName = "";
            string devID = "";
            string devName = "";
            string devManName = "";
            StreamReader sr = null;
            XmlReader xmlReader = null;

            XmlReaderSettings settings = new XmlReaderSettings();

            ReadConfigStates rcs = ReadConfigStates.UNKNOWN;
            ListInitSteps manList = ListInitSteps.NO_LIST;
            ListInitSteps devList = ListInitSteps.NO_LIST;

            ManufacturerEntry a_man = null;
            DeviceEntry a_dev = null;

            // The file is looked up next to the executing assembly, not in the current working
            // directory.
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string confPath = exePath + "\\Configuration.xml";

            // If the file is missing, rcs stays UNKNOWN and the default device list is loaded
            // below.
            if (File.Exists(confPath))
            {
                try
                {
                    // XML reader mit sr erstellen
                    sr = new StreamReader(confPath);
                    // With comments and whitespace skipped, Read only returns element and text
                    // nodes, so the switch below handles only what matters.
                    settings.IgnoreComments = true;
                    settings.IgnoreWhitespace = true;
                    settings.ConformanceLevel = ConformanceLevel.Document;

                    xmlReader = XmlReader.Create(sr, settings);
                    // When an error case closes the reader, the next Read returns false and the
                    // loop ends; rcs keeps the error state that was set just before.
                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (xmlReader.Name)
                                {
                                    // A configuration element with no attributes is accepted
                                    // without any check; only an ID that is present and different
                                    // marks the file as wrong.
                                    case "configuration":
                                        if (xmlReader.HasAttributes)
                                        {
                                            strID = xmlReader.GetAttribute("ID");
                                            // Example: ID="Other" sets WRONG_CONFIG_FILE and stops
                                            // reading, so rcs never reaches OK and the defaults
                                            // are loaded.
                                            if (strID != "FlashUpdateCortex")
                                            {
                                                rcs = ReadConfigStates.WRONG_CONFIG_FILE;
                                                xmlReader.Close();
                                            }
                                        }
                                        break;

                                    case "ManufacturerList":
                                        manList = ListInitSteps.FOUND_LIST;
                                        break;

                                    // An entry is built only when it has more than one attribute;
                                    // a Manufacturer with just an ID is skipped.
                                    case "Manufacturer":
                                        a_man = null;
                                        if ((xmlReader.HasAttributes) && ((xmlReader.AttributeCount > 1)))
                                        {
                                            Id = xmlReader.GetAttribute("ID");
                                            manName = xmlReader.GetAttribute("Name");
                                            a_man = new ManufacturerEntry(Id, manName);
                                        }
                                        // In the FOUND_LIST state the first valid entry clears the
                                        // old contents and moves to ADDED_FIRST_ENTRY, and later
                                        // entries are appended. Entries outside a
                                        // ManufacturerList, or after its end tag (LIST_OK), match
                                        // neither branch and are ignored.
                                        if ((manList == ListInitSteps.FOUND_LIST) && (a_man != null))
                                        {
                                            ManufacturerList.Clear();
                                            ManufacturerList.Add(a_man);
                                            manList = ListInitSteps.ADDED_FIRST_ENTRY;
                                        }
                                        else if ((manList == ListInitSteps.ADDED_FIRST_ENTRY) && (a_man != null))
                                        {
                                            ManufacturerList.Add(a_man);
                                        }
                                        else
                                        {
                                            ; // nothing to do
                                        }
                                        break;

                                    case "DeviceList":
                                        devList = ListInitSteps.FOUND_LIST;
                                        break;

                                    case "Device":
                                        a_dev = null;
                                        if ((xmlReader.HasAttributes) && ((xmlReader.AttributeCount > 1)))
                                        {
                                            devID = xmlReader.GetAttribute("ID");
                                            devName = xmlReader.GetAttribute("Name");
                                            manName = xmlReader.GetAttribute("Manufacturer");
                                            devManName = xmlReader.GetAttribute("HeaderName");
                                            List<string> pn = new List<string>();

                                            // ReadSubtree limits the search to this Device
                                            // element, so ReadToFollowing only collects
                                            // ProjectName children of this device and not those of
                                            // later devices.
                                            XmlReader subtree = xmlReader.ReadSubtree();
                                            while (subtree.ReadToFollowing("ProjectName"))
                                            {
                                                // A ProjectName element without attributes adds
                                                // nothing to the name array.
                                                if (subtree.HasAttributes)
                                                {
                                                    string a_pn = subtree.GetAttribute("Name");
                                                    pn.Add(a_pn);
                                                }
                                            }


                                            // find Mnaufacturer ID
                                            strID = "";
                                            // This is a linear match on the manufacturer name; if
                                            // two manufacturers share a name, the ID of the last
                                            // one wins.
                                            foreach (ManufacturerEntry me in ManufacturerList)
                                            {
                                                if (manName == me.Name)
                                                {
                                                    strID = me.ID;
                                                }
                                            }
                                            // A device whose Manufacturer attribute matches no
                                            // loaded name is dropped. Example: Manufacturer="X"
                                            // with only "Y" loaded leaves strID empty and a_dev
                                            // null. The same happens if the devices come before
                                            // the ManufacturerList.
                                            if (!string.IsNullOrEmpty(strID))
                                            {
                                                a_dev = new DeviceEntry(devID, devName, devManName, strID, manName, pn.ToArray());
                                            }
                                        }
                                        // This follows the same first-entry-clears,
                                        // later-entries-append rule as the manufacturer list
                                        // above.
                                        if ((devList == ListInitSteps.FOUND_LIST) && (a_dev != null))
                                        {
                                            DeviceList.Clear();
                                            DeviceList.Add(a_dev);
                                            devList = ListInitSteps.ADDED_FIRST_ENTRY;
                                        }
                                        else if ((devList == ListInitSteps.ADDED_FIRST_ENTRY) && (a_dev != null))
                                        {
                                            DeviceList.Add(a_dev);
                                        }
                                        else
                                        {
                                            ; // nothing to do
                                        }
                                        break;

                                    default:
                                        break;
                                }
                                break;

                            case XmlNodeType.EndElement:
                                switch (xmlReader.Name)
                                {
                                    // A ManufacturerList that closes without any valid entry stops
                                    // parsing with ERR_MANUFACTURER_LIST.
                                    case "ManufacturerList":
                                        if (manList == ListInitSteps.ADDED_FIRST_ENTRY)
                                        {
                                            manList = ListInitSteps.LIST_OK;
                                        }
                                        else
                                        {
                                            rcs = ReadConfigStates.ERR_MANUFACTURER_LIST;
                                            xmlReader.Close();
                                        }
                                        break;

                                    // This is the only place that sets rcs to OK, so the file must
                                    // contain a closed DeviceList holding at least one resolved
                                    // device.
                                    case "DeviceList":
                                        if (devList == ListInitSteps.ADDED_FIRST_ENTRY)
                                        {
                                            devList = ListInitSteps.LIST_OK;
                                            rcs = ReadConfigStates.OK;
                                        }
                                        else
                                        {
                                            rcs = ReadConfigStates.ERR_DEVICE_LIST;
                                            xmlReader.Close();
                                        }
                                        break;

                                    default:
                                        break;
                                }
                                break;
                        }
                    }
                    xmlReader.Close();
                    sr.Close();
                }

                catch
                {
                    // An exception such as malformed XML or an I/O error closes whatever is open
                    // and resets rcs. Any partly replaced ManufacturerList keeps what was read so
                    // far, while DeviceList is rebuilt below.
                    if (xmlReader != null)
                    {
                        xmlReader.Close();
                    }
                    if (sr != null)
                    {
                        sr.Close();
                    }
                    rcs = ReadConfigStates.UNKNOWN;
                }
            }

            // On any non-OK state the user is warned and DeviceList is replaced with seven
            // hard-coded entries; ManufacturerList is not touched here.
            if (rcs != ReadConfigStates.OK)
            {
                string msg = string.Format("\nError code: {0:s}", rcs.ToString());
                MessageBox.Show("Could not read the configuration file!\nThe program runs with a default configuration." + msg, "Configuration Read Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DeviceList.Clear();
                DeviceList.Add(new DeviceEntry("45", "MSB", "MSB", "1", "NORTADEX", new string[] { "LDS3000_MSB" }));
                DeviceList.Add(new DeviceEntry("46", "IO1000", "IO1000", "1", "NORTADEX", new string[] { "LDS3000IO", "IO1000" }));
                DeviceList.Add(new DeviceEntry("20", "MiniTest_IF", "MiniTest_IF", "3", "Telvibex Vacuum", new string[] { "MiniTest_IF", "MiniTest_S_Karte" }));
                DeviceList.Add(new DeviceEntry("50", "HLD6000_Main", "HLD6000_Main", "1", "NORTADEX", new string[] { "HLD6000_Main" }));
                DeviceList.Add(new DeviceEntry("51", "HLD6000_Probe", "HLD6000_Probe", "1", "NORTADEX", new string[] { "HLD6000_Probe" }));
                DeviceList.Add(new DeviceEntry("60", "CHRISTO", "CHRISTO", "1", "NORTADEX", new string[] { "CHRISTO" }));
                DeviceList.Add(new DeviceEntry("6", "HELIOS_MSB", "HELIOS_MSB", "1", "NORTADEX", new string[] { "HELIOS_MSB" }));
            }
        }

        /// <summary>
        /// Puts the port into the bootloader settings first, because FlashSyncCom talks to the
        /// bootloader, and then shows its result.
        /// </summary>
        private void btnSync_Click(object sender, EventArgs e)
        {
            Log("btn_Click: " + btnSync.Text);
            SetPortForBootloader(-1);
            Set_tbResult("Sync. com.", FlashSyncCom());

        }

        /// <summary>
        /// Probes the device in three steps, each only if the one before fails. First an ASCII
        /// identity reply at 19.2k (res=1), then LD_Detection at 19.2k, then LD_Detection at 115k;
        /// a return of 2 counts as detected. Each success path sends its start command and then
        /// switches the port to bootloader settings before the message.
        /// </summary>
        private void setFlashMode0x5555ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte res = 0;
            string appIDName = "";
            byte[] byte_array = new byte[20];

            SetPortTo19200(500);
            // The query starts with an escape character and ends with a carriage return, which the
            // ReadLine below uses as its terminator.
            serialPortWire.Write("\x1b*IDN:DEV?\r");
            try
            {
                // NewLine is set to "\r" so ReadLine stops at the reply's carriage return; if
                // nothing arrives and ReadLine throws, res is set to 0.
                serialPortWire.NewLine = "\r";
                appIDName = serialPortWire.ReadLine();
                res = 1;
            }
            catch
            {
                res = 0;
            }

            if (res == 1)
            {
                Set_tbResult("ASCII protocol detection (19.2k)", ACK);
                tbResult.Text += "Name: " + appIDName + "\r\n";
                tbResult.SelectionStart = tbResult.Text.Length;
                tbResult.ScrollToCaret();
                Log("Result: Name: " + appIDName);

                // The reply to the start request is read only to empty the input; its content is
                // not checked and ACK is reported in any case.
                serialPortWire.Write("*STARTFLASH\r");
                try
                {
                    serialPortWire.Read(byte_array, 0, 20);
                }
                catch { }
                Set_tbResult("Start flash mode", ACK);
                SetPortForBootloader(-1);
                MessageBox.Show("LED at leak detector should blink green now.", "Set flash mode");
            }
            else
            {
                Set_tbResult("ASCII protocol detection (19.2k)", NACK);
                // LD_Detection gets the current res (0 here) and the shared buffer; only a return
                // of 2 is treated as success.
                res = LD_Detection(res, byte_array);
                if (res == 2)
                {
                    Set_tbResult("LD protocol detection (19.2k)", ACK);
                    StartNortadexBootloader(byte_array);
                    Set_tbResult("Start flash mode", ACK);
                    SetPortForBootloader(-1);
                    MessageBox.Show("LED at leak detector should blink green now.", "Set flash mode");
                }
                else
                {
                    Set_tbResult("LD protocol detection  (19.2k)", NACK);
                    // The second LD attempt runs at 115k with the same buffer, and res is
                    // overwritten by the new result.
                    SetPortTo115kForLDProtocol(500);
                    res = LD_Detection(res, byte_array);
                    if (res == 2)
                    {
                        Set_tbResult("LD protocol detection (115k)", ACK);
                        StartNortadexBootloader(byte_array);
                        Set_tbResult("Start flash mode", ACK);
                        SetPortForBootloader(-1);
                        // Only this 115k success path checks AutoMode before showing its dialog.
                        if (!this.AutoMode)
                            MessageBox.Show("Leak detector should be in flash mode now.", "Set flash mode");
                    }
                    else
                    {
                        Set_tbResult("LD protocol detection  (115k)", NACK);
                        tbResult.Text += "Error: Could not start flash mode!\r\n";
                        tbResult.SelectionStart = tbResult.Text.Length;
                        tbResult.ScrollToCaret();
                        Log("Result: Error: Could not start flash mode!");
                        SetPortForBootloader(-1);
                        MessageBox.Show("Error: Could not start flash mode.\nPlease check your cable connection and your COM port selection and retry.", "Set flash mode");
                    }
                }
            }

        }

        /// <summary>
        /// Same detection sequence as the 0x5555 variant, but both protocols get the ST
        /// bootloader start command.
        /// </summary>
        private void setFlashMode0xA5A5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            byte res = 0;
            string appIDName = "";
            byte[] byte_array = new byte[20];

            SetPortTo19200(500);
            serialPortWire.Write("\x1b*IDN:DEV?\r");
            try
            {
                serialPortWire.NewLine = "\r";
                appIDName = serialPortWire.ReadLine();
                res = 1;
            }
            catch
            {
                res = 0;
            }

            if (res == 1)
            {
                Set_tbResult("ASCII protocol detection (19.2k)", ACK);
                tbResult.Text += "Name: " + appIDName + "\r\n";
                tbResult.SelectionStart = tbResult.Text.Length;
                tbResult.ScrollToCaret();
                Log("Result: Name: " + appIDName);

                // The ASCII path sends the ST-suffixed start request here, and the messages expect
                // the LED to be off rather than blinking.
                serialPortWire.Write("*STARTFLASH:ST\r");
                try
                {
                    serialPortWire.Read(byte_array, 0, 20);
                }
                catch { }
                Set_tbResult("Start flash mode", ACK);
                SetPortForBootloader(-1);
                MessageBox.Show("LED at leak detector should be off now.", "Set flash mode");
            }
            else
            {
                Set_tbResult("ASCII protocol detection (19.2k)", NACK);
                res = LD_Detection(res, byte_array);
                if (res == 2)
                {
                    Set_tbResult("LD protocol detection (19.2k)", ACK);
                    StartSTBootloader(byte_array);
                    Set_tbResult("Start flash mode", ACK);
                    SetPortForBootloader(-1);
                    MessageBox.Show("LED at leak detector should be off now.", "Set flash mode");
                }
                else
                {
                    Set_tbResult("LD protocol detection  (19.2k)", NACK);
                    SetPortTo115kForLDProtocol(500);
                    res = LD_Detection(res, byte_array);
                    if (res == 2)
                    {
                        Set_tbResult("LD protocol detection (115k)", ACK);
                        StartSTBootloader(byte_array);
                        Set_tbResult("Start flash mode", ACK);
                        SetPortForBootloader(-1);
                        if (!this.AutoMode)
                            MessageBox.Show("Leak detector should be in ST bootloader (no blinking LEDs)", "Set flash mode");
                    }
                    else
                    {
                        Set_tbResult("LD protocol detection  (115k)", NACK);
                        tbResult.Text += "Error: Could not start flash mode!\r\n";
                        tbResult.SelectionStart = tbResult.Text.Length;
                        tbResult.ScrollToCaret();
                        Log("Result: Error: Could not start flash mode!");
                        SetPortForBootloader(-1);
                        MessageBox.Show("Error: Could not start flash mode.\nPlease check your cable connection and your COM port selection and retry.", "Set flash mode");
                    }
                }
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            byte res = 0;
            string appIDName = "";
            byte[] byte_array = new byte[20];
            // When Identification equals 0x419 the handler sends only the START_ST_BOOT flash
            // command, with no probing, no log line and no result text from here. Any other value
            // runs the same three-step detection as the 0xA5A5 handler.
            if (Identification == 0x419)
            {
                this.FlashCommand(FlashCmdNos.START_ST_BOOT);
            }
            else
            {
                Log("btl_Click: " + button3.Text);

                SetPortTo19200(500);
                serialPortWire.Write("\x1b*IDN:DEV?\r");
                try
                {
                    serialPortWire.NewLine = "\r";
                    appIDName = serialPortWire.ReadLine();
                    res = 1;
                }
                catch
                {
                    res = 0;
                }

                if (res == 1)
                {
                    Set_tbResult("ASCII protocol detection (19.2k)", ACK);
                    tbResult.Text += "Name: " + appIDName + "\r\n";
                    tbResult.SelectionStart = tbResult.Text.Length;
                    tbResult.ScrollToCaret();
                    Log("Result: Name: " + appIDName);

                    // The reply is read only to empty the input; ACK is reported whatever it
                    // contains.
                    serialPortWire.Write("*STARTFLASH:ST\r");
                    try
                    {
                        serialPortWire.Read(byte_array, 0, 20);
                    }
                    catch { }
                    Set_tbResult("Start ST bootloader", ACK);
                    SetPortForBootloader(-1);
                    MessageBox.Show("Target device should be in ST bootloader now.", "Set flash mode");
                }
                else
                {
                    Set_tbResult("ASCII protocol detection (19.2k)", NACK);
                    res = LD_Detection(res, byte_array);
                    if (res == 2)
                    {
                        Set_tbResult("LD protocol detection (19.2k)", ACK);
                        StartSTBootloader(byte_array);
                        Set_tbResult("Start ST bootloader", ACK);
                        SetPortForBootloader(-1);
                        MessageBox.Show("Target device should be in ST bootloader now (no LEDs blinking).", "Set flash mode");
                    }
                    else
                    {
                        Set_tbResult("LD protocol detection  (19.2k)", NACK);
                        // This is the fallback at 115k, tried only after both 19.2k probes have
                        // failed.
                        SetPortTo115kForLDProtocol(500);
                        res = LD_Detection(res, byte_array);
                        if (res == 2)
                        {
                            Set_tbResult("LD protocol detection (115k)", ACK);
                            StartSTBootloader(byte_array);
                            Set_tbResult("Start ST bootloader", ACK);
                            SetPortForBootloader(-1);
                            MessageBox.Show("Target device should be in ST bootloader now.", "Set flash mode");
                        }
                        else
                        {
                            Set_tbResult("LD protocol detection  (115k)", NACK);
                            tbResult.Text += "Error: Could not start flash mode!\r\n";
                            tbResult.SelectionStart = tbResult.Text.Length;
                            tbResult.ScrollToCaret();
                            Log("Result: Error: Could not start flash mode!");
                            SetPortForBootloader(-1);
                            MessageBox.Show("Error: Could not start ST bootloader.", "Set flash mode");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same three-step detection but sends no start command, so it only reports
        /// whether an application answers.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            byte res = 0;
            string appIDName = "";
            byte[] byte_array = new byte[20];

            Log("btl_Click: " + button4.Text);

            SetPortTo19200(500);
            serialPortWire.Write("\x1b*IDN:DEV?\r");
            try
            {
                serialPortWire.NewLine = "\r";
                appIDName = serialPortWire.ReadLine();
                res = 1;
            }
            catch
            {
                res = 0;
            }

            if (res == 1)
            {
                Set_tbResult("ASCII protocol detection (19.2k)", ACK);
                tbResult.Text += "Name: " + appIDName + "\r\n";
                tbResult.SelectionStart = tbResult.Text.Length;
                tbResult.ScrollToCaret();
                Log("Result: Name: " + appIDName);
                MessageBox.Show("Applikation is running (ASCII protocol with 19.2 kBaud)", "Does the application run?");
            }
            else
            {
                Set_tbResult("ASCII protocol detection (19.2k)", NACK);
                res = LD_Detection(res, byte_array);
                if (res == 2)
                {
                    Set_tbResult("LD protocol detection (19.2k)", ACK);
                    // After a 19.2k LD match the port is put back to bootloader settings before
                    // the message.
                    SetPortForBootloader(-1);
                    MessageBox.Show("Applikation is running (LD protocol with 19.2 kBaud)", "Does the application run?");
                }
                else
                {
                    Set_tbResult("LD protocol detection  (19.2k)", NACK);
                    SetPortTo115kForLDProtocol(500);
                    res = LD_Detection(res, byte_array);
                    if (res == 2)
                    {
                        Set_tbResult("LD protocol detection (115k)", ACK);
                        // On this path SetPortForBootloader is not called, so the port keeps the
                        // settings made by SetPortTo115kForLDProtocol.
                        MessageBox.Show("Applikation is running (LD protocol with 115 kBaud)", "Does the application run?");
                    }
                    else
                    {
                        Set_tbResult("LD protocol detection  (115k)", NACK);
                        SetPortForBootloader(-1);
                        MessageBox.Show("Error: No answer from application.", "Does the application run?");
                    }
                }
            }
        }

        private void button5_Click(object sender, EventArgs e)
        {

            Log("btl_Click: " + button5.Text);
            // The outcome of the WRITE_UNPROTECT flash command is passed straight to the result
            // box.
            Set_tbResult("Write unprotect", FlashCommand(FlashCmdNos.WRITE_UNPROTECT));
        }

        private void ShowAutoClosingMessageBox(string text, string caption, int timeout)
        {
            // The timeout is in milliseconds, and integer division truncates it: 2500 shows "2 s"
            // and 999 shows "0 s".
            tbResult.Text += "Auto close in " + (timeout / 1000).ToString() + " s ...\r\n";
            tbResult.SelectionStart = tbResult.Text.Length;
            tbResult.ScrollToCaret();
            AutoClosingMessageBox.Show(text, caption, timeout);
        }

        /// <summary>
        /// Closes the current connection and rebuilds the port list, keeping only ports that can
        /// actually be opened. The action buttons are then disabled or enabled depending on whether
        /// any port was found.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            serialPortWire.Close();
            cbSerialPorts.Items.Clear();
            string[] SerialPorts = SerialPort.GetPortNames();
            foreach (string port in SerialPorts)
            {
                serialPortWire.PortName = port;
                // Open throws for a port that is busy or unavailable; it is closed again and,
                // since IsOpen is false, left out of the list.
                try { serialPortWire.Open(); }
                catch { serialPortWire.Close(); }
                if (serialPortWire.IsOpen)
                {
                    cbSerialPorts.Items.Add(port);
                    // Each probed port is closed straight away, so after the scan serialPortWire
                    // is left closed.
                    serialPortWire.Close();
                }
            }
            if (cbSerialPorts.Items.Count == 0)
            {
                if (!AutoMode)
                    MessageBox.Show("No serial port available!", "Check ports", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                btnInit.Enabled = false;
                button1.Enabled = false;
                btnProgram.Enabled = false;
                button2.Enabled = false;
                btnStartFlash.Enabled = false;
                btnGo.Enabled = false;
            }
            else
            {
                // The first working port is selected by default.
                cbSerialPorts.SelectedIndex = 0;
                btnInit.Enabled = true;
                button1.Enabled = true;
                button2.Enabled = true;
                btnStartFlash.Enabled = true;
                btnGo.Enabled = true;
            }
        }

        /// <summary>
        /// Toggles the check mark and the red 19200-mode label together, so the label is visible
        /// exactly when the item is checked.
        /// </summary>
        private void set19200ModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (set19200ModeToolStripMenuItem.Checked == false)
            {
                set19200ModeToolStripMenuItem.Checked = true;
                lb19200Mode.Visible = true;
                lb19200Mode.ForeColor = Color.Red;
            }
            else
            {
                set19200ModeToolStripMenuItem.Checked = false;
                lb19200Mode.Visible = false;
            }
        }

        /// <summary>
        /// Drives RTS from the checkbox; the labels show the resulting levels as their text gives
        /// them: asserted RTS reads 0 V on TTL and +12 V on RS232, and released RTS reads the
        /// reverse.
        /// </summary>
        private void cB_RTS_CheckedChanged(object sender, EventArgs e)
        {
            if (cB_RTS.Checked)
            {
                serialPortWire.RtsEnable = true;
                lbRTSTTL.Text = "TTL: 0V";
                lbRTSTTL.ForeColor = Color.Blue;
                lbRTS_RS232.Text = "RS232: +12V";
                lbRTS_RS232.ForeColor = Color.OrangeRed;
            }
            else
            {
                serialPortWire.RtsEnable = false;
                lbRTSTTL.Text = "TTL: +3.3 / +5V";
                lbRTSTTL.ForeColor = Color.OrangeRed;
                lbRTS_RS232.Text = "RS232: -12V";
                lbRTS_RS232.ForeColor = Color.Blue;
            }
        }

        /// <summary>
        /// Drives DTR the same way as RTS above, with matching label texts and colours.
        /// </summary>
        private void cB_DTR_CheckedChanged(object sender, EventArgs e)
        {
            if (cB_DTR.Checked)
            {
                serialPortWire.DtrEnable = true;
                lbDTRTTL.Text = "TTL: 0V";
                lbDTRTTL.ForeColor = Color.Blue;
                lbDTRRS232.Text = "RS232: +12V";
                lbDTRRS232.ForeColor = Color.OrangeRed;
            }
            else
            {
                serialPortWire.DtrEnable = false;
                lbDTRTTL.Text = "TTL: +3.3 / +5V";
                lbDTRTTL.ForeColor = Color.OrangeRed;
                lbDTRRS232.Text = "RS232: -12V";
                lbDTRRS232.ForeColor = Color.Blue;
            }
        }

        //*** interface to other processes starts here ***********************************

        // on closing of the application -> define and display exit code
        private void FlashUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Asks about saving only when a keys config file is loaded and not consistent with its
            // saved state. Cancel stops the close and returns early, so neither the exit code nor
            // the stop log is written. Yes saves and confirms only when saveKeysConfig returns 0,
            // and closing then continues; No lets the changes go.
            if ((!consistencyFileKM) && (!currentFileKM.Equals("")))
            {
                DialogResult cres = MessageBox.Show("There are unsafed changes to the keys config file.\n Do you want to safe it now? Otherwise, the changes will be lost.", "Keys config file", MessageBoxButtons.YesNoCancel);
                if (cres == DialogResult.Yes)
                {
                    if (saveKeysConfig() == 0)
                        MessageBox.Show("File saved successfully.", "Save keys config", MessageBoxButtons.OK);
                }
                else if (cres == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // The exit code is set before logging so the process reports AppExitCode; the switch
            // only turns known values into names for the log, and unknown values are logged as
            // bare numbers.
            System.Environment.ExitCode = AppExitCode;
            switch (AppExitCode)
            {
                case (int)ExitCode.NoError:
                    Log("Exit with ExitCode: NoError(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.NoComPortAvialable:
                    Log("Exit with ExitCode: NoComPortAvialable(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.InvalidComPort:
                    Log("Exit with ExitCode: InvalidComPort(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.ErrorOpenBinFile:
                    Log("Exit with ExitCode: ErrorOpenBinFile(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.InitFailed:
                    Log("Exit with ExitCode: InitFailed(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.InitFailedReadProtected:
                    Log("Exit with ExitCode: InitFailedReadProtected(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.InitFlashError:
                    Log("Exit with ExitCode: InitFlashError(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.ProgErrror:
                    Log("Exit with ExitCode: ProgErrror(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.CouldNotStartFlashMode:
                    Log("Exit with ExitCode: CouldNotStartFlashMode(" + AppExitCode + ")");
                    break;
                case (int)ExitCode.TooManyCommandLineArguments:
                    Log("Exit with ExitCode: TooManyCommandLineArguments(" + AppExitCode + ")");
                    break;
                default:
                    Log("Exit with ExitCode: " + AppExitCode);
                    break;
            }
            Log("---- Application Stop ---");
            // When w is set, it is flushed before Close, and any exception from Close is ignored
            // so the form still closes.
            if (FlashUpdate.w != null)
            {
                FlashUpdate.w.Flush();
                try { FlashUpdate.w.Close(); }
                catch { }
            }
        }

        //*** interface to other processes ends here *************************************

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on the managed path; base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
