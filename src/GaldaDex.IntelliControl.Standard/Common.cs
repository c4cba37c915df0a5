using System;
using System.Collections.Generic;
using System.Text;

namespace GaldaDex.IntelliControl.Standard
{
    public class Common
    {
        public const string StandardHomeHelperSmsContent = "请立即到我处解决问题！";
        public static string CONFIG_FILE_NAME = "ytl_config.xml";

        /// <summary>
        /// This resolves to the application's base directory when the class is first used, not the
        /// current working directory.
        /// </summary>
        public static string CONFIG_FILE_LOCATION = AppDomain.CurrentDomain.BaseDirectory;


        public const int supperSmsCenterConfigVersion = 1000306;

        /// <summary>
        /// Flag 1 gives only key 0, flag 2 gives only key 1, and flag 0 or any other value gives
        /// both. Each carrier keeps the same key in every list, so a stored key means the same
        /// carrier whatever the filter.
        /// </summary>
        public static Dictionary<int, string> CreateOperaterSource(int flag)
        {
            Dictionary<int, string> operaterSource = new Dictionary<int, string>();
            switch (flag)
            {
                case 0:
                    operaterSource.Add(0, "中国移动");
                    operaterSource.Add(1, "中国联通");
                    break;
                case 1:
                    operaterSource.Add(0, "中国移动");
                    break;
                case 2:
                    operaterSource.Add(1, "中国联通");
                    break;
                default:
                    operaterSource.Add(0, "中国移动");
                    operaterSource.Add(1, "中国联通");
                    break;
            }
            return operaterSource;
        }

        /// <summary>
        /// Keys run from 0 to 31 and act as stored indexes, so reordering or inserting entries
        /// changes what saved values mean.
        /// </summary>
        public static Dictionary<int, string> CreateLocationSource()
        {
            Dictionary<int, string> locationSource = new Dictionary<int, string>();
            locationSource.Add(0, "北京市");
            locationSource.Add(1, "天津市");
            locationSource.Add(2, "上海市");
            locationSource.Add(3, "重庆市");
            locationSource.Add(4, "河北省");
            locationSource.Add(5, "河南省");
            locationSource.Add(6, "云南省");
            locationSource.Add(7, "辽宁省");
            locationSource.Add(8, "黑龙江省");
            locationSource.Add(9, "湖南省");
            locationSource.Add(10, "新疆维吾尔");
            locationSource.Add(11, "江苏省");
            locationSource.Add(12, "浙江省");
            locationSource.Add(13, "江西省");
            locationSource.Add(14, "湖北省");
            locationSource.Add(15, "广西壮族");
            locationSource.Add(16, "甘肃省");
            locationSource.Add(17, "山西省");
            locationSource.Add(18, "内蒙古");
            locationSource.Add(19, "陕西省");
            locationSource.Add(20, "吉林省");
            locationSource.Add(21, "福建省");
            locationSource.Add(22, "贵州省");
            locationSource.Add(23, "广东省");
            locationSource.Add(24, "青海省");
            locationSource.Add(25, "西藏");
            locationSource.Add(26, "四川省");
            locationSource.Add(27, "宁夏回族");
            locationSource.Add(28, "海南省");
            locationSource.Add(29, "台湾省");
            locationSource.Add(30, "香港特别行政区");
            locationSource.Add(31, "澳门特别行政区");
            return locationSource;
        }
    }

    /// <summary>
    /// Builds frames of the form AA, header (command length and data length), header CRC, body
    /// (command and data), body CRC.
    /// </summary>
    public class ConfigNewCommandBuilder : IConfigCommandBuilder
    {
        public string CommdFormat { get; set; }
        private string headerContentFormat;
        private string bodyContentFormat;

        public ConfigNewCommandBuilder()
        {
            this.CommdFormat = @"AA@HeaderContent@HeaderCRC@BodyContent@BodyCRC";
            this.headerContentFormat = @"@CommandLength@DataLength";
            this.bodyContentFormat = @"@Command@Data";
        }

