namespace GaldaDex.IntelliControl.Utilities
{
    /// <summary>
    /// The frame checksum: CRC-8, polynomial 0x07, initial value 0x00.
    /// </summary>
    public class CrcCheck
    {
        /// <summary>
        /// The CRC of the bytes that the hex string spells, for example "010002"; 0 to 255.
        /// </summary>
        public static int CheckOutCRC(string hexString)
        {
            int crc = 0;
            foreach (byte b in Encording.HexStringToBytes(hexString))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 0x80) != 0 ? ((crc << 1) ^ 0x07) & 0xFF : (crc << 1) & 0xFF;
                }
            }
            return crc;
        }
    }
}
