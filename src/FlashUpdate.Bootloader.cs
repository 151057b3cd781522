using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace FlashUpdateCortex
{
    //##########################################################################
    //##########################################################################
    //##########################################################################
    public partial class FlashUpdate : Form
    {
        private static List<ManufacturerEntry> ManufacturerList = new List<ManufacturerEntry>();
        public static List<DeviceEntry> DeviceList = new List<DeviceEntry>();

        enum ReadConfigStates
        {
            UNKNOWN,
            WRONG_CONFIG_FILE,
            ERR_MANUFACTURER_LIST,
            ERR_DEVICE_LIST,
            OK
        }
        enum ListInitSteps
        {
            NO_LIST,
            FOUND_LIST,
            ADDED_FIRST_ENTRY,
            LIST_OK,
        }

        private enum ExitCode
        {
            NoError = 0,
            NoComPortAvialable = 1,
            InvalidComPort = 2,
            ErrorOpenBinFile = 3,
            InitFailed = 4,
            InitFailedReadProtected = 5,
            InitFlashError = 6,
            ProgErrror = 7,
            CouldNotStartFlashMode = 8,
            TooManyCommandLineArguments = 9
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public byte FlashInitInfo()
        {

            // Identification_Valid is cleared so that the next FlashCommand call that is not INIT
            // recomputes the addresses from the Identification read here.
            serialPortWire.ReadTimeout = 1000;
            Identification_Valid = false;

            // Every step must answer with ACK (0x79). The first non-ACK code is returned
            // unchanged, so callers can tell a sync failure (0x11) from a NACK (0x1F).
            byte byInitRetVal = FlashSendInit();
            if (byInitRetVal != ACK)
            {
                return byInitRetVal;
            }
            //--> ist im Bootloader enthalten --> OK
            //
            //Command: GET(0x00)
            //Response: ACK | N + 1InformationBytes | ACK
            //N + 1 information bytes are sent by the bootloader :
            //-  The first byte contains the version value in hexadecimal(current value is 0x10, 0x22 or 0x31 for the latest version)
            //- The following bytes give the supported commands codes.
            //These code values must not be used by the host to send commands to the bootloader(they might correspond
            //to other functions of the memory such as a write - protected area).
            byInitRetVal = FlashSendCommand(FlashCmdNos.GET);
            if (byInitRetVal != ACK)
            {
                return byInitRetVal;
            }

            // Only these bootloader versions are accepted, and any other returns 0x80.
            // EraseCommand must be 0x43 or 0x44 from the GET parse, otherwise 0x81 is returned.
            if (BootloaderVersion != 0x22 && BootloaderVersion != 0x30 && BootloaderVersion != 0x31 && BootloaderVersion != 0x32 && BootloaderVersion != 0x33 && BootloaderVersion != 0x91)   //0x22 oder 0x31 für STM32
            {
                return 0x80;
            }
            if (EraseCommand != ERASE_MEMORY && EraseCommand != EXT_ERASE_MEMORY)
            {
                return 0x81;
            }

            //Command: GET VERSION & READ PROTECTION STATUS(0x01)
            //Response: ACK | bootloader version, optional protection status | ACK
            //      Value reported in hexadecimal: Bootloader version, 0x10, 0x22 or 0x31(for the latest version)
            //      Protection status:
            //          0x00 - if read protection is enabled and write protection is disabled
            //          0x01 - if both read and write protections are enabled
            //          0x02 - if neither read nor write protection is enabled
            byInitRetVal = FlashSendCommand(FlashCmdNos.GET_VERSION);
            if (byInitRetVal != ACK)
            {
                return byInitRetVal;
            }


            //Command: GET ID(0x02)
            //Response: ACK | NUMBER OF BYTES | PRODUCT ID | ACK
            //Response consists of the number of bytes in the PID minus 1 (0x01), followed by the PID on two
            //bytes(0x0410 for this product), followed by the ACK byte.
            byInitRetVal = FlashSendCommand(FlashCmdNos.GET_ID);
            if (byInitRetVal != ACK)
            {
                return byInitRetVal;
            }

            return byInitRetVal;
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public bool SelectAdresses(ushort Identification)
        {
            // Product IDs 0x411 and 0x419 use one address map, and every other ID falls back to
            // the default. An unknown or unread ID therefore never fails, and Identification_Valid
            // is always set.
            switch (Identification)
            {
                case 0x411:
                    {
                        UNIQUE_ID = 0x1FFF7A10;
                        FLASH_SIZE_ADDRESS = 0x1FFF7A22;
                        OPTIONBYTE_ADDRESS = 0x1FFFC000;
                        break;
                    }
                case 0x419:
                    {
                        UNIQUE_ID = 0x1FFF7A10;
                        FLASH_SIZE_ADDRESS = 0x1FFF7A22;
                        OPTIONBYTE_ADDRESS = 0x1FFFC000;
                        break;
                    }
                default:
                    {
                        UNIQUE_ID = 0x1FFFF7E8;
                        FLASH_SIZE_ADDRESS = 0x1FFFF7E0;
                        OPTIONBYTE_ADDRESS = 0x1FFFF800;
                        break;
                    }
            }

            Identification_Valid = true;
            return true;
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public byte FlashCommand(FlashCmdNos Cmd)
        {
            byte EndValue;

            // INIT runs every step even if one fails, recording each result in its Success flag.
            // EndValue ends up holding the result of the last step that ran.
            if (Cmd == FlashCmdNos.INIT)
            {
                Success_GET = false;
                Success_GET_VERSION = false;
                Success_GET_ID = false;
                Success_UNIQUE_ID = false;
                Success_FLASH_SIZE = false;
                Success_OPTIONBYTE = false;
                serialPortWire.ReadTimeout = 1000;
                EndValue = FlashSendInit();
                if (EndValue != ACK)
                {
                    return (EndValue);
                }
                Thread.Sleep(WAIT_PER_REPEAT);
                //Command: GET(0x00)
                //Response: ACK | N + 1InformationBytes | ACK
                //N + 1 information bytes are sent by the bootloader :
                //-  The first byte contains the version value in hexadecimal(current value is 0x09 or 0x22 for the latest version)
                //- The following bytes give the supported commands codes.
                //These code values must not be used by the host to send commands to the bootloader(they might correspond
                //to other functions of the memory such as a write - protected area).
                EndValue = FlashSendCommand(FlashCmdNos.GET);             //Check Version of FLASH-Loader 
                if (EndValue == ACK)
                {
                    Success_GET = true;
                }
                Thread.Sleep(WAIT_PER_REPEAT);
                //Command: GET VERSION & READ PROTECTION STATUS(0x01)
                //Response: ACK | bootloader version, optional protection status | ACK
                //      Value reported in hexadecimal: Bootloader version, 0x09 or 0x22(for the latest version)
                //      Protection status:
                //          0x00 - if read protection is enabled and write protection is disabled
                //          0x01 - if both read and write protections are enabled
                //          0x02 - if neither read nor write protection is enabled
                EndValue = FlashSendCommand(FlashCmdNos.GET_VERSION);        //Returns the bootloader version and the Read Protection status of the Flash memory.
                if (EndValue == ACK)
                {
                    Success_GET_VERSION = true;
                }
                Thread.Sleep(WAIT_PER_REPEAT);
                //Command: GET ID(0x02)
                //Response: ACK | NUMBER OF BYTES | PRODUCT ID | ACK
                //Response consists of the number of bytes in the PID minus 1 (0x01), followed by the PID on two
                //bytes(0x0410 for this product), followed by the ACK byte.
                EndValue = FlashSendCommand(FlashCmdNos.GET_ID);              //Provide the product ID, the second byte of the data buffer is the Least Significant Byte of the product ID.
                if (EndValue == ACK)
                {
                    Success_GET_ID = true;
                }
                Thread.Sleep(WAIT_PER_REPEAT);
                // This must follow GET_ID so the addresses match the chip just identified. If
                // GET_ID failed, the previous Identification is used.
                SelectAdresses(Identification);
                //Read Memory(0x11)
                FlashAddress = UNIQUE_ID;
                NumberOfBytes = 12;                         //Anzahl der Bytes N der UNIQUE_ID = 0x0C = 12
                EndValue = FlashSendCommand(FlashCmdNos.READ_MEMORY);                //96bit unique ID of the device (96 Bits --> 12 Bytes)
                if (EndValue == ACK)
                {
                    Array.Copy(RxArray, UniqueDeviceID, NumberOfBytes);
                    Success_UNIQUE_ID = true;
                }
                FlashAddress = FLASH_SIZE_ADDRESS;
                NumberOfBytes = 2;
                EndValue = FlashSendCommand(FlashCmdNos.READ_MEMORY);
                if (EndValue == ACK)
                {
                    // The flash size is little-endian. For example, bytes 0x40 0x00 give 64.
                    FlashMemorySize = RxArray[1] * 256 + RxArray[0];
                    textBox1.Invoke((MethodInvoker)(() =>
                    {
                        if (textBox1.Text != "")
                        {
                            ShowFlashSizeInOverview();
                        }
                    }));
                    Success_FLASH_SIZE = true;
                }
                FlashAddress = OPTIONBYTE_ADDRESS;
                NumberOfBytes = 16;
                EndValue = FlashSendCommand(FlashCmdNos.READ_MEMORY);
                if (EndValue == ACK)
                {
                    State = CurrentProgram.INF_BL;
                    Array.Copy(RxArray, OptionBytes, NumberOfBytes);
                    Success_OPTIONBYTE = true;
                    // A chip that also answers this command gets past INF_BL. A NACK of 0x1F on
                    // the option-byte read or on this command sets ST_BL.
                    EndValue = FlashSendCommand(FlashCmdNos.GET_NORTADEX_VERSION);
                }
                if (EndValue == NACK)
                {
                    State = CurrentProgram.ST_BL;
                }
            }
            else
            {
                // For all commands other than INIT, FlashAddress and NumberOfBytes are preset to
                // the unique-ID read. A READ_MEMORY issued through here therefore reads those 12
                // bytes.
                if (Identification_Valid == false)
                {
                    SelectAdresses(Identification);
                }
                //Read Memory(0x11)
                FlashAddress = UNIQUE_ID;
                NumberOfBytes = 12;
                EndValue = FlashSendCommand(Cmd);
            }

            return EndValue;
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public byte FlashReadPage(ushort PageNumber)
        {
            byte EndValue = 0;

            //init Flash BLOCK

            for (int i = 0; i < 8; i++)
            {
                FlashBlockNumber = (byte)i;
                // Each page is 2048 bytes, read as eight 256-byte blocks. For example, page 3,
                // block 2 is at FLASH_START_ADDRESS + 6144 + 512. FlashBlockNumber also selects
                // where each block lands in FlashData.
                FlashAddress = FLASH_START_ADDRESS + (uint)PageNumber * PAGE_LENGTH + (uint)FlashBlockNumber * BLOCK_LENGTH;
                NumberOfBytes = BLOCK_LENGTH;
                EndValue = FlashSendCommand(FlashCmdNos.READ_MEMORY);           //F0302K : Start address: 0x08000000; Length per block 256 Bytes; Concatenated 8 Blocks --> Page 2048 Bytes
                // The loop stops at the first block without an ACK, so FlashData may be only
                // partly filled.
                if (EndValue != ACK)
                {
                    return EndValue;
                }
            }
            return EndValue;
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public byte FlashErasePage(ushort PageNumber)
        {
            //init Flash PAGE

            FlashPageNumber = PageNumber;
            // Plain erase takes a one-byte page number, so only pages up to 255 can be reached.
            return FlashSendCommand(FlashCmdNos.ERASE);
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public byte FlashExtendedErasePage(ushort PageNumber)
        {
            //init Flash PAGE

            FlashPageNumber = PageNumber;
            return FlashSendCommand(FlashCmdNos.EXTENDED_ERASE);                     //F0302K : Start address: 0x08000000; Length per page 2048 Bytes
        }

        //#########################################################################################################################
        //#########################################################################################################################
        //#########################################################################################################################

        public byte FlashWritePage(ushort PageNumber)
        {
            byte EndValue = 0;
            for (int i = 0; i < 8; i++)
            {
                FlashBlockNumber = (byte)i;
                // The same layout is used for writing: block i comes from FlashData[i * 256 .. i *
                // 256 + 255]. FlashData must hold the whole page before this loop starts.
                FlashAddress = FLASH_START_ADDRESS + (uint)PageNumber * PAGE_LENGTH + (uint)FlashBlockNumber * BLOCK_LENGTH;
                NumberOfBytes = BLOCK_LENGTH;
                EndValue = FlashSendCommand(FlashCmdNos.WRITE_MEMORY);          //F0302K : Start address: 0x08000000; Length per block 256 Bytes; Concatenated 8 Blocks --> Page 2048 Bytes
                if (EndValue != ACK)
                {
                    return EndValue;
                }
            }
            return EndValue;
        }

        //#######################################################################################################################
        //#######################################################################################################################
        //#######################################################################################################################

        private void DiscardSerialBuffer()
        {
            // The short pause lets late bytes arrive before they are discarded. The second discard
            // catches anything that came in between.
            Thread.Sleep(5); //sleep 5ms

            serialPortWire.DiscardInBuffer();
            if (serialPortWire.BytesToRead > 0)
            {
                serialPortWire.DiscardInBuffer();
            }
        }

        //########################################################################
        //########################################################################
        //########################################################################

        private byte FlashSendInit()
        {
            int ReadBytes;
            byte[] InitArray = new byte[1];
            InitArray[0] = (byte)FlashCmdNos.INIT;

            // Stale input is dropped first so that the byte read next is the reply to this 0x7F.
            DiscardSerialBuffer();
            RxArray[0] = 0;
            serialPortWire.Write(InitArray, 0, 1);                              //sendet INIT-Wert an die MCU

            LogSerialWrite(InitArray, 0, 1);

            try
            {
                ReadBytes = serialPortWire.Read(RxArray, 0, 1);
                LogSerialRead(RxArray, 0, ReadBytes);
            }
            catch    //War der Aufruf erfolglos, wird ein erneuter Init gesendet
            {
                // After a timeout, 0x7F is sent once more and the second read below waits for its
                // reply.
                serialPortWire.Write(InitArray, 0, 1);
                LogSerialWrite(InitArray, 0, 1);
            }


            // Both ACK and NACK count as success here. A bootloader that is already synced answers
            // a repeated 0x7F with NACK.
            if (RxArray[0] == ACK || RxArray[0] == NACK)
            {
                return ACK;
            }

            try
            {
                ReadBytes = serialPortWire.Read(RxArray, 0, 1);   // 1 Byte erwartet
                LogSerialRead(RxArray, 0, ReadBytes);
            }
            catch
            {
                return 0x11;
            }

            if (RxArray[0] == ACK || RxArray[0] == NACK)
            {
                return ACK;
            }

            return 0x11;

        }

        //#######################################################################################################
        //#######################################################################################################
        //#######################################################################################################

        private byte FlashReadBytes(int NumberOfBytes, int ReadTimeout)
        {
            int i = 0;
            byte ReadBytes;
            try
            {
                // This polls in WAIT_PER_REPEAT steps until the full count is buffered, or returns
                // the timeout code 0x11 once the elapsed steps reach ReadTimeout. For example, a 5
                // ms timeout with 10 ms steps gives up after a single sleep.
                while (serialPortWire.BytesToRead < NumberOfBytes)
                {
                    Thread.Sleep(WAIT_PER_REPEAT); //sleep 10ms
                    i++;
                    if ((i * WAIT_PER_REPEAT) >= ReadTimeout) return 0x11;
                }
            }
            catch
            {

            }

            try
            {
                if (NumberOfBytes == BLOCK_LENGTH)
                {
                    int bytes = serialPortWire.Read(FlashData, FlashBlockNumber * BLOCK_LENGTH, NumberOfBytes);
                    LogSerialRead(FlashData, FlashBlockNumber * BLOCK_LENGTH, bytes);
                }
                else
                {
                    int bytes = serialPortWire.Read(RxArray, 0, NumberOfBytes);
                    LogSerialRead(RxArray, 0, bytes);
                    if (bytes != NumberOfBytes)
                    {
                        // If a single byte was requested but more arrived, the first byte is taken
                        // as the response.
                        if ((NumberOfBytes == 1) && (bytes > 1))   //MCU verlängert die ACK - Antwort
                        {
                            return RxArray[0];     //1. Response Byte
                        }
                        return 0x11;
                    }
                }
            }
            catch
            {
                return 0x11;
            }
            if (NumberOfBytes == 1)
            {
                ReadBytes = RxArray[0];
            }
            else
            {
                // For multi-byte reads, success is reported as ACK (0x79). The data itself is left
                // in RxArray or FlashData.
                ReadBytes = ACK;
            }
            return ReadBytes;
        }

        //#######################################################################################################
        //#######################################################################################################
        //#######################################################################################################

        private byte FlashSyncCom()
        {
            int i = 0;
            CmdArray[0] = (byte)FlashCmdNos.INIT;
            DiscardSerialBuffer();
            // This sends up to 65 single 0x7F sync bytes with a short wait after each, until the
            // chip answers ACK or NACK. Either answer counts as back in sync, and the input buffer
            // is emptied so stale bytes do not shift later replies.
            while (i < 65)
            {
                serialPortWire.Write(CmdArray, 0, 1);
                byte ret = FlashReadBytes(1, 5);
                if (ret != 0x11)
                {
                    if ((RxArray[0] == NACK) || (RxArray[0] == ACK))
                    {
                        DiscardSerialBuffer();
                        return ACK;
                    }
                }
                i++;
            }
            DiscardSerialBuffer();
            // 0x1F is returned after all attempts fail, so callers see it as a NACK-like result.
            return NACK;        //Bootloader wieder auf Anfang und wartet auf INIT
        }

        //#######################################################################################################
        //#######################################################################################################
        //#######################################################################################################


        private byte FlashSendCommand(FlashCmdNos Cmd)
        {
            byte return_value;
            CmdArray[0] = (byte)Cmd;
            // The bootloader accepts a command only as the command byte followed by its bitwise
            // complement, so each code goes out as a pair such as 0x11, 0xEE.
            CmdArray[1] = (byte)(CmdArray[0] ^ 0xFF);        // bitwise complement of the command byte

            DiscardSerialBuffer();
            serialPortWire.Write(CmdArray, 0, 2);          //check welcher Bootloader drauf steckt 

            RxArray[0] = 0;
            // The first reply to every command is read before the switch below. 0x79 is the ACK
            // and 0x1F is the NACK, so a NACK returns at once and no case-specific bytes are read.
            return_value = FlashReadBytes(1, 2000);
            LogSerialWrite(CmdArray, 0, 2);

            if (return_value == NACK)                               //Check SYNC with FLASH BOOTLOADER on Systems
            {
                return return_value;
            }

            switch (Cmd)
            {
                case FlashCmdNos.GET://command Get
                    return_value = FlashReadBytes(1, 2000);             //über 500ms geht GET nicht mehr
                    // The first byte after the ACK is N, the number of information bytes minus
                    // one. The guard keeps the follow-up read small, and anything not below 22,
                    // including a 0x79 or 0x1F status code, skips the parse.
                    if (return_value < 22)
                    {
                        // N + 1 information bytes plus the closing ACK gives N + 2 bytes. For
                        // example, N = 11 means 13 bytes are read, and RxArray[0] then holds the
                        // version.
                        byte x = (byte)(RxArray[0] + 2);
                        return_value = FlashReadBytes(x, 2000);
                        if (return_value == ACK)
                        {
                            BootloaderVersion = RxArray[0];     //Version des Flash Bootloader (z.B. 0x22)
                            EraseCommand = 0;
                            // RxArray[0] holds the version, so the command codes start at index 1.
                            // The first erase code found wins, and EraseCommand stays 0 if neither
                            // appears.
                            for (int i = 0; i < x - 2; i++)
                            {
                                if (RxArray[i + 1] == ERASE_MEMORY || RxArray[i + 1] == EXT_ERASE_MEMORY) //0x43 oder 0x44
                                {
                                    EraseCommand = RxArray[i + 1];
                                    break;
                                }
                            }
                        }
                    }
                    break;
                case FlashCmdNos.GET_VERSION:
                    return_value = FlashReadBytes(4, 2000);
                    if (return_value == ACK)
                    {
                        BootloaderVersion = RxArray[0];
                    }
                    break;

                case FlashCmdNos.GET_NORTADEX_VERSION:
                    return_value = FlashReadBytes(4, 500);
                    if (return_value == ACK)
                    {
                        NortadexBootloaderVersion[0] = RxArray[0];
                        NortadexBootloaderVersion[1] = RxArray[1];
                        NortadexBootloaderVersion[2] = RxArray[2];
                    }
                    else
                    {   // Timeout
                        NortadexBootloaderVersion[0] = 0;
                        NortadexBootloaderVersion[1] = 0;
                        NortadexBootloaderVersion[2] = 0;
                        return_value = FlashSyncCom();
                    }
                    break;


                case FlashCmdNos.GET_ID:

                    return_value = FlashReadBytes(4, 2000);

                    if (return_value == ACK)
                    {
                        // RxArray[0] is the length byte, so the product ID is big-endian in
                        // RxArray[1..2]. For example, 0x04 0x10 gives 0x0410.
                        Identification = (ushort)(RxArray[1] * 256 + RxArray[2]);       //Header--> Anzahl Byte; ID = Anzahl Byte + 1

                        LogSerialRead(new byte[] { (byte)(Identification / 256), (byte)(Identification % 256) }, 0, 2);
                    }
                    break;

                case FlashCmdNos.READ_MEMORY:
                    // The address goes out big-endian because Array.Reverse flips the
                    // little-endian BitConverter bytes. A fifth byte holds the XOR of the four
                    // address bytes as the checksum.
                    Array.Copy(BitConverter.GetBytes(FlashAddress), CmdArray, 4);
                    Array.Reverse(CmdArray, 0, 4);
                    CmdArray[4] = (byte)(CmdArray[0] ^ CmdArray[1] ^ CmdArray[2] ^ CmdArray[3]);
                    serialPortWire.Write(CmdArray, 0, 5);
                    LogSerialWrite(CmdArray, 0, 5);
                    return_value = FlashReadBytes(1, 2000);            //1 Antwort: ACK or NACK
                    if (return_value != ACK)
                    {
                        return return_value;
                    }
                    // The length is sent as N - 1 with its complement, so NumberOfBytes must be 1
                    // to 256. For example, 256 is sent as 0xFF 0x00. A value of 0 would wrap to
                    // 0xFF.
                    CmdArray[0] = (byte)(NumberOfBytes - 1);             //number of bytes - 1
                    CmdArray[1] = (byte)(CmdArray[0] ^ 0xFF);
                    serialPortWire.Write(CmdArray, 0, 2);
                    LogSerialWrite(CmdArray, 0, 2);
                    return_value = FlashReadBytes(1, 2000);             //2. Antwort: Abfrage N-Bytes is ACK
                    if (return_value == ACK)
                    {
                        // When NumberOfBytes is 256, FlashReadBytes puts the data into FlashData
                        // at FlashBlockNumber * BLOCK_LENGTH. Any other count lands in RxArray, so callers
                        // must set FlashBlockNumber before a 256-byte read.
                        return_value = FlashReadBytes(NumberOfBytes, 2000);
                    }
                    break;

                case FlashCmdNos.GO:
                    // GO always jumps to FLASH_START_ADDRESS and overwrites FlashAddress, so any
                    // address a caller had set is lost.
                    FlashAddress = FLASH_START_ADDRESS;
                    Array.Copy(BitConverter.GetBytes(FlashAddress), CmdArray, 4);
                    Array.Reverse(CmdArray, 0, 4);
                    CmdArray[4] = (byte)(CmdArray[0] ^ CmdArray[1] ^ CmdArray[2] ^ CmdArray[3]);
                    serialPortWire.Write(CmdArray, 0, 5);
                    LogSerialWrite(CmdArray, 0, 5);

                    return_value = FlashReadBytes(1, 2000);
                    break;

                case FlashCmdNos.WRITE_MEMORY:
                    Array.Copy(BitConverter.GetBytes(FlashAddress), CmdArray, 4);
                    Array.Reverse(CmdArray, 0, 4);
                    //struct FlashAddress = 4 Bytes welches auf 5 Bytes mit der Checksum im 5.Byte erweitert wird                                                               
                    CmdArray[4] = (byte)(CmdArray[0] ^ CmdArray[1] ^ CmdArray[2] ^ CmdArray[3]);
                    DiscardSerialBuffer();
                    serialPortWire.Write(CmdArray, 0, 5);        //sende 5 Bytes FlashAddress (4 Bytes) + Checksum (1 Byte)
                    LogSerialWrite(CmdArray, 0, 5);
                    return_value = FlashReadBytes(1, 2000);             //1 Antwort: ACK or NACK
                    if (return_value != ACK)
                    {
                        return return_value;
                    }
                    // The length byte also seeds the checksum. The XOR below runs over N - 1 and
                    // all data bytes, in the order they are sent.
                    CmdArray[0] = (byte)(NumberOfBytes - 1);         //notwendige übertragene Anzahl der angeforderten Bytes = CmdArray[0] + 1
                    DiscardSerialBuffer();
                    serialPortWire.Write(CmdArray, 0, 1);        //sende 1 Byte (num_bytes-1)

                    LogSerialWrite(CmdArray, 0, 1);
                    for (int i = 0; i < NumberOfBytes; i++)          //berechnet die checksum mit einer XOR - Verknüpfung der Bytes
                    {
                        CmdArray[0] ^= FlashData[(FlashBlockNumber * BLOCK_LENGTH) + i];
                    }
                    serialPortWire.Write(FlashData, FlashBlockNumber * BLOCK_LENGTH, NumberOfBytes);        //sende N+1 Bytes
                    LogSerialWrite(FlashData, FlashBlockNumber * BLOCK_LENGTH, NumberOfBytes);
                    serialPortWire.Write(CmdArray, 0, 1);            //sende 1 Checksum-Byte (XOR Verknüpfung)
                    LogSerialWrite(CmdArray, 0, 1);
                    // The write ACK can take a long time because the chip programs the block
                    // before it answers, hence the 15 s timeout.
                    return_value = FlashReadBytes(1, 15000);            //1 Antwort (ACK / NACK) mit 15s Timeout


                    break;

                case FlashCmdNos.ERASE:
                    // The count byte is pages minus one, so 0 means a single page. Only the low
                    // byte of FlashPageNumber is sent, which limits this path to pages 0 to 255.
                    CmdArray[0] = 0x00;                                 //Anzahl der Pages - 1
                    CmdArray[1] = (byte)FlashPageNumber;
                    CmdArray[2] = (byte)(CmdArray[0] ^ CmdArray[1]);
                    serialPortWire.Write(CmdArray, 0, 3);
                    LogSerialWrite(CmdArray, 0, 3);
                    return_value = FlashReadBytes(1, 2000);
                    break;

                case FlashCmdNos.EXTENDED_ERASE:
                    // Extended erase uses a 2-byte count of 0 (one page) and a 2-byte page number.
                    // Only the low byte of the page is filled, and the checksum is the XOR of all
                    // four bytes.
                    CmdArray[0] = 0x00;
                    CmdArray[1] = 0x00;
                    CmdArray[2] = 0x00;
                    CmdArray[3] = (byte)FlashPageNumber;
                    CmdArray[4] = (byte)(CmdArray[0] ^ CmdArray[1] ^ CmdArray[2] ^ CmdArray[3]);

                    serialPortWire.Write(CmdArray, 0, 5);
                    LogSerialWrite(CmdArray, 0, 5);
                    return_value = FlashReadBytes(1, 2000);
                    break;

                case FlashCmdNos.WRITE_PROTECT:
                    return_value = NACK;
                    break;

                case FlashCmdNos.WRITE_UNPROTECT:
                    return_value = FlashReadBytes(1, 2000);
                    break;

                case FlashCmdNos.READOUT_PROTECT:
                    return_value = FlashReadBytes(1, 2000);
                    break;

                case FlashCmdNos.READOUT_UNPROTECT:
                    //ACK | ACK
                    //
                    //Note: * When the readout unprotection command is sent and executed,
                    //      * the bootloader will undo the effect of the protection and perform
                    //      a global erase of flash memory.This command releases the read protection for all types of erase commands
                    return_value = FlashReadBytes(1, 2000);

                    break;
                case FlashCmdNos.START_ST_BOOT:
                    return_value = FlashReadBytes(1, 2000);

                    break;

                default:
                    // 0x22 marks a command this switch does not handle. It differs from both ACK
                    // (0x79) and the timeout code (0x11).
                    return_value = 0x22;
                    break;
            }
            return return_value;
        }
    }
}
