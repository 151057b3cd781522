/*
 * Loads, edits, saves and exports named AES-128 key and nonce pairs held in cbKeyMngmnt, and
 * applies the selected pair to the loaded image. parseKeysConfig fills the combo box from a plain
 * or user-protected file and remembers that file in currentFileKM. Add and Remove both end in
 * KeysChanged, which either saves at once or clears consistencyFileKM. ShowKeyPair alone refreshes
 * the key display, KeyAvailable and the buttons that need a selection. KeyMngmntEncrypt XORs a
 * counter-mode keystream into FileBuffer, so running it twice with the same pair restores the
 * data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace FlashUpdateCortex
{
    /// <summary>
    /// Key management: the key config file holds one entry a line, "name;key-hex;nonce-hex".
    /// A .mate file holds the same text, encrypted for the current user.
    /// </summary>
    public partial class FlashUpdate : Form
    {
        private void parseKeysConfig(string fileName, bool encrypted)
        {
            // Entries are gathered here first, so a file that fails anywhere leaves the combo box,
            // currentFileKM and the buttons exactly as they were.
            List<KeyPair> entries = new List<KeyPair>();
            try
            {
                // A name that does not exist yet starts a new, empty file of that name.
                if (File.Exists(fileName))
                {
                    // The backup is taken before reading and overwritten on every load, so a later
                    // save over fileName still leaves the previous content in fileName.bak.
                    File.Copy(fileName, fileName + ".bak", true);
                    byte[] data = File.ReadAllBytes(fileName);
                    if (encrypted)
                        data = ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
                    // Splitting on both '\r' and '\n' and dropping empty parts accepts CRLF or LF
                    // line ends and skips blank lines.
                    string[] lines = Encoding.UTF8.GetString(data).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string[] fields = lines[i].Split(';');
                        // 32 hex digits make the 16-byte key and 24 make the 12-byte nonce.
                        // Non-hex characters pass this length test but make byte.Parse throw a
                        // FormatException, which is reported the same way.
                        if (fields.Length != 3 || fields[1].Length != 32 || fields[2].Length != 24)
                            throw new FormatException("Malformed entry in line " + (i + 1) + ": " + lines[i]);
                        entries.Add(new KeyPair(fields[0], HexToBytes(fields[1]), HexToBytes(fields[2])));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not load the keys config file!\n" + ex.Message, "Keys config file", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The list now matches the file, so nothing is pending a save.
            currentFileKM = fileName;
            consistencyFileKM = true;
            tbKeyMngmnt.Text = Path.GetFileName(fileName);
            cbKeyMngmnt.Items.Clear();
            cbKeyMngmnt.Items.AddRange(entries.ToArray());
            // Clears the display first; with no entries it stays cleared, otherwise the selection
            // below refreshes it.
            ShowKeyPair(null);
            btnKeyMngmngSave.Enabled = true;
            tbKeyMngmntAdd.Enabled = true;
            btnKeyMngmntExportAll.Enabled = true;
            if (cbKeyMngmnt.Items.Count > 0)
                cbKeyMngmnt.SelectedIndex = 0;
        }

        private void DecryptAndParseKeysFile(string fileName)
        {
            parseKeysConfig(fileName, true);
        }

        private static byte[] HexToBytes(string hex)
        {
            // Two hex digits per byte, e.g. "0A1f" gives { 0x0A, 0x1F }.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(hex.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);
            return bytes;
        }

        /// <summary>
        /// Writes all entries to the loaded file (encrypted again for a .mate file). 0 = saved.
        /// </summary>
        private int saveKeysConfig()
        {
            StringBuilder text = new StringBuilder();
            // Lines end in "\n" only, which parseKeysConfig accepts when reading back.
            foreach (KeyPair kp in cbKeyMngmnt.Items)
                text.Append(kp.Name + ";" + kp.Key.ToHexString() + ";" + kp.Nonce.ToHexString() + "\n");
            byte[] data = Encoding.UTF8.GetBytes(text.ToString());
            try
            {
                // Protection is chosen by ".mate" anywhere in the path, not only in the extension.
                if (currentFileKM.Contains(".mate"))
                    data = ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
                File.WriteAllBytes(currentFileKM, data);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not save the keys config file!\n" + ex.Message, "Save keys config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // consistencyFileKM keeps its value on failure, so unsaved changes stay flagged.
                return 1;
            }
            consistencyFileKM = true;
            return 0;
        }

        private void KeysChanged()
        {
            // The return value is ignored here; saveKeysConfig has already shown any error.
            if (cbKeyMngmntAutosafe.Checked)
                saveKeysConfig();
            else
                consistencyFileKM = false;
        }

        private void ShowKeyPair(KeyPair kp)
        {
            // Set before UpdateEncryptButton runs at the end of this method.
            KeyAvailable = kp != null;
            lbKeyMngmntName.Text = KeyAvailable ? kp.Name : "---";
            if (!KeyAvailable)
            {
                tbKeyMngmntKey.Text = "";
                tbKeyMngmntNonce.Text = "";
            }
            else if (cbKeyMngmntShow32Rep.Checked)
            {
                tbKeyMngmntKey.Text = string.Join(" ", kp.Key.ToHexString32Rep());
                tbKeyMngmntNonce.Text = string.Join(" ", kp.Nonce.ToHexString32Rep());
            }
            else
            {
                tbKeyMngmntKey.Text = kp.Key.ToHexString();
                tbKeyMngmntNonce.Text = kp.Nonce.ToHexString();
            }
            btnKeyMngmntExport.Enabled = KeyAvailable;
            btnKeyMngmntRemove.Enabled = KeyAvailable;
            UpdateEncryptButton();
        }

        private void cbKeyMngmnt_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowKeyPair((KeyPair)cbKeyMngmnt.SelectedItem);
        }

        private void cbKeyMngmntShow32Rep_CheckedChanged(object sender, EventArgs e)
        {
            ShowKeyPair((KeyPair)cbKeyMngmnt.SelectedItem);
        }

        private void tbKeyMngmntAdd_KeyUp(object sender, KeyEventArgs e)
        {
            btnKeyMngmntAdd.Enabled = tbKeyMngmntAdd.Text != "";
            // Enter adds an entry only when the name box is not empty.
            if (e.KeyCode == Keys.Enter && btnKeyMngmntAdd.Enabled)
                btnKeyMngmntAdd_Click(sender, e);
        }

        private void btnKeyMngmntAdd_Click(object sender, EventArgs e)
        {
            // These sizes match the key and nonce lengths parseKeysConfig demands on reload.
            byte[] key = new byte[16];
            byte[] nonce = new byte[12];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(key);
                rng.GetBytes(nonce);
            }
            // Items.Add returns the new index; selecting it raises SelectedIndexChanged, which
            // shows the new pair.
            cbKeyMngmnt.SelectedIndex = cbKeyMngmnt.Items.Add(new KeyPair(tbKeyMngmntAdd.Text, key, nonce));
            tbKeyMngmntAdd.Text = "";
            btnKeyMngmntAdd.Enabled = false;
            KeysChanged();
        }

        private void btnKeyMngmntRemove_Click(object sender, EventArgs e)
        {
            // The Remove button is enabled only while a pair is shown, so SelectedIndex points at
            // an entry here.
            cbKeyMngmnt.Items.RemoveAt(cbKeyMngmnt.SelectedIndex);
            if (cbKeyMngmnt.Items.Count > 0)
                cbKeyMngmnt.SelectedIndex = 0;
            else
                ShowKeyPair(null);
            KeysChanged();
        }

        private void btnKeyMngmngSave_Click(object sender, EventArgs e)
        {
            if (saveKeysConfig() == 0)
                MessageBox.Show("File saved successfully.", "Save keys config", MessageBoxButtons.OK);
        }

        private void btnKeyMngmntExport_Click(object sender, EventArgs e)
        {
            // Index 0 marks the one exported entry as active.
            ExportKeys(new KeyPair[] { (KeyPair)cbKeyMngmnt.SelectedItem }, 0);
        }

        private void btnKeyMngmntExportAll_Click(object sender, EventArgs e)
        {
            KeyPair[] entries = new KeyPair[cbKeyMngmnt.Items.Count];
            cbKeyMngmnt.Items.CopyTo(entries, 0);
            // With the box unchecked, -1 matches no index, so every entry is written with 0.
            ExportKeys(entries, cbKeyMngmntExport.Checked ? cbKeyMngmnt.SelectedIndex : -1);
        }

        /// <summary>
        /// Writes the entries as a C header the user names; the entry at index active is set 1.
        /// </summary>
        private void ExportKeys(KeyPair[] entries, int active)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "C header files (*.h)|*.h|All files (*.*)|*.*";
            dialog.DefaultExt = "h";
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            // new StreamWriter(path) overwrites an existing file.
            using (StreamWriter sw = new StreamWriter(dialog.FileName))
            {
                sw.WriteHeader();
                for (int i = 0; i < entries.Length; i++)
                {
                    // The first entry opens the chain with "if" and the rest use "elif"; only the
                    // entry at index active gets 1.
                    sw.WriteIf(i == 0 ? "if" : "elif", i == active ? 1 : 0, entries[i].Name);
                    sw.WriteKeyPair(entries[i]);
                }
                sw.WriteEndif();
            }
        }

        private void btnKeyMngmntEncrypt_Click(object sender, EventArgs e)
        {
            // The caption only picks which state is recorded, since the XOR below is the same in
            // both directions.
            KeyMngmntEncrypt(btnKeyMngmntEncrypt.Text == "Encrypt");
        }

        /// <summary>
        /// AES-128 in counter mode over the pages FlashPageBase..FlashPageEnd of FileBuffer. The
        /// counter block is the nonce followed by a big-endian block counter that starts at 0 at
        /// the first byte of page FlashPageBase. Encryption and decryption are the same operation.
        /// </summary>
        private void KeyMngmntEncrypt(bool encrypt)
        {
            KeyPair kp = (KeyPair)cbKeyMngmnt.SelectedItem;
            if (kp == null)
                return;     // factory mode loads a bootloader image before any key is chosen
            // Example: FlashPageBase 2 and FlashPageEnd 3 give start 4096 and length 4096, so 256
            // counter blocks numbered 0 to 255.
            int start = (int)FlashPageBase * PAGE_LENGTH;
            int length = (int)(FlashPageEnd - FlashPageBase + 1) * PAGE_LENGTH;
            byte[] counters = new byte[length];
            // PAGE_LENGTH is a multiple of 16, so length / 16 blocks cover every byte. Block 1 is
            // the nonce followed by 00 00 00 01, block 256 by 00 00 01 00.
            for (int block = 0; block < length / 16; block++)
            {
                Array.Copy(kp.Nonce, 0, counters, block * 16, 12);
                counters[block * 16 + 12] = (byte)(block >> 24);
                counters[block * 16 + 13] = (byte)(block >> 16);
                counters[block * 16 + 14] = (byte)(block >> 8);
                counters[block * 16 + 15] = (byte)block;
            }
            using (Aes aes = Aes.Create())
            {
                // ECB without padding encrypts each 16-byte counter block on its own, which yields
                // the counter-mode keystream; the length must be a multiple of 16.
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = kp.Key;
                using (ICryptoTransform transform = aes.CreateEncryptor())
                {
                    // Encrypts the counter blocks in place, turning the array into the keystream.
                    transform.TransformBlock(counters, 0, length, counters, 0);
                }
            }
            for (int i = 0; i < length; i++)
                FileBuffer[start + i] ^= counters[i];

            // Only records the state for the button; the data change above does not depend on
            // encrypt.
            DataEncrypted = encrypt;
            UpdateEncryptButton();
        }
    }
}
