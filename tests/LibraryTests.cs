using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Standard;
using GaldaDex.IntelliControl.Utilities;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace eSecurity.Tests
{
    public class EncordingTests
    {
        [Fact]
        public void HexText_RoundTrip_NullEmptyAndOddLength()
        {
            // Hex digits of either case are read, and output is upper case.
            byte[] bytes = Encording.HexStringToBytes("00a1FF");
            Assert.Equal(new byte[] { 0x00, 0xA1, 0xFF }, bytes);
            Assert.Equal("00A1FF", Encording.BytesToHexString(bytes));
            Assert.Null(Encording.HexStringToBytes(null));
            Assert.Null(Encording.HexStringToBytes(""));
            Assert.Null(Encording.BytesToHexString(null));
            Assert.Null(Encording.BytesToHexString(new byte[0]));
            // Odd-length hex text is rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => Encording.HexStringToBytes("ABC"));
        }

        [Fact]
        public void hToL_ReversesByteOrder()
        {
            Assert.Equal("3412", Encording.hToL(new byte[] { 0x12, 0x34 }));
            Assert.Equal("0C0B0A", Encording.hToL("0A0B0C"));
            Assert.Equal(new byte[] { 0x34, 0x12 }, Encording.hToLAsBytes("1234"));
            Assert.Equal(new byte[] { 3, 2, 1 }, Encording.hToLAsBytes(new byte[] { 1, 2, 3 }));
        }

        [Fact]
        public void Shift_RightOnType1_LeftOtherwise()
        {
            // Type 1 shifts right: 0x12345678 >> 4 = 0x01234567. Any other type shifts left within
            // 32 bits: 0x12345678 << 4 = 0x23456780.
            Assert.Equal(0x01234567u, Encording.Shift(0x12345678u, 4, 1));
            Assert.Equal(0x23456780u, Encording.Shift(0x12345678u, 4, 2));
            // String input is read as hex: 0x1A << 4 = 0x1A0.
            Assert.Equal(0x1A0u, Encording.Shift("1a", 4, 0));
            // The second argument is a minimum width: 0x1A >> 1 = 0xD, padded to "000D".
            Assert.Equal("000D", Encording.Shift("1A", 4, 1, 1));
            // A result wider than the width is not cut: 0xFFFF << 4 = "FFFF0".
            Assert.Equal("FFFF0", Encording.Shift("FFFF", 2, 4, 0));
        }

        // The well-known MD5 digests of "" and "abc".
        [Theory]
        [InlineData("", "d41d8cd98f00b204e9800998ecf8427e")]
        [InlineData("abc", "900150983cd24fb0d6963f7d28e17f72")]
        public void GetMD5Encording(string text, string md5)
        {
            Assert.Equal(md5, Encording.GetMD5Encording(text));
        }
    }

    public class ZipTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ZipTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "in"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        private static byte[] Data(int length)
        {
            // Bytes are i × 7 wrapping at 256, so every call with the same length gives the same
            // data.
            return Enumerable.Range(0, length).Select(i => (byte)(i * 7)).ToArray();
        }

        [Fact]
        public void ZipFolder_UnZip_SameFilesAndBytes()
        {
            File.WriteAllText(Path.Combine(dir, "in", "a.txt"), "hello");
            File.WriteAllBytes(Path.Combine(dir, "in", "b.bin"), Data(5000));
            string zip = Path.Combine(dir, "f.zip"), outDir = Path.Combine(dir, "out");

            // Entries of a zipped folder are named by file name alone.
            Zip.ZipFile(Path.Combine(dir, "in"), zip);
            using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
            {
                Assert.Equal(new[] { "a.txt", "b.bin" }, archive.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n));
            }
            Zip.UnZipFile(zip, outDir);

            Assert.Equal(new[] { "a.txt", "b.bin" }, Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("hello", File.ReadAllText(Path.Combine(outDir, "a.txt")));
            Assert.Equal(Data(5000), File.ReadAllBytes(Path.Combine(outDir, "b.bin")));
        }

        [Fact]
        public void ZipOneFile_OneEntryHoldsTheBytes()
        {
            string file = Path.Combine(dir, "in", "c.bin"), zip = Path.Combine(dir, "c.zip");
            File.WriteAllBytes(file, Data(5000));

            Zip.ZipFile(file, zip, 9, 2048);

            using (var archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
            {
                Assert.Equal(1, archive.Count);
                var content = new MemoryStream();
                // A single zipped file is stored under the entry name "ZippedFile".
                archive.GetInputStream(archive.GetEntry("ZippedFile")).CopyTo(content);
                Assert.Equal(Data(5000), content.ToArray());
            }
        }

        [Fact]
        public void ZipStream_MakesArchiveHoldingTheData()
        {
            var input = new ZipInputStream(new MemoryStream(Zip.ZipStream(Data(300))));
            Assert.Equal("ZippedFile", input.GetNextEntry().Name);
            var content = new MemoryStream();
            input.CopyTo(content);
            Assert.Equal(Data(300), content.ToArray());
            Assert.Null(input.GetNextEntry());
        }

        [Fact]
        public void MissingInput_Throws()
        {
            string missing = Path.Combine(dir, "missing");
            // The folder overloads throw exactly Exception, while the four-argument overload
            // throws FileNotFoundException.
            Assert.Throws<Exception>(() => Zip.UnZipFile(missing, Path.Combine(dir, "out")));
            Assert.Throws<Exception>(() => Zip.ZipFile(missing, Path.Combine(dir, "m.zip")));
            Assert.Throws<FileNotFoundException>(() => Zip.ZipFile(missing, Path.Combine(dir, "m.zip"), 6, 2048));
        }
    }

    public class StandardTests
    {
        /// <summary>
        /// Flag 1 gives only key 0, flag 2 only key 1, and any other flag both.
        /// </summary>
        [Theory]
        [InlineData(0, "中国移动", "中国联通")]
        [InlineData(1, "中国移动", null)]
        [InlineData(2, null, "中国联通")]
        [InlineData(5, "中国移动", "中国联通")]
        public void CreateOperaterSource(int flag, string key0, string key1)
        {
            var expected = new Dictionary<int, string>();
            if (key0 != null) expected.Add(0, key0);
            if (key1 != null) expected.Add(1, key1);
            Assert.Equal(expected, Common.CreateOperaterSource(flag));
        }

        [Fact]
        public void CreateLocationSource_Keys0To31()
        {
            Dictionary<int, string> source = Common.CreateLocationSource();
            // Keys run 0 to 31 in order, and all 32 names differ.
            Assert.Equal(Enumerable.Range(0, 32), source.Keys);
            Assert.Equal(32, source.Values.Distinct().Count());
            Assert.Equal("北京市", source[0]);
            Assert.Equal("澳门特别行政区", source[31]);
        }

        [Fact]
        public void MergeString_SkipsNulls()
        {
            Assert.Equal("abc", General.MergeString("a", null, "bc"));
            Assert.Equal("", General.MergeString());
        }

        [Fact]
        public void GetLangFileList_NewListEachCall()
        {
            List<string> first = LanguageFileList.GetLangFileList();
            Assert.Equal(new[] { "String" }, first);
            // Changing the returned list must not affect the next call.
            first.Add("Other");
            Assert.Equal(new[] { "String" }, LanguageFileList.GetLangFileList());
        }
    }
}
