/*
 * Flashes a paged firmware image through bootloader commands and reads and writes the BIN file
 * holding that image behind a 1024-byte header. btnProgram_Click runs ProgramDevice on a worker
 * thread and starts ObserveThread. ObserveThread waits for that worker to end, re-enables the
 * controls and, in AutoMode, goes on with btnGo_Click and closes the form. LoadBinFile sets
 * HeaderBinFile, FileBuffer, FlashPageBase, FlashPageEnd and DataEncrypted, which ProgramDevice
 * and WriteBinFile read later. InitHeaderBinFile rebuilds the header from the same fields before a
 * save. GetVersions and CheckFileDate read version defines and timestamps from a C header file.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Text;
using System.IO.Ports;
using System.Runtime.InteropServices; //AutoClosingMsgBox
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace FlashUpdateCortex
{
    public partial class FlashUpdate: Form
    {


        /// <summary>
        /// Runs on the worker thread started by btnProgram_Click, so labels and the progress bar
        /// are changed through Invoke. Each attempt syncs, refreshes the device info, checks the
        /// file's encryption once, initialises flash, erases the page range for plain data and
        /// writes every page that is not all 0xFF. Failures in init, erase or the checks return at
        /// once. A failed page write only breaks the write loop, so the outer loop can try again
        /// while attempt is below loops.
        /// </summary>
        private void ProgramDevice()
        {
            byte Result = 0;
            // loops is recomputed after the device refresh in every attempt, so the loop test for
            // the second attempt already uses the count derived from the bootloader version.
            int loops = 1;  //starts with 1 loop to facilitate program debugging
            Log("btn_Click: " + btnProgram.Text);
            
            
            // Result starts as NACK so that the loop condition lets the first attempt run.
            Result = NACK;
            for (int attempt = 0; (Result != ACK) && (attempt < loops); attempt++)
            {
                Result = FlashSyncCom();
                Set_tbResult("Sync. com.", Result);
                // In AutoMode a failed sync does not stop the attempt. Result is then overwritten
                // by FlashInitInfo further down.
                if (Result != ACK && !AutoMode)
                {
                    this.lbFlashAction.Invoke((MethodInvoker)(() => this.lbFlashAction.Text = "Programming not successful!"));
                    Cursor.Current = Cursors.Default;
                    MessageBox.Show("Syncing communication failed!", "Programming error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    AppExitCode = (int)ExitCode.InitFailed;
                    return;
                }
                // The refresh here updates NortadexBootloaderVersion, which the retry count and
                // the encryption checks below read.
                btnInit_Click(null, null);                                      // Refresh ST version
                Application.DoEvents();
        
                // The first two version bytes are combined as first*1000+second. For example {1,
                // 14, x} gives 1014 and allows three attempts, while {1, 13, x} gives 1013 and
                // allows only one.
                if (NortadexBootloaderVersion[0] * 1000 + NortadexBootloaderVersion[1] >= 1014)
                    loops = 3;
                else
                    loops = 1;
            
                // The encryption checks run on the first attempt only, so a retry does not ask the
                // user again.
                if (attempt == 0)
                {
                    if (!DataEncrypted)
                    {
                        // Factory mode, the AP_FACT state and AutoMode skip this question. Cancel
                        // returns before any erase or write and leaves AppExitCode unchanged.
                        if (!factoryMode && State != CurrentProgram.AP_FACT && !AutoMode)
                        {
                            string message = "You try to program an unencrypted file.\n" +
                                                 "Make sure, that you communicate with the ST bootloader and NOT with the NORTADEX bootloader!";
                            DialogResult result = MessageBox.Show(message, "Unencrypted file", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (result == DialogResult.Cancel)
                                return;
                        }
                    }
                    else
                    {
                        // Page 0 is the start of flash, so an encrypted image placed there is
                        // refused in every mode, with ProgErrror set in AutoMode.
                        if (FlashPageBase == 0)
                        {
                            string message = "File starts at 0x08000000 and is encrypted!\nYou cannot program this with this program!";
                            if (AutoMode)
                            {
                                ShowAutoClosingMessageBox(message, "Encrypted file that starts with 0x08000000", AUTO_CLOSE_TIMEOUT);
                                AppExitCode = (int)ExitCode.ProgErrror;
                            }
                            else
                                MessageBox.Show(message, "Encrypted file that starts with 0x08000000", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }            
                
                        // The warning appears when any of the three version bytes is zero, except
                        // in state INF_BL or in AutoMode.
                        if ((NortadexBootloaderVersion[0] == 0 || NortadexBootloaderVersion[1] == 0 || NortadexBootloaderVersion[2] == 0) && State != CurrentProgram.INF_BL && !AutoMode)
                        {
                            string message = "You try to program an encrypted file.\n" +
                                             "Make sure, that you communicate with the NORTADEX bootloader and NOT with the ST bootloader!";
                            DialogResult result = MessageBox.Show(message, "Unencrypted file", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                            if (result == DialogResult.Cancel)
                                return;
                        }
                    }
                }

                // The label text and the wait cursor are set together on the UI thread before
                // flash init begins.
                this.lbFlashAction.Invoke((MethodInvoker)(() =>
                {
                    this.lbFlashAction.Text = "Please wait...";
                    Cursor.Current = Cursors.WaitCursor;
                }));
            
                // A failed init ends the run. In AutoMode it sets InitFailed and closes its
                // message box after AUTO_CLOSE_TIMEOUT.
                Result = FlashInitInfo();
                Set_tbResult("Init flash", Result);
                Application.DoEvents();
                if (Result != ACK)
                {
                    this.lbFlashAction.Invoke((MethodInvoker)(() => this.lbFlashAction.Text = "Programming not successful!"));
                    Cursor.Current = Cursors.Default;
                    if (AutoMode)
                    {
                        ShowAutoClosingMessageBox("Init flash not successful!", "Programming error", AUTO_CLOSE_TIMEOUT);
                        AppExitCode = (int)ExitCode.InitFailed;
                    }
                    else
                        MessageBox.Show("Init flash not successful!", "Programming error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                // Only plain data is erased here. For encrypted data this method sends no erase
                // command and goes straight to writing.
                if (!DataEncrypted)
                {
                    // The erase scheme depends on the device identification. 0x420 erases two
                    // pages per flash page, 0x411 and 0x419 erase whole sectors, and any other id
                    // erases one page number per flash page.
                    if (Identification == 0x420)
                    {
                        // Erasing two pages per flash page.
                        for (uint i = FlashPageBase; i < FlashPageEnd + 1; i++)
                        {
                            // For device id 0x420 each 2048-byte flash page covers two erase
                            // pages, 2*i and 2*i+1. The byte cast wraps for i of 128 or more. The
                            // second is erased only if the first was.
                            Result = FlashErasePage((byte)(i << 1));
                            if (Result == ACK)
                                Result = FlashErasePage((byte)((i << 1) + 1));
                            Set_tbResult(string.Format("Erasing page 0x{0:X2}", i), Result);
                            if (Result != ACK)
                                break;
                        }
                    }
                    else if (Identification == 0x411 ||
                             Identification == 0x419)
                    {
                        // Only these two erase commands are handled. Any other value aborts with
                        // ProgErrror before anything is erased, and message boxes are shown even
                        // in AutoMode.
                        if (EraseCommand == ERASE_MEMORY || EraseCommand == EXT_ERASE_MEMORY)  // 0x43 and 0x44
                        {
                            // Each entry is the exclusive upper page bound of one of 12 sectors,
                            // and the inner loop picks the first sector whose bound exceeds i. For
                            // example, i = 0x10 is not below 0x010 but is below 0x018, so s = 2. A
                            // page of 0x1FF or more finds no bound and leaves s at 12.
                            int[] sectorDimension = { 0x008, 0x010, 0x018, 0x020, 0x040, 0x080, 0x0C0, 0x100,
                                                   0x140, 0x180, 0x1C0, 0x1FF };
                            // 0xFF is a value s never takes (0 to 12), so the first page always
                            // erases its sector.
                            int sectorLast = 0XFF;

                            for (uint i = FlashPageBase; i < FlashPageEnd + 1; i++)
                            {

                                int s;
                                for (s = 0; s < 12; s++)
                                {
                                    if (i < sectorDimension[s])
                                        break;
                                }

                                //only erase every flash sector once
                                if (s != sectorLast)
                                {
                                    // Both commands receive the sector number, not the page
                                    // number.
                                    if (EraseCommand == EXT_ERASE_MEMORY)
                                        Result = FlashExtendedErasePage((byte)s);
                                    else
                                        Result = FlashErasePage((byte)s);
                                    Set_tbResult(string.Format("Erasing sector 0x{0:X2}", s), Result);

                                    if (Result != ACK)
                                        break;
                                    // sectorLast changes only after a successful erase. Because
                                    // pages are visited in ascending order, each sector in the
                                    // range is erased once.
                                    sectorLast = s;

                                }

                            }
                        }
                        else
                        {
                            string message = string.Format("Erase command 0x{0:X2} is not supported by this program!", EraseCommand);
                            MessageBox.Show(message, "Unsupported erase command", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            this.lbFlashAction.Invoke((MethodInvoker)(() => this.lbFlashAction.Text = "Programming not successful!"));
                            Cursor.Current = Cursors.Default;
                            MessageBox.Show("Programming not successful!", "Programming error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            AppExitCode = (int)ExitCode.ProgErrror;
                            return;            
                        }

                    }
                    else
                    {
                        // Any other device gets one erase per flash page, with the page number
                        // cast to a byte.
                        for (uint i = FlashPageBase; i < FlashPageEnd + 1; i++)
                        {
                            Result = FlashErasePage((byte)i);
                            Set_tbResult(string.Format("Erasing page 0x{0:X2}", i), Result);
                            if (Result != ACK)
                                break;
                        }
                    }


                    // One failure report serves all three erase schemes, because each of them
                    // leaves its last non-ACK Result here.
                    if (Result != ACK)
                    {
                        this.lbFlashAction.Invoke((MethodInvoker)(() => this.lbFlashAction.Text = "Programming not successful!"));
                        Cursor.Current = Cursors.Default;
                        if (AutoMode)
                        {
                            ShowAutoClosingMessageBox("Erasing flash not successful!", "Programming error", AUTO_CLOSE_TIMEOUT);
                            AppExitCode = (int)ExitCode.ProgErrror;
                        }
                        else
                            MessageBox.Show("Erasing flash not successful!", "Programming error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                // The write loop runs for plain and encrypted data alike. FileBuffer holds each
                // page at offset page*PAGE_LENGTH, mirroring the flash layout.
                for (uint j = FlashPageBase; j < FlashPageEnd + 1; j++)
                {
                    // A page is skipped only when every one of its PAGE_LENGTH bytes equals
                    // pageFillByte. The skip counts as ACK.
                    bool pageEmpty = true;
                    byte pageFillByte = 0xFF;
                    for (int i=0; i<PAGE_LENGTH; i++)
                    {
                        FlashData[i] = FileBuffer[j * PAGE_LENGTH + i];
                        if (FlashData[i] != pageFillByte)
                            pageEmpty = false;
                    }
                        
                    Result = ACK;
                    if (!pageEmpty)
                    {
                        Result = FlashWritePage((ushort)j);
                        Set_tbResult(string.Format("Writing page {0}", j), Result);
                    }
                    else
                    {
                       Set_tbResult(string.Format("Skipping empty page {0}", j), Result);
                    }
                    // A page that is not written stops the loop and the run.
                    if (Result != ACK)
                        break;
                    // Progress is the share of pages done, e.g. base 10, end 20 and j = 15 give
                    // 100*5/10 = 50. When base equals end the value is set to 100 and the division
                    // is avoided.
                    this.progressBarFlash.Invoke((MethodInvoker)(() => this.progressBarFlash.Value = (FlashPageEnd > FlashPageBase) ? (int)(100 * (j - FlashPageBase) / (FlashPageEnd - FlashPageBase)) : 100));
                }
            }

            // Result here is the value from the last attempt. This report sets no AppExitCode, and
            // in AutoMode it shows no message box.
            if (Result == ACK)
            {
                this.lbFlashAction.Invoke((MethodInvoker)(() => this.lbFlashAction.Text = "Programming successfully finished!"));
                Cursor.Current = Cursors.Default;
                if (!AutoMode)
                    MessageBox.Show("Programming successfully finished", "Programming OK", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                this.lbFlashAction.Invoke((MethodInvoker)(() => this.lbFlashAction.Text = "Programming not successful!"));
                Cursor.Current = Cursors.Default;
                if (!AutoMode)
                    MessageBox.Show("Programming not successful!", "Programming error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Reached only when the attempt loop ends. The early returns above leave btnInit as it
            // was.
            this.btnInit.Invoke((MethodInvoker)(() => this.btnInit.Enabled = true));
        }

        /// <summary>
        /// The worker starts first, and the controls are then disabled here on the UI thread. The
        /// observer thread is what turns them back on.
        /// </summary>
        private void btnProgram_Click(object sender, EventArgs e)
        {
            prgrmThread = new Thread(new ThreadStart(ProgramDevice));
            prgrmThread.Start();
            DisableUIElementsWhenProgramming();

            //Start observer thread, after the programming thread has finished, it will close this program.
            observer = new Thread(new ThreadStart(ObserveThread));
            observer.Start(); 

        }

        /// <summary>
        /// Polls IsAlive until ProgramDevice has returned, then re-enables the controls through
        /// Invoke. In AutoMode it calls btnGo_Click from this thread and asks the UI thread to
        /// close the form; any exception from that Invoke is ignored.
        /// </summary>
        private void ObserveThread()
        {
            while (prgrmThread.IsAlive) ;
           
            EnableUIElementsWhenProgramming();   
            
            if (AutoMode)
            {
                this.btnGo_Click(null, null);
                try
                {
                    this.Invoke((MethodInvoker)(() => this.Close()));

                }
                catch { }
            }

        }

        /// <summary>
        /// Called on the UI thread from btnProgram_Click, so Enabled is set directly here without
        /// Invoke.
        /// </summary>
        private void DisableUIElementsWhenProgramming()
        {
            btnProgram.Enabled = false;
            groupBox1.Enabled = false;
            groupBoxFlashInfo.Enabled = false;
            groupBox3.Enabled = false;
            groupBox4.Enabled = false;
            groupBoxBinFile.Enabled = false;
        }

        /// <summary>
        /// Runs on the observer thread, so the changes are marshalled to the UI thread through
        /// btnProgram.Invoke.
        /// </summary>
        private void EnableUIElementsWhenProgramming()
        {
             
            this.btnProgram.Invoke((MethodInvoker)(() =>
            {
                btnProgram.Enabled = true;
                groupBox1.Enabled = true;
                groupBoxFlashInfo.Enabled = true;
                groupBox3.Enabled = true;
                groupBox4.Enabled = true;
                groupBoxBinFile.Enabled = true;
            }));
        }

        /// <summary>
        /// Expects a 1024-byte header followed by pages FlashPageBase to FlashPageEnd of
        /// PAGE_LENGTH bytes each. It checks the header sum and identifier, reads the ASCII decimal
        /// fields, then loads each page and compares its CRC with the header. DataLoaded and
        /// btnProgram are set only when every check passes.
        /// </summary>
        private void LoadBinFile(string fileName) 
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            
            FileInfo file = new FileInfo(fileName);
            FileStream BinFile = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            // Files shorter than the header are rejected after the stream is closed, and nothing
            // else is changed.
            if (file.Length < 1024)
            {
                MessageBox.Show("File header length!", "Error BIN-file", MessageBoxButtons.OK);
                BinFile.Close();
                return;
            }
            BinFile.Read(HeaderBinFile, 0, 1024);
            // The checksum is the sum of bytes 0 to 1021, with its low byte at 1022 and its next
            // byte at 1023. For example, a sum of 0x1234 must give 0x34 and 0x12. Sums above
            // 0xFFFF are compared only in their low 16 bits.
            int sum = 0;
            for (int i = 0; i < 1022; i++)
            {
                sum += HeaderBinFile[i];
            }
            if (HeaderBinFile[1022] != (byte)(sum & 0x00ff) || HeaderBinFile[1023] != (byte)((sum / 256) & 0x00ff))
            {
                if (AutoMode)
                {
                    ShowAutoClosingMessageBox("Wrong checksum in header!", "Error BIN-file", AUTO_CLOSE_TIMEOUT);
                    BinFile.Close();
                    AppExitCode = (int)ExitCode.ErrorOpenBinFile;
                    // In AutoMode a bad header sets ErrorOpenBinFile and closes the form.
                    // Interactively only the stream is closed.
                    Close();
                }
                else
                {
                    MessageBox.Show("Wrong checksum in header!", "Error BIN-file", MessageBoxButtons.OK);
                    BinFile.Close();
                }
                return;
            }
            // Bytes 0 to 10 must match the ASCII identifier that InitHeaderBinFile
            // writes. Bytes 11 to 14 are not checked.
            if ((HeaderBinFile[0] != 0x46) || (HeaderBinFile[1] != 0x6c) ||
                (HeaderBinFile[2] != 0x61) || (HeaderBinFile[3] != 0x73) ||
                (HeaderBinFile[4] != 0x68) || (HeaderBinFile[5] != 0x55) ||
                (HeaderBinFile[6] != 0x70) || (HeaderBinFile[7] != 0x64) ||
                (HeaderBinFile[8] != 0x61) || (HeaderBinFile[9] != 0x74) ||
                (HeaderBinFile[10] != 0x65))
            {
                if (AutoMode)
                {
                    ShowAutoClosingMessageBox("Wrong file identifier in header!", "Error BIN-file", AUTO_CLOSE_TIMEOUT);
                    BinFile.Close();
                    AppExitCode = (int)ExitCode.ErrorOpenBinFile;
                    Close();
                }
                else
                {
                    MessageBox.Show("Wrong file identifier in header!", "Error BIN-file", MessageBoxButtons.OK);
                    BinFile.Close();
                }
                return;
            }
            
            lbLines.Text = "---";
            lbError.Text = "---";

            // Bytes 16 to 75, which InitHeaderBinFile fills from Program.HeaderName, go to
            // lbDeviceName. Bytes 116 to 175, filled from Program.ManuName, go to lbManufName.
            string ManuName = ConvertByteArrayToString(HeaderBinFile, 16, 60);
            lbDeviceName.Text = ManuName;

            string HeaderName = ConvertByteArrayToString(HeaderBinFile, 116, 60);
            lbManufName.Text = HeaderName;

            // Three ASCII digits each, at 176 and 76, cast to byte. For example "052" gives 52.
            // Convert.ToInt32 throws on text that is not a number.
            int manu_id = (byte)Convert.ToInt32(encoding.GetString(HeaderBinFile, 176, 3));
            lbManufID.Text = manu_id.ToString();

            int devID = (byte)Convert.ToInt32(encoding.GetString(HeaderBinFile, 76, 3));
            lbDeviceID.Text = devID.ToString();

            // Seven digits at 80 split as 2, 2 and 3, the same D2 D2 D3 layout that
            // InitHeaderBinFile writes. For example "0102003" gives 1, 2 and 3.
            numVersionH.Value = Convert.ToInt32(encoding.GetString(HeaderBinFile, 80, 2));
            numVersionU.Value = Convert.ToInt32(encoding.GetString(HeaderBinFile, 82, 2));
            numVersionD.Value = Convert.ToInt32(encoding.GetString(HeaderBinFile, 84, 3));

            // Three digits at 188 give the first page, and AddressStart is the flash address of
            // that page. For example, page 4 gives FLASH_START_ADDRESS + 4*PAGE_LENGTH.
            FlashPageBase = (byte)Convert.ToInt32(encoding.GetString(HeaderBinFile, 188, 3));
            lbPageStart.Text = FlashPageBase.ToString();
            AddressStart = FLASH_START_ADDRESS + FlashPageBase * PAGE_LENGTH;
            lbAddressStart.Text = string.Format("0x{0:X8}", AddressStart);

            // An image at page 0 is classed as BL in AutoMode. Interactively the BLorFT dialog
            // decides: Yes gives BL, anything else gives TEST. Any other start page gives APP.
            if (AutoMode && FlashPageBase == 0)
            {
                DataType = "BL";
            }
            else if (FlashPageBase == 0)
            {
                BLorFT BLorFT = new BLorFT();
                if (BLorFT.ShowDialog() == DialogResult.Yes)
                    DataType = "BL";
                else
                    DataType = "TEST";
            }
            else
                DataType = "APP";
            // Bytes 96 to 98 hold the page count, so base 4 with count 10 gives end page 13.
            // AddressMax is the last byte of that page.
            FlashPageEnd = (uint)(Convert.ToInt32(encoding.GetString(HeaderBinFile, 96, 3)) + FlashPageBase - 1);
            lbPageEnd.Text = FlashPageEnd.ToString();
            AddressMax = FlashPageEnd * PAGE_LENGTH + PAGE_LENGTH - 1 + FLASH_START_ADDRESS;
            lbAddressMax.Text = string.Format("0x{0:X8}", AddressMax);

            // Only the single digit '1' at byte 186 marks the data as encrypted.
            if (Convert.ToInt32(encoding.GetString(HeaderBinFile, 186, 1)) == 1)
                DataEncrypted = true;
            else
                DataEncrypted = false;

            // Each page lands at offset i*PAGE_LENGTH and its CRC byte sits at header offset 256 +
            // (i - FlashPageBase). Bytes 256 to 1021 give 766 slots, the limit that
            // InitHeaderBinFile enforces.
            ClearFileBuffer();
            for (uint i = FlashPageBase; i < FlashPageEnd + 1; i++)
            {
                BinFile.Read(FileBuffer, (int)(i * PAGE_LENGTH), PAGE_LENGTH);
                // A CRC mismatch returns with the stream closed, in AutoMode too, without closing
                // the form or setting DataLoaded.
                if (HeaderBinFile[256 + (i - FlashPageBase)] != Program.CalculateCRC(FileBuffer, i * PAGE_LENGTH, PAGE_LENGTH))
                {
                    MessageBox.Show("Checksum page " + i.ToString() + " failed!", "Error BIN-file", MessageBoxButtons.OK);
                    BinFile.Close();
                    return;
                }
            }
            BinFile.Close();
            ShowFlashOverview();
            if (DataType != "BL")
            {
                // The last two image bytes are shown as a little-endian word. For example, 0x34 at
                // AddressMax-1 and 0x12 at AddressMax give 0x1234.
                lbChecksum.Text = string.Format("0x{0:X4}", FileBuffer[AddressMax - FLASH_START_ADDRESS - 1] + 256 * FileBuffer[AddressMax - FLASH_START_ADDRESS]);
            }
            else
            {
                lbChecksum.Text = "---";
                if (factoryMode)
                {
                    // Bootloader images loaded in factory mode trigger KeyMngmntEncrypt(false).
                    KeyMngmntEncrypt(false);                 // only for EOL
                }
            }
            toolStripStatusLabel2.ToolTipText = fileName;
            toolStripStatusLabel2.Text = ShortenPath(fileName, 110);
                  
            btnSaveBin.Enabled = true;
            DataLoaded = true;
            UpdateEncryptButton();
            btnProgram.Enabled = true;
        
            // Manufacturer 1 with device 52 or 53 turns on 19200 mode, directly in AutoMode and
            // after a Yes answer otherwise.
            if (((manu_id == 1) && (devID == 52)) || ((manu_id == 1) && (devID == 53)))
            {
                if (AutoMode)
                {
                    set19200ModeToolStripMenuItem.Checked = true;
                    lb19200Mode.Visible = true;
                    lb19200Mode.ForeColor = Color.Red;
                    toolStripStatusLabel1.Text = "";
                }
                else
                {
                    if (MessageBox.Show("You have loaded CL4000 or MGM21 software.\nProgramming these devices only works with 19200 Buad.\nDo you want to switch to 19200 baud mode?", "Question", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        set19200ModeToolStripMenuItem.Checked = true;
                        lb19200Mode.Visible = true;
                        lb19200Mode.ForeColor = Color.Red;
                        toolStripStatusLabel1.Text = "";
                    }
                }
            }
                     
        }

        private void btnLoadBin_Click(object sender, EventArgs e)
        {
            openFileDialogBIN.Filter = "BIN files (*.bin)|*.bin|All files (*.*)|*.*";
            openFileDialogBIN.FilterIndex = 0;
            openFileDialogBIN.RestoreDirectory = true;
            if (openFileDialogBIN.ShowDialog() == DialogResult.OK)
            {
                LoadBinFile(openFileDialogBIN.FileName);
            }
        }

        /// <summary>
        /// With cbSaveBin checked only the raw pages are written. Unchecked, a fresh header is
        /// written in front of the pages and a .sha256 file is written next to them. The warnings
        /// below let the user cancel mismatches between the encryption state and this choice.
        /// </summary>
        private void btnSaveBin_Click(object sender, EventArgs e)
        {
            DialogResult result;

            if (!DataEncrypted && !cbSaveBin.Checked)
            {
                result = MessageBox.Show("Warning!\nData is not encrypted!\nNormaly there is no reason to save plain BIN files!\nDo you really want to continue?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                    return;
            }
            if (DataEncrypted && cbSaveBin.Checked)
            {
                    result = MessageBox.Show("Warning!\nBIN-Files without header (for ST-Bootloader) must be unencrypted!\nDo you really want to continue?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.Cancel)
                        return;
            }

            // Version 0.0.0 is refused only when a header will be written, since only the header
            // stores the version.
            if ((!cbSaveBin.Checked) && numVersionH.Value == 0 && numVersionU.Value == 0 && numVersionD.Value == 0)
            {
                MessageBox.Show("Warning!\nVersion is 0.0.0\nPlease set the correct version number!", "Version not set!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if(InitialDirectory != "")
            {
                this.saveFileDialogBIN.InitialDirectory = this.InitialDirectory;
            }
            
            if (!cbSaveBin.Checked)
            {
                // The dialog sets the Program values that the header uses. Saving stops if either
                // id is still 0 afterwards.
                Header_Info form = new Header_Info(ProjectName, false);
                form.ShowDialog();
                form.Dispose();
                if (Program.DeviceID == 0 || Program.ManuID == 0)
                    return;
                InitHeaderBinFile();
            }

            // With DataType "BL", DeviceName "Dev", version 1.2.3 and cbSaveBin checked, this
            // gives "Flash_BL_Dev_V01.02.003_ST.bin". Other types leave the type out of the name.
            if (DataType == "BL" || DataType == "FT")
                saveFileDialogBIN.FileName = "Flash_" + DataType + "_" + Program.DeviceName + "_V" + string.Format("{0:D2}.{1:D2}.{2:D3}", (int)numVersionH.Value, (int)numVersionU.Value, (int)numVersionD.Value) + (cbSaveBin.Checked ? "_ST" : "") + ".bin";
            else
                saveFileDialogBIN.FileName = "Flash_" + Program.DeviceName + "_V" + string.Format("{0:D2}.{1:D2}.{2:D3}", (int)numVersionH.Value, (int)numVersionU.Value, (int)numVersionD.Value) + (cbSaveBin.Checked ? "_ST" : "") + ".bin";
            if (saveFileDialogBIN.ShowDialog() == DialogResult.OK)
            {
                WriteBinFile(saveFileDialogBIN.FileName);
            }
        }

        /// <summary>
        /// FileMode.Create replaces an existing file. Pages are taken from their flash offsets in
        /// FileBuffer, in the same order LoadBinFile reads them.
        /// </summary>
        private void WriteBinFile(string FileName)
        {
            using (FileStream datFile = new FileStream(FileName, FileMode.Create))
            {
                if(!cbSaveBin.Checked)
                    datFile.Write(HeaderBinFile, 0, 1024);

                for (uint i = FlashPageBase; i < FlashPageEnd + 1; i++)
                {
                    datFile.Write(FileBuffer, (int)(i * PAGE_LENGTH), PAGE_LENGTH);
                }
            }

            // The hash is computed only after the using block has closed the BIN file, so it
            // covers the complete written content. The line follows the "hash *name" form of
            // sha256sum binary mode.
            if (!cbSaveBin.Checked)
            {
                string hashFileName = FileName + ".sha256"; // Name der Hashdatei

                try
                {
                    string hash = ComputeSha256HashFromFile(FileName); // Hash berechnen

                    using (StreamWriter writer = new StreamWriter(hashFileName))
                    {
                        writer.Write(hash);
                        writer.Write(" *");
                        writer.Write(Path.GetFileName(FileName)); // Dateiname ohne Pfad
                        writer.Write("\n");
                    }

                }
                catch (Exception ex)
                {
                    // A hash failure only reports the error, and the BIN file already written
                    // stays in place.
                    MessageBox.Show("Hash file not written: " + ex.Message, "Error BIN-file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }

        /// <summary>
        /// Zeroes the 1024 bytes, then places ASCII fields at fixed offsets that LoadBinFile reads
        /// back, adds one CRC per page from offset 256, and finally stores the 16-bit checksum over
        /// bytes 0 to 1021. The checksum must come last because it covers every other byte.
        /// </summary>
        public void InitHeaderBinFile()
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            byte[] tmp;
            byte[] ta = new byte[6];
            string strTimeDate = "";
            DateTime TimeDate = new DateTime();
            for (int i = 0; i < 1024; i++)
            {
                HeaderBinFile[i] = 0;
            }
            tmp = encoding.GetBytes("FlashUpdate0000");
            Array.Copy(tmp, 0, HeaderBinFile, 0, tmp.Length);
            tmp = encoding.GetBytes(Program.HeaderName);
            Array.Copy(tmp, 0, HeaderBinFile, 16, tmp.Length);
            // strTimeDate is reused as scratch text for every numeric field, not only the date.
            strTimeDate = string.Format("{0:D3}", Program.DeviceID);
            tmp = encoding.GetBytes(strTimeDate);
            Array.Copy(tmp, 0, HeaderBinFile, 76, tmp.Length);
            // Seven digits land at 80 to 86. For example, version 1.2.3 gives "0102003".
            strTimeDate = string.Format("{0:D2}{1:D2}{2:D3}", (int)numVersionH.Value, (int)numVersionU.Value, (int)numVersionD.Value);
            tmp = encoding.GetBytes(strTimeDate);
            Array.Copy(tmp, 0, HeaderBinFile, 80, tmp.Length);
            #region string with current date
            TimeDate = DateTime.Now;
            // Six digits at 88 to 93 hold day, month and two-digit year.
            strTimeDate = string.Format("{0:D2}{1:D2}{2:D2}", TimeDate.Day, TimeDate.Month, TimeDate.Year - 2000);
            #endregion
            tmp = encoding.GetBytes(strTimeDate);
            Array.Copy(tmp, 0, HeaderBinFile, 88, tmp.Length);
            // The limit of 766 matches the CRC slots from byte 256 up to the checksum at 1022. A
            // larger image closes the form and returns before the CRCs and the checksum are
            // written.
            uint flashSize = FlashPageEnd - FlashPageBase + 1;

            if (flashSize > 766)
            {
                MessageBox.Show("More than 766 Segments are not supported by BIN file header!", "Error: Too many segments!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }
            // Three digits at 96. The 766 cap keeps the count within three digits.
            strTimeDate = string.Format("{0:D3}", flashSize);
            tmp = encoding.GetBytes(strTimeDate);
            Array.Copy(tmp, 0, HeaderBinFile, 96, tmp.Length);
            tmp = encoding.GetBytes("00000");
            Array.Copy(tmp, 0, HeaderBinFile, 100, tmp.Length);
            // The address is formatted as eight hex digits and only the last six are copied to
            // bytes 106 to 111. For example 0x12345679 gives "12345678" and then "345678".
            strTimeDate = string.Format("{0:X8}", AddressMax-1);
            encoding.GetBytes(strTimeDate, 2, 6, ta, 0);
            Array.Copy(ta, 0, HeaderBinFile, 106, 6);
            HeaderBinFile[114] = 0x31;
            tmp = encoding.GetBytes(Program.ManuName);
            Array.Copy(tmp, 0, HeaderBinFile, 116, tmp.Length);
            strTimeDate = string.Format("{0:D3}", Program.ManuID);
            tmp = encoding.GetBytes(strTimeDate);
            Array.Copy(tmp, 0, HeaderBinFile, 176, tmp.Length);
            HeaderBinFile[180] = 0x31;
            tmp = encoding.GetBytes("002");
            Array.Copy(tmp, 0, HeaderBinFile, 182, tmp.Length);
            // LoadBinFile treats only '1' at this offset as encrypted.
            if(DataEncrypted)
                HeaderBinFile[186] = 0x31;
            else
                HeaderBinFile[186] = 0x30;
            strTimeDate = string.Format("{0:D3}", FlashPageBase);
            tmp = encoding.GetBytes(strTimeDate);
            Array.Copy(tmp, 0, HeaderBinFile, 188, tmp.Length);
            for (uint i = FlashPageBase; i < FlashPageEnd + 1; i++)
            {
                HeaderBinFile[256 + (i - FlashPageBase)] = Program.CalculateCRC(FileBuffer, i * PAGE_LENGTH, PAGE_LENGTH);
            }
            // This sum is the same one that LoadBinFile checks.
            int sum = 0;
            for (int i = 0; i < 1022; i++)
            {
                sum += HeaderBinFile[i];
            }
            HeaderBinFile[1022] = (byte)(sum & 0x00ff);
            HeaderBinFile[1023] = (byte)((sum / 256) & 0x00ff);
        }

        /// <summary>
        /// Only warns, and only when the S19 file was last written before the header file. Nothing
        /// is returned or changed.
        /// </summary>
        public void CheckFileDate(string PathFileNameCommon, string PathFileNameS19)
        { //Check, if version headerfile is newer than S19-File
            FileInfo file = new FileInfo(PathFileNameCommon);
            DateTime dtCommonh = file.LastWriteTime;
            FileInfo file_s19 = new FileInfo(PathFileNameS19);
            DateTime dtS19 = file_s19.LastWriteTime;
            if (dtS19 < dtCommonh)
            {
                MessageBox.Show("Common.h is newer than S19 file!\nVersion number may be wrong!", "Warning!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Scans a C header for MAIN_VERSION, SUB_VERSION and DEBUG_VERSION and returns them as
        /// {main, sub, debug}. It returns {0, 0, 0} if the file cannot be opened. Until a version
        /// is found, each other #define except __COMMON_H is remembered as lastLoad. A later
        /// conditional naming a different symbol skips lines until #else, #endif or an #elif
        /// defined naming lastLoad, so the versions come from that symbol's branch.
        /// </summary>
        public int[] GetVersions(string PathFileName)
        {/*Get Versions from Common.h*/
            string line = "";
            string lastLoad = "";
            int[] version = { 0, 0, 0 };
            int[] flags = { 0, 0, 0 };
            StreamReader OpenFile;
            try
            {
                OpenFile = new StreamReader(PathFileName);
            }
            catch
             {
                return version;
            }
            // Reading stops once all three flags are set or Peek reports no more characters.
            while ((OpenFile.Peek() > 0) && (flags[0] == 0 || flags[1] == 0 || flags[2] == 0))
            {
                line = OpenFile.ReadLine();
                line.Trim();
                if (line.StartsWith("#ifdef") || line.StartsWith("#if defined") || line.StartsWith("#elif defined"))
                {
                    line = line.Replace("#ifdef", "").Replace("#if defined", "").Replace("#elif defined", "");
                    // Everything from the first '/' onwards is cut, which removes a trailing //
                    // comment.
                    if (line.Contains("//")) line = line.Remove(line.IndexOf('/'));
                    string tempLastLoad = line.Trim();
                    if (tempLastLoad != lastLoad)
                    {
                        // For example, after "#define A", an "#ifdef B" skips forward to "#elif
                        // defined A", and the defines in A's branch are then read.
                        while ((OpenFile.Peek() > 0) && !line.StartsWith("#else") && !line.StartsWith("#endif"))
                        {
                            line = OpenFile.ReadLine();
                            line.Trim();
                            if (line.StartsWith("#elif defined"))
                            {
                                line = line.Replace("#elif defined", "");
                                if (line.Contains("//")) line = line.Remove(line.IndexOf('/'));
                                tempLastLoad = line.Trim();
                                if (tempLastLoad == lastLoad)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                if (line.StartsWith("#define MAIN_VERSION"))
                {
                    line = line.Replace("#define MAIN_VERSION", "");
                    if (line.Contains("//")) line = line.Remove(line.IndexOf('/'));
                    // An unparsable value leaves 0, but the flag is still set, so that field is
                    // not searched again.
                    int.TryParse(line, out version[0]);
                    flags[0] = 1;
                }
                else if (line.StartsWith("#define SUB_VERSION"))
                {
                    line = line.Replace("#define SUB_VERSION", "");
                    if (line.Contains("//")) line = line.Remove(line.IndexOf('/'));
                    int.TryParse(line, out version[1]);
                    flags[1] = 1;
                }
                else if (line.StartsWith("#define DEBUG_VERSION"))
                {
                    line = line.Replace("#define DEBUG_VERSION", "");
                    if (line.Contains("//")) line = line.Remove(line.IndexOf('/'));
                    int.TryParse(line, out version[2]);
                    flags[2] = 1;
                }
                else if (line.StartsWith("#define") && !line.StartsWith("#define __COMMON_H") &&
                            version[0] == 0 && version[1] == 0 && version[2] == 0)
                {
                    line = line.Replace("#define", "");
                    if (line.Contains("//")) line = line.Remove(line.IndexOf('/'));
                    lastLoad = line.Trim();
                }

            }
            OpenFile.Close();
            return version;
        }

        /// <summary>
        /// If the loaded keys config has unsaved changes, Yes saves first and reports success when
        /// saveKeysConfig returns 0, No drops the changes and Cancel stops. A chosen name
        /// containing ".mate" is decrypted and parsed; any other name goes to parseKeysConfig.
        /// </summary>
        private void btnKeyMngmntLoad_Click(object sender, EventArgs e)
        {
            if (!consistencyFileKM && !currentFileKM.Equals(""))        // there are unsafed changes
            {
                DialogResult msgResult = MessageBox.Show("There are unsafed changes to the keys config file.\n Do you want to safe it now? Otherwise, the changes will be lost.", "Keys config file", MessageBoxButtons.YesNoCancel);
                if (msgResult == DialogResult.Yes)
                {
                    if (saveKeysConfig() == 0) MessageBox.Show("File saved successfully.", "Save keys config", MessageBoxButtons.OK);
                }
                else if (msgResult == DialogResult.Cancel)
                    return;
            }
            openFileDialogKM.Filter = "CONF files (*.conf)|*.conf|Mate-Datei (*.mate)|*.mate|All files (*.*)|*.*";
            openFileDialogKM.FilterIndex = 0;
            openFileDialogKM.RestoreDirectory = true;
            // CheckFileExists is off, so the dialog also accepts a name of a file that does not
            // exist.
            openFileDialogKM.CheckFileExists = false;

            // The fixed default folder becomes the start directory only when it exists; otherwise
            // the start directory is left empty.
            const string DEFAULT_DIRECTORY = @"\\fileserver.example\GitRepositories$\Keyfile_STM32";
            if (System.IO.Directory.Exists(DEFAULT_DIRECTORY))
            {
                openFileDialogKM.InitialDirectory = DEFAULT_DIRECTORY;
            }
            else
            {
                 openFileDialogKM.InitialDirectory = "";
            }

            if (openFileDialogKM.ShowDialog() == DialogResult.OK)
            {
                if (openFileDialogKM.FileName.Contains(".mate"))
                {                                                // when a file is loaded, there is no need to copy the private keys
                    DecryptAndParseKeysFile(openFileDialogKM.FileName);
                }
                else
                    parseKeysConfig(openFileDialogKM.FileName, false);
            }
        }

        /// <summary>
        /// Worker thread running ProgramDevice. It is replaced on each program click, and
        /// ObserveThread polls it.
        /// </summary>
        private Thread prgrmThread;
        /// <summary>
        /// Thread running ObserveThread. It ends after re-enabling the controls and, in AutoMode,
        /// closing the form.
        /// </summary>
        private Thread observer;
    }
}
