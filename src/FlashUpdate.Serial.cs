using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace FlashUpdateCortex
{
    public partial class FlashUpdate : Form
    {
        private void cbSerialPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            serialPortWire.Close();
            serialPortWire.PortName = cbSerialPorts.SelectedItem.ToString();
            try
            {
                serialPortWire.Open();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Could not open " + serialPortWire.PortName + "!\n" + ex.Message, "Serial port", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            Log("Serial port " + serialPortWire.PortName + " opened");
            // The control lines follow the boxes once the port is open.
            cB_RTS.Enabled = true;
            cB_DTR.Enabled = true;
            cB_RTS_CheckedChanged(null, null);
            cB_DTR_CheckedChanged(null, null);
        }

        private void SetPort(int baudRate, Parity parity, int readTimeout)
        {
            serialPortWire.BaudRate = baudRate;
            serialPortWire.Parity = parity;
            serialPortWire.ReadTimeout = readTimeout;
        }

        /// <summary>
        /// 19200 baud 8N1, the application's ASCII and LD protocol.
        /// </summary>
        private void SetPortTo19200(int readTimeout)
        {
            SetPort(19200, Parity.None, readTimeout);
        }

        /// <summary>
        /// 115200 baud 8N1, the application's LD protocol at the higher rate.
        /// </summary>
        private void SetPortTo115kForLDProtocol(int readTimeout)
        {
            SetPort(115200, Parity.None, readTimeout);
        }

        /// <summary>
        /// 8E1 for the bootloader: 115200 baud, or 19200 while the 19200 baud mode is on.
        /// A readTimeout of -1 means no timeout.
        /// </summary>
        private void SetPortForBootloader(int readTimeout)
        {
            SetPort(set19200ModeToolStripMenuItem.Checked ? 19200 : 115200, Parity.Even, readTimeout);
        }

        /// <summary>
        /// Sends the LD read of command 2619 (0x05, count, 0x01, command, CRC). Returns 2 when a
        /// reply frame with a valid CRC comes back, else res.
        /// </summary>
        private byte LD_Detection(byte res, byte[] buffer)
        {
            buffer[0] = 0x05;
            buffer[1] = 0x04;
            buffer[2] = 0x01;
            buffer[3] = 0x0A;
            buffer[4] = 0x3B;
            buffer[5] = Program.CalculateCRC(buffer, 0, 5);
            serialPortWire.DiscardInBuffer();
            serialPortWire.Write(buffer, 0, 6);
            LogSerialWrite(buffer, 0, 6);
            try
            {
                int nRead = 0;
                while (nRead < 2 || nRead < buffer[1] + 2)
                    nRead += serialPortWire.Read(buffer, nRead, (nRead < 2 ? 2 : buffer[1] + 2) - nRead);
                LogSerialRead(buffer, 0, nRead);
                if (buffer[0] == 0x05 && buffer[nRead - 1] == Program.CalculateCRC(buffer, 0, nRead - 1))
                    return 2;
            }
            catch { }
            return res;
        }

        private void btnStartFlash_Click(object sender, EventArgs e)
        {
            Log("btl_Click: " + btnStartFlash.Text);
            setFlashMode0x5555ToolStripMenuItem_Click(sender, e);
        }
    }
}