        public string BuildStringCommand(int CommdFlag, string Data)
        {
            if (Data == null) Data = string.Empty;
            // An odd-length hex string gets a leading zero so it splits into whole bytes. For
            // example, "ABC" becomes "0ABC", and DataLength is 2.
            if (Data.Length % 2 > 0) Data = "0" + Data;
            int DataLength = Data.Length / 2;

            // The header declares how many bytes the command code takes: one for codes up to 0xFF
            // and two for larger codes. With "0ABC" as data, the header is "01" + "0002" =
            // "010002".
            string HeaderContent = this.headerContentFormat.Replace("@CommandLength", string.Format("{0:X2}", CommdFlag <= 0xFF ? 1 : 2));
            HeaderContent = HeaderContent.Replace("@DataLength", string.Format("{0:X4}", DataLength));
            // The header CRC covers only the two length fields. It is computed before the body
            // exists.
            int HeaderCRC = Utilities.CrcCheck.CheckOutCRC(HeaderContent);

            // The body CRC below covers the command code and the data together, so it must be
            // taken after both are substituted.
            string BodyContent = this.bodyContentFormat.Replace("@Command", string.Format(CommdFlag <= 0xFF ? "{0:X2}" : "{0:X4}", CommdFlag));
            BodyContent = BodyContent.Replace("@Data", Data);
            int BodyCRC = Utilities.CrcCheck.CheckOutCRC(BodyContent);

            // Hex content holds no '@', so the CRC placeholders are still intact for the next
            // replacements.
            string CompleteCommand = this.CommdFormat.Replace("@HeaderContent", HeaderContent);
            CompleteCommand = CompleteCommand.Replace("@BodyContent", BodyContent);
            CompleteCommand = CompleteCommand.Replace("@HeaderCRC", string.Format("{0:X2}", HeaderCRC));
            CompleteCommand = CompleteCommand.Replace("@BodyCRC", string.Format("{0:X2}", BodyCRC));
            System.Console.WriteLine("Build config commd > {0}", CompleteCommand);
            return CompleteCommand;
        }

        public string BuildStringCommand(int[] CommdFlags, string Data)
        {
            if (Data == null) Data = string.Empty;
            if (Data.Length % 2 > 0) Data = "0" + Data;
            int DataLength = Data.Length / 2;

            // With several codes, the header counts the codes, one byte each, rather than basing
            // the count on their size.
            string HeaderContent = this.headerContentFormat.Replace("@CommandLength", string.Format("{0:X2}", CommdFlags.Length));
            HeaderContent = HeaderContent.Replace("@DataLength", string.Format("{0:X4}", DataLength));
            int HeaderCRC = Utilities.CrcCheck.CheckOutCRC(HeaderContent);

            StringBuilder flags = new StringBuilder();
            // Codes are written in array order, two hex digits apiece.
            foreach (var commF in CommdFlags)
            {
                flags.AppendFormat("{0:X2}", commF);
            }

            string BodyContent = this.bodyContentFormat.Replace("@Command", flags.ToString());
            BodyContent = BodyContent.Replace("@Data", Data);
            int BodyCRC = Utilities.CrcCheck.CheckOutCRC(BodyContent);

            string CompleteCommand = this.CommdFormat.Replace("@HeaderContent", HeaderContent);
            CompleteCommand = CompleteCommand.Replace("@BodyContent", BodyContent);
            CompleteCommand = CompleteCommand.Replace("@HeaderCRC", string.Format("{0:X2}", HeaderCRC));
            CompleteCommand = CompleteCommand.Replace("@BodyCRC", string.Format("{0:X2}", BodyCRC));
            System.Console.WriteLine("Build config commd > {0}", CompleteCommand);
            return CompleteCommand;
        }

        public byte[] BuildBytesCommand(int CommdFlag, string Data)
        {
            // The checksummed hex frame is turned into raw bytes to send.
            return Utilities.Encording.HexStringToBytes(this.BuildStringCommand(CommdFlag, Data));
        }

        public byte[] BuildBytesCommandByByteData(int CommdFlag, byte[] Data)
        {
            // Byte data is turned into hex first so it goes through the same framing and CRC as
            // the string overloads.
            return Utilities.Encording.HexStringToBytes(this.BuildStringCommand(CommdFlag, Utilities.Encording.BytesToHexString(Data)));
        }

        public byte[] BuildBytesCommand(int[] CommdFlags, string Data)
        {
            return Utilities.Encording.HexStringToBytes(this.BuildStringCommand(CommdFlags, Data));
        }

        public byte[] BuildBytesCommandByByteData(int[] CommdFlags, byte[] Data)
        {
            return Utilities.Encording.HexStringToBytes(this.BuildStringCommand(CommdFlags, Utilities.Encording.BytesToHexString(Data)));
        }

    }
}
