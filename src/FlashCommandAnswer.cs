namespace PIC_FlashInterface
{
    /// <summary>
    /// Answer bytes of the bootloader that Set_tbResult names.
    /// </summary>
    public static class FlashCommandAnswer
    {
        public const byte ACK = 0x79;
        public const byte NACK = 0x1F;
    }
}
