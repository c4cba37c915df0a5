using System.IO;
using GaldaDex.IntelliControl.Standard;
using GaldaDex.IntelliControl.Utilities;
using Xunit;

namespace eSecurity.Tests
{
    public class OperateXmlFileTests
    {
        [Fact]
        public void ReadsTextAndAttribute_WritesBack_MissingNodeKeepsValue()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<config><DefaultLanguage>zh-CN</DefaultLanguage><db type=\"SQLServer\" /></config>");

            string lang = null, type = null, missing = "kept";
            // The path works with or without a leading slash. A null attribute means the element's
            // text is read.
            OperateXmlFile.ReadConfig(file, "config/DefaultLanguage", null, ref lang);
            OperateXmlFile.ReadConfig(file, "/config/db", "type", ref type);
            // When the node is missing, the ref value is left as it was.
            OperateXmlFile.ReadConfig(file, "/config/none", null, ref missing);
            Assert.Equal("zh-CN", lang);
            Assert.Equal("SQLServer", type);
            Assert.Equal("kept", missing);

            OperateXmlFile.WriteConfig(file, "config/DefaultLanguage", null, "en-US");
            OperateXmlFile.WriteConfig(file, "/config/db", "type", "Access");
            OperateXmlFile.ReadConfig(file, "config/DefaultLanguage", null, ref lang);
            OperateXmlFile.ReadConfig(file, "/config/db", "type", ref type);
            Assert.Equal("en-US", lang);
            Assert.Equal("Access", type);

            File.Delete(file);
            // A missing file also leaves the value unchanged.
            OperateXmlFile.ReadConfig(file, "config/DefaultLanguage", null, ref lang);
            Assert.Equal("en-US", lang);
        }
    }

    public class ValidateDataTests
    {
        [Theory]
        [InlineData(null, true)]
        [InlineData("", true)]
        [InlineData("张三 Zhang-3", true)]
        [InlineData("a<b", false)]
        [InlineData("a>b", false)]
        [InlineData("a&b", false)]
        [InlineData("it's", false)]
        [InlineData("say \"hi\"", false)]
        [InlineData("line\nbreak", false)]
        public void ValidataString(string text, bool valid)
        {
            Assert.Equal(valid, ValidateData.ValidataString(text));
        }

        [Theory]
        [InlineData("+8613800311500", true)]
        [InlineData("10", true)]
        [InlineData("5", false)]
        [InlineData("+", false)]
        [InlineData("++86", false)]
        [InlineData("138-0031", false)]
        [InlineData("", false)]
        public void ValidatePhoneNumber(string number, bool valid)
        {
            Assert.Equal(valid, ValidateData.ValidatePhoneNumber(number));
        }

        [Theory]
        [InlineData("0", true)]
        [InlineData("1aF0c9E8", true)]
        [InlineData("123456789", false)]
        [InlineData("12G4", false)]
        [InlineData("", false)]
        public void ValidateAddress(string address, bool valid)
        {
            Assert.Equal(valid, ValidateData.ValidateAddress(address));
        }
    }

    public class ConfigNewCommandBuilderTests
    {
        // Worked out by hand: CRC-8 (polynomial 0x07, initial 0x00) of the header bytes 01 00 02
        // is 0x65, of the body bytes 0B 0A BC is 0x53.
        [Fact]
        public void OneCommandCode_FrameByteByByte()
        {
            // The frame is AA, a header of code byte count, 00 and data byte count, the header
            // CRC, then the code and data bytes and their CRC. "ABC" becomes 0A BC.
            byte[] frame = new ConfigNewCommandBuilder().BuildBytesCommand(ConfigESecurityCommand.INT_CMD_Set_MessageCenter, "ABC");
            Assert.Equal(new byte[] { 0xAA, 0x01, 0x00, 0x02, 0x65, 0x0B, 0x0A, 0xBC, 0x53 }, frame);
        }

        // A code above 0xFF takes two bytes: header 02 00 01 has CRC 0xD1; body 01 2C 01 has CRC 0x3E.
        [Fact]
        public void TwoByteCommandCode_FrameByteByByte()
        {
            // A code above 0xFF is written high byte first: 0x12C gives 01 2C.
            byte[] frame = new ConfigNewCommandBuilder().BuildBytesCommand(0x12C, "01");
            Assert.Equal(new byte[] { 0xAA, 0x02, 0x00, 0x01, 0xD1, 0x01, 0x2C, 0x01, 0x3E }, frame);
        }

        // Header 03 00 01 has CRC 0xBA; body 00 01 02 05 has CRC 0x5A.
        [Fact]
        public void SeveralCommandCodes_FrameByteByByte()
        {
            // Each int code becomes one byte, and the header counts 3 of them.
            byte[] frame = new ConfigNewCommandBuilder().BuildBytesCommandByByteData(new[] { 0, 1, 2 }, new byte[] { 5 });
            Assert.Equal(new byte[] { 0xAA, 0x03, 0x00, 0x01, 0xBA, 0x00, 0x01, 0x02, 0x05, 0x5A }, frame);
        }
    }
}
