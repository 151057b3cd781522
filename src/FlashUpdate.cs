/*
 * Drives a flashing tool's form: button handlers send bootloader commands through FlashCommand and
 * show the answer, and the Init handler fills the device-info controls from the Success_* flags
 * and values that the INIT command leaves in form fields. parseS19File loads an S-record file into
 * the 2 MiB FileBuffer, in which 0xFF counts as empty, and derives the start address, highest
 * address and page range from it. It then looks for a checksum placeholder at the end of the data
 * and can replace it with a computed checksum and hash, keeping patched copies of the record lines
 * that held the placeholders. btnSaveS19_Click writes those lines into a copy of the file.
 * ShowFlashOverview prints a page map of the buffer, and ShowFlashSizeInOverview colours that
 * printed map, so it has to run after it.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using PIC_FlashInterface;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Text;

namespace FlashUpdateCortex {
    public partial class FlashUpdate : Form {

        /// <summary>
        /// Runs INIT and reports ACK only when the GET, GET_VERSION and GET_ID queries all
        /// succeeded; otherwise State becomes Unknown and the labels stay at "??". Each display
        /// value is filled only when its own Success_* flag is set, so a query that failed keeps
        /// its placeholder.
        /// </summary>
        private void btnInit_Click(object sender, EventArgs e) {
            String Msg;

            Log("btl_Click: " + btnInit.Text);

            /* set depended controls to default state */
            lbBootloaderVersion.Invoke(new MethodInvoker(delegate {
                lbBootloaderVersion.Text = "??";
                lbErase.Text = "??";
                lbChipId.Text = "??";
                tbUniqueID.Text = "??";
                lbFlashSize.Text = "??";
                tbOptionBytes.Text = "??";
                lbNortadexBootloaderVersion.Text = "??";
            }));

            /* default values for BL-version */
            NortadexBootloaderVersion[0] = 0;
            NortadexBootloaderVersion[1] = 0;
            NortadexBootloaderVersion[2] = 0;

            FlashCommand(FlashCmdNos.INIT);
            if( Success_GET && Success_GET_VERSION && Success_GET_ID ) {
                Set_tbResult("Init", FlashCommandAnswer.ACK);
            }
            else {
                Set_tbResult("Init", FlashCommandAnswer.NACK);
                State = CurrentProgram.Unknown;
                return;
            }
            // Neither the unique ID nor the flash size was answered. The warning is shown only in
            // interactive use, that is, neither AutoMode nor factoryMode.
            if( !Success_UNIQUE_ID && !Success_FLASH_SIZE ) {//no NORTADEX-BL available, check RDP-status
                if( !AutoMode && !factoryMode ) {
                    MessageBox.Show("If you communicating with the ST bootloader, the read protection may be enabled!\nIf you want to write data, you maybe must perform a read out unprotection first!", "Protected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }


            /* write on control in gui-thread */
            lbBootloaderVersion.Invoke(new MethodInvoker(delegate {
                if( Success_GET || Success_GET_VERSION ) {
                    lbBootloaderVersion.Text = String.Format("0x{0:X2}", BootloaderVersion);
                }
                if( Success_GET ) {
                    lbErase.Text = String.Format("0x{0:X2}", EraseCommand);
                    // Only ERASE_MEMORY and EXT_ERASE_MEMORY are accepted here. Any other code
                    // gives a warning, but the init result already reported stays as it is.
                    if( EraseCommand != ERASE_MEMORY && EraseCommand != EXT_ERASE_MEMORY ) {
                        Msg = String.Format("Erase command 0x{0:X2} is not supported by this program!", EraseCommand);
                        MessageBox.Show(Msg, "Unsupported erase command", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                if( NortadexBootloaderVersion[0] == 0 && NortadexBootloaderVersion[1] == 0 && NortadexBootloaderVersion[2] == 0 ) {
                    lbNortadexBootloaderVersion.Text = "not avialable";
                }
                else {
                    lbNortadexBootloaderVersion.Text = string.Format("{0}.{1}.{2}", NortadexBootloaderVersion[0], NortadexBootloaderVersion[1], NortadexBootloaderVersion[2]);
                }

                if( Success_GET_ID ) {
                    lbChipId.Text = String.Format("0x{0:X4}", Identification);
                }
                if( Success_UNIQUE_ID ) {
                    tbUniqueID.Text = "0x";
                    // The 12 bytes become six dash-separated groups of two bytes each, e.g.
                    // 0x0102-0304-0506-0708-090A-0B0C.
                    for( int i = 0; i < 12; i++ ) {
                        tbUniqueID.Text += String.Format("{0:X2}", UniqueDeviceID[i]);
                        if( i == 1 || i == 3 || i == 5 || i == 7 || i == 9 )
                            tbUniqueID.Text += "-";
                    }
                }

                if( Success_FLASH_SIZE ) {
                    lbFlashSize.Text = FlashMemorySize.ToString() + " kByte";
                }
                if( Success_OPTIONBYTE ) {
                    tbOptionBytes.Text = "0x";
                    // The 16 option bytes become eight groups of two bytes each. " OK" is appended
                    // when bit 0 of the last byte is set.
                    for( int i = 0; i < 16; i++ ) {
                        tbOptionBytes.Text += String.Format("{0:X2}", OptionBytes[i]);
                        if( i == 1 || i == 3 || i == 5 || i == 7 || i == 9 || i == 11 || i == 13 )
                            tbOptionBytes.Text += "-";
                    }
                    if( ((OptionBytes[15] & 0x01) != 0) ) {
                        tbOptionBytes.Text += " OK";
                    }
                }
            }));
        }

        private void btnRead_Click(object sender, EventArgs e) {
        }

        private void btnErase_Click(object sender, EventArgs e) {
        }

        private void btnWrite_Click(object sender, EventArgs e) {
        }

        private void btnGo_Click(object sender, EventArgs e) {
            Log("btl_Click: " + btnGo.Text);

            Set_tbResult("Go", FlashCommand(FlashCmdNos.GO));
        }

        private void btnWriteProtect_Click(object sender, EventArgs e) {
        }

        private void btnWriteUnprotect_Click(object sender, EventArgs e) {
            Set_tbResult("Write unprotect", FlashCommand(FlashCmdNos.WRITE_UNPROTECT));
        }

        private void btnReadoutProtect_Click(object sender, EventArgs e) {
            Set_tbResult("Readout protect", FlashCommand(FlashCmdNos.READOUT_PROTECT));
        }

        /// <summary>
        /// In AutoMode the command is sent without asking. Interactively it is sent only after the
        /// user answers Yes to the warning.
        /// </summary>
        private void btnReadoutUnprotect_Click(object sender, EventArgs e) {
            if( AutoMode ) {
                Log("btl_Click: " + button1.Text);

                Set_tbResult("Readout unprotect", FlashCommand(FlashCmdNos.READOUT_UNPROTECT));
            }
            else {
                string message = "Attention!\nThis function only works with the ST bootloader.\nThis deletes the complete Flash memory incl. NORTADEX boot loader!";
                if( MessageBox.Show(message, "Read out unprotect", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes ) {
                    Log("btl_Click: " + button1.Text);

                    Set_tbResult("Readout unprotect", FlashCommand(FlashCmdNos.READOUT_UNPROTECT));
                }
            }
        }

        private void btnOpenS19_Click(object sender, EventArgs e) {
            openFileDialogS19.Filter = "S-Record files (*.s19;*.srec)|*.s19;*.srec|All files (*.*)|*.*";
            openFileDialogS19.FilterIndex = 0;
            openFileDialogS19.RestoreDirectory = true;
            if( openFileDialogS19.ShowDialog() == DialogResult.OK ) {
                // Passing false for AutomaticAppLoad means every dialog in the parser is shown.
                parseS19File(openFileDialogS19.FileName, openFileDialogS19.SafeFileName, false);
            }
        }

        /// <summary>
        /// Returns true only on the early exits taken in automatic mode: first used page is 0, any
        /// record error, or an APP file without a checksum placeholder. After a full load it
        /// returns false and sets DataLoaded. Record errors are collected as bit flags in
        /// return_val and shown in lbError: 0x01 bad line checksum, 0x02 S3 data outside the
        /// buffer, 0x04 S5 with extra data, 0x08 S7 with extra data, 0x10 unknown record type.
        /// </summary>
        private bool parseS19File(string absFileName, string FileName, bool AutomaticAppLoad) {

            /* some local variablen */
            string s;
            int LineCounter = 0;
            int LineLength;
            UInt32 address;
            int linelen;
            int EndOfLine;
            int checksum;
            int return_val = 0;

            /* loading the file with streadmreader */
            StreamReader file = new StreamReader(absFileName);

            FileInfo _directory = new FileInfo(absFileName);
            InitialDirectory = _directory.DirectoryName;
            ProjectName = Path.GetFileNameWithoutExtension(FileName);

            /* update shortfilename in gui */
            toolStripStatusLabel2.ToolTipText = absFileName;
            toolStripStatusLabel2.Text = ShortenPath(absFileName, 110);

            int nb_M0 = 0;
            int nb_M3 = 0;
            int nb_M5 = 0;
            int nb_M7 = 0;
            int _offset = 0;
            string _project = "";

            // From here on, AddressMax holds the address of the highest data byte written by any
            // S3 record, not the address one past it.
            AddressMax = 0;

            /* set to default */
            lbChecksum.Text = "---";

            /* clear buffer */
            ClearFileBuffer();

            /* Button disable */
            btnSaveS19.Enabled = false;

            /* clear CRC line of previous file */
            S19CRCLine = null;
            S19CRCAddress = 0;
            S19CRCLineNumber = 0;

            /* clear HASH line of previous file */
            S19HASHLine1 = null;
            S19HASHLine2 = null;

            /* Anzahl der Zeilen in der Datei erhöhen */
            while (file.Peek() > 0) {
                s = file.ReadLine();
                LineCounter++;
                LineLength = s.Length;

                /* compute checksum and test */
                checksum = 0;
                // The checksum sums the byte pairs from the count field to the last data byte and
                // then takes the ones' complement of the low byte. Example "S1030000FC": 03+00+00
                // = 3, and ~3 & 0xFF = 0xFC, which matches.
                for (int i = 2; i < LineLength - 2; i += 2) {
                    checksum += int.Parse(s.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                }
                checksum = ~(checksum & 0xFF) & 0xFF;
                linelen = int.Parse(s.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
                EndOfLine = int.Parse(s.Substring(LineLength - 2, 2), System.Globalization.NumberStyles.HexNumber);

                /* checksum not correct */
                if( EndOfLine != checksum ) {
                    return_val |= 0x01;
                }

                /* search for S0-Line -> there is text */
                else if( s.StartsWith("S0") ) {
                    nb_M0++;
                    address = (UInt32)int.Parse(s.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
                    LineLength -= 10;

                    /* cut the line to the raw data */
                    s = s.Remove(0, 8);

                    s = s.Substring(0, LineLength);
                    _project = "";

                    /* convert ascii in the s0 to string */
                    for (int i = 0; i < LineLength / 2; i++) {
                        _project += ((char)(int.Parse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber))).ToString();
                    }
                }
                //search s3-line. This one contains the data
                else if (s.StartsWith("S3")) { 
                    nb_M3++;
                    // Removing 14 characters (type, count, 8-digit address, checksum) leaves
                    // LineLength as the number of data hex characters, i.e. twice the byte count.
                    address = (UInt32)int.Parse(s.Substring(4, 8), System.Globalization.NumberStyles.HexNumber);
                    LineLength -= 14;

                    /* search for 'CRC~'-tag */
                    if( s.StartsWith("S30708") && s.Substring(12, 4) == "3412" && LineLength == 4 ) {
                        S19CRCLine = s;
                        S19CRCAddress = address;
                        S19CRCLineNumber = LineCounter;
                    }
                    /* search for 'HASH&'-tag */
                    if( s.StartsWith("S3150") && s.Substring(12, 32) == "78560000000000007856000000000000" && LineLength == 32 ) {
                        if( S19HASHLine1 == null ) {
                            S19HASHLine1 = s;
                            S19HASHAddress1 = address;
                            S19HASHLineNumber1 = LineCounter;
                        }
                        else {
                            S19HASHLine2 = s;
                            S19HASHAddress2 = address;
                            S19HASHLineNumber2 = LineCounter;
                        }
                    }

                    /* cut the line to the raw data */
                    s = s.Remove(0, 12);
                    s = s.Substring(0, LineLength);

                    /* check if address and data len are in range of the file buffer */
                    if( (address - FLASH_START_ADDRESS) + LineLength / 2L <= 2 * 1024 * 1024L ) {
                        /* fill the buffer */
                        for( int i = 0; i < (LineLength / 2); i++ ) {
                            FileBuffer[address - FLASH_START_ADDRESS] = byte.Parse(s.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                            if( address > AddressMax ) {
                                AddressMax = address;
                            }
                            address++;
                        }
                    }
                    else {
                        return_val |= 0x02;
                    }
                }
                else if( s.StartsWith("S5") ) {
                    nb_M5++;
                    address = (UInt32)int.Parse(s.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
                    LineLength -= 10;
                    if( LineLength != 0 ) {
                        return_val |= 0x04;
                    }
                }
                else if( s.StartsWith("S7") ) {
                    // The S7 record has an 8-digit address. Anything beyond the 14 fixed
                    // characters sets flag 0x08.
                    nb_M7++;
                    _offset = int.Parse(s.Substring(4, 8), System.Globalization.NumberStyles.HexNumber);
                    LineLength -= 14;
                    if( LineLength != 0 ) {
                        return_val |= 0x08;
                    }
                }
                else {
                    return_val |= 0x10;
                }
            }
            file.Close();

            /* find the start address */
            UInt32 idx = 0;
            for( ; idx < 2 * 1024 * 1024; idx++ ) {
                if( FileBuffer[idx] != 0xFF ) {
                    AddressStart = idx + FLASH_START_ADDRESS;
                    FlashPageBase = idx / PAGE_LENGTH;
                    break;
                }
            }

            /* look for bootlaoder or app */
            if( FlashPageBase == 0 ) {
                if( AutomaticAppLoad ) {
                    return true;
                }

                BLorFT frmBLorFT = new BLorFT();
                if( frmBLorFT.ShowDialog() == DialogResult.Yes ) {
                    DataType = "BL";
                }
                else {
                    DataType = "FT";
                }
            }
            else {
                DataType = "APP";
            }

            /* FT-, BL-Version anhand der .h suchen */
            lbManufID.Text = "---";
            lbDeviceID.Text = "---";
            lbManufName.Text = "---";
            lbDeviceName.Text = "---";

            // The version is looked up only when the file parsed without error flags. It comes
            // from Source\Header\common.h below the file's folder. If that gives all zeros, it is
            // taken from the file name instead, e.g. "App_V1.2.3.s19" gives 1, 2 and 3.
            if( return_val == 0 ) {
                /* search for version in /Header/common.h settings */
                string versionPath = InitialDirectory + @"\Source\Header\common.h";
                CheckFileDate(versionPath, absFileName);
                int[] versions = GetVersions(versionPath);
                if( versions[0] == 0 && versions[1] == 0 && versions[2] == 0 ) {
                    /* auto generated code does not contain version values */
                    string pattern = @"V\s*(\d+)\.(\d+)\.(\d+)"; // i.e. V1.2.3 or V 20.123.99
                    Match m = Regex.Match(FileName, pattern);
                    if( m.Success ) {
                        versions[0] = int.Parse(m.Groups[1].Value);
                        versions[1] = int.Parse(m.Groups[2].Value);
                        versions[2] = int.Parse(m.Groups[3].Value);
                    }
                }
                numVersionH.Value = versions[0];
                numVersionU.Value = versions[1];
                numVersionD.Value = versions[2];

            }
            else {
                if( AutomaticAppLoad ) {
                    return true;
                }
            }


            /* update view */
            tbBlockHeader.Text = _project;
            lbLines.Text = LineCounter.ToString();
            lbAddressStart.Text = String.Format("0x{0:X8}", AddressStart);
            lbAddressMax.Text = String.Format("0x{0:X8}", AddressMax);
            lbPageStart.Text = FlashPageBase.ToString();
            // FlashPageEnd is the page that contains the highest data byte.
            FlashPageEnd = (AddressMax - FLASH_START_ADDRESS) / PAGE_LENGTH;
            lbPageEnd.Text = FlashPageEnd.ToString();

            /* calc CRC / Hash-value */
            if( DataType != "BL" && AddressMax > FLASH_START_ADDRESS ) {
                // Shows the last two bytes as a little-endian 16-bit value: low byte at
                // AddressMax-1, high byte at AddressMax. For example, bytes 34 then 12 show as
                // 0x1234.
                lbChecksum.Text = string.Format("0x{0:X4}", FileBuffer[AddressMax - FLASH_START_ADDRESS - 1] + 256 * FileBuffer[AddressMax - FLASH_START_ADDRESS]);
            }
            else {
                lbChecksum.Text = "---";
            }
            lbError.Text = String.Format("0x{0:X4}", return_val);
            progressBarFlash.Value = 0;
            btnProgram.BackColor = SystemColors.Control;
            ShowFlashOverview();

            /* enable save button */
            btnSaveBin.Enabled = true;

            // CRC-only mode: the data ends on a page boundary, because AddressMax+1 is a multiple
            // of PAGE_LENGTH, and the last two bytes are 0x34 then 0x12.
            if( (((AddressMax + 1) % PAGE_LENGTH) == 0) && FileBuffer[AddressMax - FLASH_START_ADDRESS] == 0x12 && (FileBuffer[AddressMax - FLASH_START_ADDRESS - 1] == 0x34) ) {
                Checksum_availlable = 8;
            }
            else if( (((AddressMax + 1 - SHA256_LENGTH) % PAGE_LENGTH) == 0)
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH] == 0x78
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 1] == 0x56
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 8] == 0x78
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 9] == 0x56
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 16] == 0x78
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 17] == 0x56
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 24] == 0x78
                  && FileBuffer[AddressMax + 1 - FLASH_START_ADDRESS - SHA256_LENGTH + 25] == 0x56 ) {
                // The hash placeholder fills the last SHA256_LENGTH bytes and starts on a page
                // boundary. Only the 0x78/0x56 pairs at offsets 0, 8, 16 and 24 are tested.
                // 256 in Checksum_availlable marks hash mode, and 8 marks CRC-only mode.
                Checksum_availlable = 256;
            }
            else {
                Checksum_availlable = 0;
            }

            // CRCOffset is the distance from AddressMax back to the CRC high byte. It is 0 when
            // the CRC ends the data, and SHA256_LENGTH when the hash follows the CRC.
            long CRCOffset = 0;
            if( Checksum_availlable == 8 ) {
                CRCOffset = 0;
            }
            else if( Checksum_availlable == 256 ) {
                CRCOffset = SHA256_LENGTH;
            }

            if( Checksum_availlable != 0 ) {
                // Until the user confirms, the label shows the placeholder value. In automatic
                // mode the replacement is always confirmed.
                lbChecksum.Text = string.Format("0x{0:X4}", 0x1234);

                String message = string.Format("Checksum dummy found at 0x{0:X8}\n Do you want to replace it with the real checksum?", (AddressMax - CRCOffset - 1));
                DialogResult dRes;
                if( AutomaticAppLoad ) {
                    dRes = DialogResult.Yes;
                }
                else {
                    dRes = MessageBox.Show(message, "Checksum", MessageBoxButtons.YesNo);
                }

                if( dRes == DialogResult.Yes ) {
                    byte ucLowByte = 0;
                    byte ucHighByte = 0;

                    // Walks from the first used page in steps of two up to the byte just before
                    // the CRC low byte. The byte at each even step goes into the low result and
                    // the one after it into the high result. Each is XORed with the running value
                    // and then mapped through Program.u8TableCRC.
                    for( long count = FlashPageBase * PAGE_LENGTH;
                        count <= (AddressMax - CRCOffset - FLASH_START_ADDRESS - 2);
                        count = count + 2 ) {
                        ucLowByte = Program.u8TableCRC[ucLowByte ^ FileBuffer[count]];
                        ucHighByte = Program.u8TableCRC[ucHighByte ^ FileBuffer[count + 1]];
                    }


                    // The result is stored little-endian over the placeholder bytes, so the
                    // buffer, and any later program or hash step, sees the real checksum.
                    FileBuffer[AddressMax - CRCOffset - FLASH_START_ADDRESS - 1] = ucLowByte;
                    FileBuffer[AddressMax - CRCOffset - FLASH_START_ADDRESS] = ucHighByte;

                    // This one-byte array is replaced only in hash mode, and only hash mode reads
                    // it.
                    byte[] Hash_value = new byte[1];
                    if( Checksum_availlable == 256 ) {
                        // The hash covers the buffer from the first used page up to and including
                        // the CRC. It is computed after the CRC bytes are written into the buffer.
                        Hash_value = ComputeSha256Hash(FileBuffer, (int)FlashPageBase * PAGE_LENGTH, (int)(AddressMax - CRCOffset - (FlashPageBase * PAGE_LENGTH) - FLASH_START_ADDRESS + 1));
                        for( int i = 0; i < Hash_value.Length; i++ ) { FileBuffer[AddressMax - CRCOffset - FLASH_START_ADDRESS + 1 + i] = Hash_value[i]; };
                    }

                    // The displayed value puts the high byte first, e.g. low 0xAB and high 0xCD
                    // shows as 0xCDAB.
                    lbChecksum.Text = string.Format("0x{0:X4}", ucHighByte * 256 + ucLowByte);
                    message = string.Format("Checksum from 0x{0:X8} to 0x{1:X8} is\n 0x{2:X4}", FLASH_START_ADDRESS + FlashPageBase * PAGE_LENGTH, (AddressMax - CRCOffset - 2), (ucHighByte * 256 + ucLowByte));
                    if( Checksum_availlable == 256 ) {
                        message += "\n\nHASH-Value(SHA256) is : \n";
                        StringBuilder Sb = new StringBuilder();

                        // S19HASH is the hash as lower-case hex. Its two 32-character halves are
                        // written into the two hash record lines below.
                        for( int i = 0; i < Hash_value.Length; i++ ) { Sb.Append(Hash_value[i].ToString("x2")); };
                        S19HASH = Sb.ToString();
                        message += S19HASH;
                    }
                    if( AutomaticAppLoad ) {

                    }
                    else {
                        MessageBox.Show(message, "Checksum");
                    }

                    // The record line is patched only when the tag record found during parsing is
                    // the one that holds the CRC, i.e. its address is the CRC low byte. Only then
                    // can the S19 file be saved.
                    if( S19CRCLine != null
                     && S19CRCAddress == ((AddressMax - CRCOffset - 1) ) ) {
                        btnSaveS19.Enabled = true;
                        LineLength = S19CRCLine.Length;
                        // Removes the 4 data characters and the 2 checksum characters. The low
                        // byte is then written first because record data follows address order,
                        // e.g. low 0xAB and high 0xCD gives "ABCD".
                        S19CRCLine = S19CRCLine.Substring(0, LineLength - 6);
                        S19CRCLine += string.Format("{0:X4}", ucLowByte * 256 + ucHighByte);
                        // .. and recalculate checksum
                        checksum = 0;
                        // LineLength is still the original length, so this sum covers the count,
                        // address and new data characters, exactly as in the parsing check.
                        for( int i = 2; i < LineLength - 2; i += 2 ) {
                            checksum += int.Parse(S19CRCLine.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                        }
                        checksum = ~(checksum & 0xFF) & 0xFF;
                        S19CRCLine += string.Format("{0:X2}", checksum);

                        if( Checksum_availlable == 256 ) {
                            if( S19HASHLine1 != null ) {
                                LineLength = S19HASHLine1.Length;
                                // Removes the 32 data characters and the checksum, then appends
                                // the first half of the hash text. The second tag line receives
                                // the second half.
                                S19HASHLine1 = S19HASHLine1.Substring(0, LineLength - 34);
                                S19HASHLine1 = S19HASHLine1 + S19HASH.Substring(0, 32);
                                // .. and recalculate checksum
                                checksum = 0;
                                for( int i = 2; i < LineLength - 2; i += 2 ) {
                                    checksum += int.Parse(S19HASHLine1.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                                }
                                checksum = ~(checksum & 0xFF) & 0xFF;
                                S19HASHLine1 += string.Format("{0:X2}", checksum);
                            }
                            if( S19HASHLine2 != null ) {
                                LineLength = S19HASHLine2.Length;
                                S19HASHLine2 = S19HASHLine2.Substring(0, LineLength - 34);
                                S19HASHLine2 = S19HASHLine2 + S19HASH.Substring(32, 32);
                                // .. and recalculate checksum
                                checksum = 0;
                                for( int i = 2; i < LineLength - 2; i += 2 ) {
                                    checksum += int.Parse(S19HASHLine2.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                                }
                                checksum = ~(checksum & 0xFF) & 0xFF;
                                S19HASHLine2 += string.Format("{0:X2}", checksum);
                            }
                        }


                    }
                }
            }
            else {
                // With no placeholder, only an APP image is warned about. In automatic mode that
                // case returns true before the warning.
                if( DataType == "APP" ) {
                    if( AutomaticAppLoad ) {
                        return true;
                    }
                    MessageBox.Show("Warning! No checksum dummy found!", "Checksum", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            /* data loaded */
            DataLoaded = true;
            DataEncrypted = false;
            UpdateEncryptButton();

            return false;
        }

        /// <summary>
        /// save the loaded file with the new calculated checksum
        /// </summary>
        private void btnSaveS19_Click(object sender, EventArgs e) {
            string s;
            int LineCounter = 0;

            /* loading the file with streadmreader */
            StreamReader _file = new StreamReader(openFileDialogS19.FileName);

            string _path = Path.GetDirectoryName(openFileDialogS19.FileName);
            string _originalFileName = Path.GetFileNameWithoutExtension(openFileDialogS19.FileName);
            string _fileExtension = Path.GetExtension(openFileDialogS19.FileName);

            string _newFileName = _originalFileName + "_CRC" + _fileExtension;
            string _fullNewFilename = Path.Combine(_path, _newFileName);

            StreamWriter _newfile = new StreamWriter(_fullNewFilename);

            while( _file.Peek() > 0 ) {
                s = _file.ReadLine();
                LineCounter++;

                if( LineCounter == S19CRCLineNumber ) {
                    s = S19CRCLine;
                }
                if( Checksum_availlable == 256 ) {
                    if( LineCounter == S19HASHLineNumber1 ) {
                        s = S19HASHLine1;
                    }
                    if( LineCounter == S19HASHLineNumber2 ) {
                        s = S19HASHLine2;
                    }
                }
                _newfile.WriteLine(s);
            }
            _file.Close();
            _newfile.Close();
            if( !factoryMode ) {
                string message = "File saved as " + _fullNewFilename;
                MessageBox.Show(message, "File saved", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            btnSaveS19.Enabled = false;
        }

        /// <summary>
        /// Update state of encrypt button.
        /// 
        /// Button text:    Decrypt if data is encrypted and AddressStart == FLASH_START_ADDRESS
        ///                 Encrypt if data is not encrypted
        /// 
        /// Enabled: Only if DataLoaded and KeyAvailable
        /// </summary>
        private void UpdateEncryptButton() {

            btnKeyMngmntEncrypt.Text =
                (AddressStart == FLASH_START_ADDRESS && DataLoaded && DataEncrypted && KeyAvailable) ? "Decrypt" :
                (            DataLoaded && !DataEncrypted && KeyAvailable) ? "Encrypt" :
                "";
            btnKeyMngmntEncrypt.Image = (DataLoaded && DataEncrypted) ? ImgLocked : null;
            // Encrypted data that does not start at FLASH_START_ADDRESS leaves the button
            // disabled, while data that does start there can always be toggled once a key is
            // available.
            btnKeyMngmntEncrypt.Enabled = DataLoaded && KeyAvailable && ((AddressStart != FLASH_START_ADDRESS && !DataEncrypted) || (AddressStart == FLASH_START_ADDRESS));
            // Programming needs loaded data and at least one listed serial port.
            btnProgram.Enabled = DataLoaded && cbSerialPorts.Items.Count != 0;
        }

        /// <summary>
        /// Fills all 2 MiB with 0xFF, the value that the start-address search and the overview
        /// treat as empty.
        /// </summary>
        private void ClearFileBuffer() {
            for (int i = 0; i < 2 * 1024 * 1024 ; i++) {
                FileBuffer[i] = 0xFF;
            }
        }

        /// <summary>
        /// Prints 64 rows of 16 pages each. Every row starts with its 13-character address prefix,
        /// followed by one character per page and a newline, so each row is 30 characters long. A
        /// page shows 'X' if any of its bytes is not 0xFF and '.' otherwise.
        /// </summary>
        private void ShowFlashOverview() {
            this.textBox1.Text = "";

            int i = 0;
            int j = 0;

            int blockOfData = 0;

            this.textBox1.Clear();
            for (i = 0; i < 64; i++) {

                this.textBox1.AppendText(String.Format("[0x{0:X8}]:", FLASH_START_ADDRESS + ((long)i * 16 * PAGE_LENGTH)));
                for (j = 0; j < 16; j++) { 
                    blockOfData = 0;
                    for (int k = 0; k < PAGE_LENGTH; k++)
                    {
                        if (FileBuffer[(i * 16 + j) * PAGE_LENGTH + k] != 0xFF)
                        {
                            blockOfData = 1; 
                            break;
                        }
                    }
                    if (blockOfData == 1)
                    {
                        this.textBox1.Text = this.textBox1.Text + 'X';
                    }
                    else
                    {
                        this.textBox1.Text = this.textBox1.Text + '.';
                    }
                }
                this.textBox1.Text = this.textBox1.Text + '\n';
            }
        }

        /// <summary>
        /// Colors the background of the overview: green for pages inside the flash size of the device,
        /// red for pages with data outside the flash, gray for empty pages outside the flash.
        /// 
        /// This method should be called every time the flash size is available, and the overview printed.
        /// </summary>
        private void ShowFlashSizeInOverview() {

            if( FlashMemorySize > 0 ) {
                /* Mark regions inside/outside available Flash, green/red */
                int i, j;
                int ilen = 64, jlen = 16;
                for (i = 0; i < ilen; i++) {
                    for (j = 0; j < jlen; j++) {
                        // 13 skips the address prefix and 30 is the row width, so row i, page j
                        // sits at 13 + 30*i + j, e.g. row 2, page 5 is at 78.
                        textBox1.SelectionStart = 13 + 30 * i + j;
                        textBox1.SelectionLength = 1;
                        // FlashMemorySize is in kByte and each page counts as 2 kByte here. For
                        // example, a size of 512 marks pages 0 to 255, i.e. rows 0 to 15, green.
                        if (i * jlen * 2 + j * 2 < FlashMemorySize) {
                            //inner part of flash
                            textBox1.SelectionBackColor = Color.LightGreen;
                        }
                        else {
                            //outer part
                            if (textBox1.SelectedText == "X") {
                                // Data placed beyond the device's flash is shown in red. Empty
                                // pages there are shown in gray.
                                textBox1.SelectionBackColor = Color.Red;
                            }
                            else {
                                textBox1.SelectionBackColor = Color.LightGray;
                            }
                        }
                    }
                }
            }
        }

    }

}
