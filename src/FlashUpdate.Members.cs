/*
 * Holds the shared state of the FlashUpdate form, including bootloader codes, flash layout,
 * buffers, chip data, image bounds and mode flags, together with start-up, logging and helper
 * methods. The constructor turns the command line into factoryMode and AutoMode. FlashUpdate_Load
 * opens the log, rejects more than two arguments, loads the configuration and, in AutoMode, passes
 * the port and BIN file to RunAutoMode. Log writes to one static append-mode file under a lock,
 * and Set_tbResult logs a bootloader answer and shows it in tbResult through Invoke.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using PIC_FlashInterface;

namespace FlashUpdateCortex
{
    public partial class FlashUpdate : Form
    {
        /* bootloader answers and commands */
        private const byte ACK = FlashCommandAnswer.ACK;
        private const byte NACK = FlashCommandAnswer.NACK;
        private const byte ERASE_MEMORY = (byte)FlashCmdNos.ERASE;
        private const byte EXT_ERASE_MEMORY = (byte)FlashCmdNos.EXTENDED_ERASE;

        /* flash layout */
        private const uint FLASH_START_ADDRESS = 0x08000000;
        /// <summary>
        /// Page n of the image starts at n * 2048 in FileBuffer, as KeyMngmntEncrypt computes it.
        /// </summary>
        private const int PAGE_LENGTH = 2048;
        private const int BLOCK_LENGTH = 256;
        private const int SHA256_LENGTH = 32;

        /* timing in ms */
        private const int WAIT_PER_REPEAT = 10;
        private const int AUTO_CLOSE_TIMEOUT = 3000;

        /* buffers */
        private byte[] FileBuffer = new byte[2 * 1024 * 1024];
        private byte[] HeaderBinFile = new byte[1024];
        private byte[] FlashData = new byte[PAGE_LENGTH];
        private byte[] RxArray = new byte[256];
        private byte[] CmdArray = new byte[8];

        /* chip info read by the bootloader commands */
        private byte BootloaderVersion;
        private byte EraseCommand;
        private ushort Identification;
        private bool Identification_Valid = false;
        private byte[] UniqueDeviceID = new byte[12];
        private byte[] OptionBytes = new byte[16];
        private byte[] NortadexBootloaderVersion = new byte[3];
        private int FlashMemorySize = 0;
        private uint UNIQUE_ID;
        private uint FLASH_SIZE_ADDRESS;
        private uint OPTIONBYTE_ADDRESS;
        private bool Success_GET;
        private bool Success_GET_VERSION;
        private bool Success_GET_ID;
        private bool Success_UNIQUE_ID;
        private bool Success_FLASH_SIZE;
        private bool Success_OPTIONBYTE;
        private CurrentProgram State = CurrentProgram.Unknown;

        /* parameters of the current bootloader command */
        private uint FlashAddress;
        private int NumberOfBytes;
        private byte FlashBlockNumber;
        private ushort FlashPageNumber;

        /* loaded image */
        private uint AddressStart;
        private uint AddressMax;
        /// <summary>
        /// Inclusive page range of the image that KeyMngmntEncrypt transforms.
        /// </summary>
        private uint FlashPageBase;
        private uint FlashPageEnd;
        private string DataType = "";
        private bool DataLoaded = false;
        /// <summary>
        /// Set by KeyMngmntEncrypt to the direction last applied.
        /// </summary>
        private bool DataEncrypted = false;
        private bool KeyAvailable = false;
        private string InitialDirectory = "";
        private string ProjectName = "";
        private Image ImgLocked = new Bitmap(16, 16);

        /* S19 placeholders for CRC and hash */
        private int Checksum_availlable = 0;
        private string S19CRCLine;
        private uint S19CRCAddress;
        private int S19CRCLineNumber;
        private string S19HASH;
        private string S19HASHLine1;
        private string S19HASHLine2;
        private uint S19HASHAddress1;
        private uint S19HASHAddress2;
        private int S19HASHLineNumber1;
        private int S19HASHLineNumber2;

        /* modes and interface to other processes */
        private bool AutoMode = false;
        private bool factoryMode = false;
        private int AppExitCode = 0;

        /* key management */
        private bool consistencyFileKM = true;
        /// <summary>
        /// Stays empty until parseKeysConfig loads a file.
        /// </summary>
        private string currentFileKM = "";

        /// <summary>
        /// Static so the static Log helpers can use it; it is null until FlashUpdate_Load runs, and
        /// Log does nothing while it is null.
        /// </summary>
        private static StreamWriter w;

        private string[] commandLine;

        public FlashUpdate(string[] args)
        {
            InitializeComponent();
            commandLine = args;
            // Only the single argument "factory" selects factoryMode; exactly two arguments mean
            // port and BIN file for AutoMode, and any other count of at most two starts the
            // interactive form.
            factoryMode = args.Length == 1 && args[0] == "factory";
            AutoMode = args.Length == 2;
        }

        private void FlashUpdate_Load(object sender, EventArgs e)
        {
            string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Appending keeps earlier runs, and AutoFlush writes each line to disk at once.
            w = new StreamWriter(Path.Combine(exePath, "FlashUpdateCortex.log"), true);
            w.AutoFlush = true;
            Log("---- Application Start ---");
            // Three or more arguments set the exit code and close the form before any
            // configuration is loaded.
            if (commandLine.Length > 2)
            {
                AppExitCode = (int)ExitCode.TooManyCommandLineArguments;
                Close();
                return;
            }

            LoadConfigFromXml();
            button6_Click(null, null);
            if (AutoMode)
                RunAutoMode(commandLine[0], commandLine[1]);
        }

        /// <summary>
        /// Programs the BIN file through the port without questions; ObserveThread sends GO and
        /// closes the form afterwards, FlashUpdate_FormClosing sets the exit code.
        /// </summary>
        private void RunAutoMode(string port, string binFile)
        {
            // Checked in order: no port at all, then an unknown port, then the BIN file; each
            // failure sets its exit code and falls through to Close.
            if (cbSerialPorts.Items.Count == 0)
                AppExitCode = (int)ExitCode.NoComPortAvialable;
            else if (!cbSerialPorts.Items.Contains(port))
                AppExitCode = (int)ExitCode.InvalidComPort;
            else
            {
                cbSerialPorts.SelectedItem = port;
                if (File.Exists(binFile))
                    LoadBinFile(binFile);
                // A missing file, or one after which DataLoaded is still false, ends with
                // ErrorOpenBinFile.
                if (DataLoaded)
                {
                    btnStartFlash_Click(null, null);
                    btnProgram_Click(null, null);
                    // Returns without Close so the form stays open while programming runs.
                    return;
                }
                AppExitCode = (int)ExitCode.ErrorOpenBinFile;
            }
            Close();
        }

        private static void Log(string text)
        {
            if (w == null)
                return;
            // The shared writer is locked because Set_tbResult, and so Log, may be called from any
            // thread.
            lock (w)
            {
                w.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + text);
            }
        }

        private static void LogSerialWrite(byte[] buffer, int offset, int count)
        {
            Log("TX: " + BitConverter.ToString(buffer, offset, count).Replace('-', ' '));
        }

        private static void LogSerialRead(byte[] buffer, int offset, int count)
        {
            Log("RX: " + BitConverter.ToString(buffer, offset, count).Replace('-', ' '));
        }

        /// <summary>
        /// Appends "action: result" to tbResult, from any thread.
        /// </summary>
        private void Set_tbResult(string action, byte result)
        {
            string answer;
            // 0x11 is shown as "Timeout"; any other unknown value is shown in hex, e.g. 5 as
            // "0x05".
            if (result == FlashCommandAnswer.ACK)
                answer = "ACK";
            else if (result == FlashCommandAnswer.NACK)
                answer = "NACK";
            else if (result == 0x11)
                answer = "Timeout";
            else
                answer = string.Format("0x{0:X2}", result);

            Log("Result: " + action + ": " + answer);
            // Invoke runs the update on the UI thread and blocks the caller until it is done.
            tbResult.Invoke(new MethodInvoker(delegate
            {
                tbResult.Text += action + ": " + answer + "\r\n";
                tbResult.SelectionStart = tbResult.Text.Length;
                tbResult.ScrollToCaret();
            }));
        }

        private static string ShortenPath(string path, int maxLength)
        {
            if (path.Length <= maxLength)
                return path;
            // Example: a 30-character path with maxLength 20 keeps 8 leading and 9 trailing
            // characters around "...", 20 characters in all.
            int head = (maxLength - 3) / 2;
            return path.Substring(0, head) + "..." + path.Substring(path.Length - (maxLength - 3 - head));
        }

        /// <summary>
        /// Reads an ASCII field of the BIN header up to its first zero byte.
        /// </summary>
        private static string ConvertByteArrayToString(byte[] buffer, int offset, int length)
        {
            // Example: offset 10, length 8 and a zero at 13 give the 3 characters at 10 to 12;
            // with no zero all 8 are taken.
            int end = Array.IndexOf(buffer, (byte)0, offset, length);
            return Encoding.ASCII.GetString(buffer, offset, (end < 0 ? offset + length : end) - offset);
        }

        private static byte[] ComputeSha256Hash(byte[] buffer, int offset, int count)
        {
            using (SHA256 sha = SHA256.Create())
            {
                return sha.ComputeHash(buffer, offset, count);
            }
        }

        private static string ComputeSha256HashFromFile(string fileName)
        {
            using (SHA256 sha = SHA256.Create())
            using (FileStream stream = File.OpenRead(fileName))
            {
                // 64 lowercase hex digits without dashes.
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
