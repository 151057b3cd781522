namespace FlashUpdateCortex
{
    /// <summary>
    /// Command codes of the ST USART bootloader (AN3155). INIT is handled by FlashCommand itself;
    /// GET_NORTADEX_VERSION and START_ST_BOOT are commands of the NORTADEX bootloader only.
    /// </summary>
    public enum FlashCmdNos : byte
    {
        GET = 0x00,
        GET_VERSION = 0x01,
        GET_ID = 0x02,
        GET_NORTADEX_VERSION = 0x05,
        START_ST_BOOT = 0x06,
        READ_MEMORY = 0x11,
        GO = 0x21,
        WRITE_MEMORY = 0x31,
        ERASE = 0x43,
        EXTENDED_ERASE = 0x44,
        WRITE_PROTECT = 0x63,
        WRITE_UNPROTECT = 0x73,
        INIT = 0x7F,
        READOUT_PROTECT = 0x82,
        READOUT_UNPROTECT = 0x92
    }

    /// <summary>
    /// Program the target device answers with.
    /// </summary>
    public enum CurrentProgram
    {
        Unknown,
        INF_BL,
        ST_BL,
        AP_FACT
    }
}
