/*
 * Static helpers for hashing and hex work: an MD5 digest of a string as lowercase hex, 32-bit
 * shifts on numbers or hex text, and conversions between hex strings and byte arrays, including
 * byte-order reversal. The hToL helpers chain through HexStringToBytes, so their hex input must
 * have an even number of digits.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace GaldaDex.IntelliControl.Utilities
{
    public class Encording
    {
        /// <summary>
        /// MD5加密算法
        /// </summary>
        public static string GetMD5Encording(string str)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            //计算指定字节数组的哈希值
            byte[] byte1 = System.Text.Encoding.Default.GetBytes(str);
            byte[] byte2 = md5.ComputeHash(byte1);
            //创建 System.String 类的新实例
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            //将数字格式化为它的字符串表示形式
            for (int i = 0; i < byte2.Length; i++)
            {
                // Each of the 16 digest bytes becomes two lowercase digits, giving 32 characters;
                // byte 0x0A becomes "0a".
                sb.Append(byte2[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 移位。
        /// </summary>
        /// <param name="inputData">要移位的数据。</param>
        /// <param name="shiftLength">移动位数</param>
        /// <param name="shiftType">移动类型，1、右移；其它、左移。</param>
        /// <returns>移位后的数据</returns>
        public static uint Shift(uint inputData, int shiftLength, int shiftType)
        {
            uint shiftData;

            //右移
            if (shiftType == 1)
            {
                // For a uint, C# uses only the low five bits of shiftLength, so a shift of 32
                // leaves the value unchanged and a shift of 33 acts like 1.
                shiftData = inputData >> shiftLength;
            }
            //左移
            else
            {
                // Bits pushed past bit 31 are lost: 0x80000001 << 1 gives 0x00000002.
                shiftData = inputData << shiftLength;
            }
            //返回数据
            return shiftData;
        }

        /// <summary>
        /// 移位方法
        /// </summary>
        /// <param name="inputData">要移位的16进制数据,不分大小写。</param>
        /// <param name="shiftLength">移位长度。</param>
        /// <param name="shiftType">移位方式。1：右移，其它为左移。</param>
        /// <returns>移位后的数据。</returns>
        public static uint Shift(string inputData, int shiftLength, int shiftType)
        {
            // Convert throws on non-hex characters or on more than eight significant hex digits.
            uint inputData10 = System.Convert.ToUInt32(inputData, 16);  //转换成10进制。
            return Shift(inputData10, shiftLength, shiftType);
        }
        /// <summary>
        /// 移位方法
        /// </summary>
        /// <param name="inputData">要移位的16进制数据,不分大小写。</param>
        /// <param name="outputLength">输出数据的长度。</param>
        /// <param name="shiftLength">移位长度。</param>
        /// <param name="shiftType">移位方式。1：右移，其它为左移。</param>
        /// <returns>移位后的数据。</returns>
        public static string Shift(string inputData, int outputLength, int shiftLength, int shiftType)
        {
            // For outputLength 4 this builds "{0:X4}". X pads with zeros but never truncates, so
            // "0F" shifted left by 4 gives "00F0".
            string formatString = string.Format("{{0:X{0}}}", outputLength);
            return string.Format(formatString, Shift(inputData, shiftLength, shiftType));
        }

        /// <summary>
        /// 将十六进制字符串转换为字节
        /// </summary>
        /// <param name="HexString">十六进制字符串</param>
        public static byte[] HexStringToBytes(string HexString)
        {
            // Null or empty input gives null, not an empty array.
            if (HexString == null || HexString.Length == 0)
                return null;

            if ((HexString.Length % 2) != 0)
                throw new ArgumentOutOfRangeException("HexStringToByte");

            byte[] result = new byte[HexString.Length / 2];

            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(HexString.Substring(i * 2, 2), 16);

            return result;
        }
        /// <summary>
        /// 将16进制的字节数组，转换为十六进制的字符串
        /// </summary>
        /// <param name="data">16进制的字节数组</param>
        public static string BytesToHexString(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return null;
            }
            StringBuilder str = new StringBuilder();
            foreach (byte num in data)
            {
                str.AppendFormat("{0:X2}", num);
            }
            return str.ToString();
        }

        public static string hToL(byte[] data)
        {
            StringBuilder str = new StringBuilder();
            // Walks the bytes from last to first, which reverses their order: {0x12, 0x34} gives
            // "3412".
            for (int i = data.Length-1; i >= 0; i--)
            {
                str.AppendFormat("{0:X2}", data[i]);
            }
            return str.ToString();
        }
        public static string hToL(string hexString)
        {
            return hToL(HexStringToBytes(hexString));
        }
        public static byte[] hToLAsBytes(string hexString)
        {
            // "123456" becomes {0x12, 0x34, 0x56}, is reversed to "563412", and then converts back
            // to {0x56, 0x34, 0x12}.
            return HexStringToBytes(hToL(HexStringToBytes(hexString)));
        }
        public static byte[] hToLAsBytes(byte[] data)
        {
            return HexStringToBytes(hToL(data));
        }
    }
}
