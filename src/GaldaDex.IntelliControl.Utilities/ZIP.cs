/*
 * Creates and extracts zip archives with SharpZipLib. UnZipFile writes every entry of an archive
 * into one flat output folder. The folder overload of ZipFile packs the top-level files of a
 * directory, one entry each with its own CRC. The four-argument overload streams a single file in
 * blocks under a fixed entry name, and ZipStream does the same for a byte array in memory. The
 * methods share no state; each opens and disposes its own streams.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;//压缩文件的命名空间

namespace GaldaDex.IntelliControl.Utilities
{
    /// <summary>
    /// 文件解压缩相关操作
    /// </summary>
    public static class Zip
    {
        /// <summary>
        /// 文件解压缩
        /// </summary>
        /// <param name="inputFileName">压缩文件名(含路径)</param>
        /// <param name="outFolderName">解压后目录(含路径)</param>
        public static void UnZipFile(string inputFileName, string outFolderName)
        {
            if (!File.Exists(inputFileName))
            {
                throw new Exception("指定的文件" + inputFileName + "没有找到，压缩终止！");
            }
            // Adds a trailing backslash so that outFolderName + fileName joins inside the folder,
            // e.g. "C:\out" becomes "C:\out\".
            if (outFolderName.LastIndexOf("\\") != (outFolderName.Length - 1))
            {
                outFolderName += "\\";
            }
            //创建目录
            if (!Directory.Exists(outFolderName))
            {
                // For "C:\out\", Path.GetDirectoryName gives "C:\out", so the target folder itself
                // is created, along with any missing parents.
                Directory.CreateDirectory(Path.GetDirectoryName(outFolderName));
            }
            ZipEntry entry;//表示 Zip 归档内的单个文件
            using (ZipInputStream inFile = new ZipInputStream(File.OpenRead(inputFileName)))
            {
                while ((entry = inFile.GetNextEntry()) != null)
                {
                    // Only the last path segment is kept, so "a/b.txt" and "c/b.txt" both become
                    // b.txt in the output folder, and the later entry overwrites the earlier one.
                    string fileName = Path.GetFileName(entry.Name);
                    // Directory entries such as "a/" have an empty file name and are skipped.
                    if (fileName != String.Empty)
                    {
                        using (FileStream outFile = File.Create(outFolderName + fileName))
                        {
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while (true)
                            {
                                // Read returns bytes of the current entry only, and 0 means that
                                // entry has ended, so the loop stops and GetNextEntry moves on to
                                // the next entry.
                                size = inFile.Read(data, 0, data.Length);
                                if (size > 0)
                                {
                                    outFile.Write(data, 0, size);
                                }
                                else
                                {
                                    break;
                                }
                            }
                            outFile.Close();
                        }
                    }
                }
                inFile.Close();
            }
        }
        /// <summary>
        ///压缩文件夹中的所有文件(不含子文件夹)
        /// </summary>
        /// <param name="inputFolderName">要压缩的目录</param>
        /// <param name="outputFileName">压缩后生成的压缩文件名</param>
        public static void ZipFile(string inputFolderName, string outputFileName)
        {
            if (!Directory.Exists(inputFolderName))
            {
                throw new Exception("指定的目录" + inputFolderName + "没有找到，压缩终止！");
            }
            if (File.Exists(outputFileName))
            {
                File.Delete(outputFileName);
            }
            // Without a search option, GetFiles lists only top-level files, so subfolders are not
            // packed.
            string[] filenames = Directory.GetFiles(inputFolderName);//快速得到文件路径名数组
            Crc32 crc = new Crc32();
            using (ZipOutputStream outFile = new ZipOutputStream(File.Create(outputFileName)))
            {
                //Compression level is from 0 to 9 where 0 - no compression, 9 - best compression but slow.
                outFile.SetLevel(6);
                foreach (string file in filenames)
                {
                    //Return a byte array for the file to be zipped.
                    using (FileStream fs = File.OpenRead(file))
                    {
                        // The whole file is buffered so its CRC and size are known before the
                        // entry header is written.
                        byte[] buffer = new byte[fs.Length];
                        fs.Read(buffer, 0, buffer.Length);
                        //实例化 Zip 归档 (.zip) 文件内的文件
                        ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                        entry.DateTime = DateTime.Now;
                        entry.Size = fs.Length;
                        fs.Close();
                        // One Crc32 instance serves every file, so it must be reset each time or
                        // the checksum would include earlier files.
                        crc.Reset();
                        crc.Update(buffer);
                        entry.Crc = crc.Value;
                        // The entry's Size and Crc are set first, and PutNextEntry must come
                        // before the Write that fills the entry.
                        outFile.PutNextEntry(entry);
                        outFile.Write(buffer, 0, buffer.Length);
                    }
                }
                // Finish writes the archive's central directory, which is needed for the output to
                // be a readable zip.
                outFile.Finish();
                outFile.Close();
            }
        }
        /// <summary>
        /// 文件压缩
        /// </summary>
        /// <param name="FileToZip">要进行压缩的文件名</param>
        /// <param name="ZipedFile">压缩后生成的压缩文件名</param>
        /// <param name="CompressionLevel">压缩等级, 0 为不压缩, 9 为压缩率最高</param>
        /// <param name="BlockSize">每次写入文件大小</param>
        public static void ZipFile(string FileToZip, string ZipedFile, int CompressionLevel, int BlockSize)
        {
            //如果文件没有找到，则报错
            if (!File.Exists(FileToZip))
            {
                throw new System.IO.FileNotFoundException("指定的文件 " + FileToZip + " 没有找到， 压缩终止！");
            }

            if (File.Exists(ZipedFile))
            {
                File.Delete(ZipedFile);
            }

            //创建被压缩的文件
            using (FileStream ZipFile = new FileStream(FileToZip, FileMode.Open, FileAccess.Read))
            //创建压缩文件
            using (ZipOutputStream ZipStream = new ZipOutputStream(File.Create(ZipedFile)))
            {
                // The entry is always named "ZippedFile", so the source file name is not stored,
                // and UnZipFile extracts it as a file called ZippedFile.
                ZipEntry ZipEntry = new ZipEntry("ZippedFile");
                ZipStream.PutNextEntry(ZipEntry);

                ZipStream.SetLevel(CompressionLevel);

                byte[] buffer = new byte[BlockSize];
                //通过循环取座文件的所有字节，并通过循环写字节到压缩文件，完成文件的压缩。
                int sizeRead = ZipFile.Read(buffer, 0, buffer.Length);
                // The first block is written before the loop, and sizeRead counts the bytes
                // consumed so far.
                ZipStream.Write(buffer, 0, sizeRead);

                try
                {
                    // Example with a 5000-byte file and BlockSize 2048: the first read gives 2048,
                    // the loop then reads 2048 (total 4096) and 904 (total 5000), and it stops
                    // when the total equals the length.
                    while (sizeRead < ZipFile.Length)
                    {
                        int readTemp = ZipFile.Read(buffer, 0, buffer.Length);
                        ZipStream.Write(buffer, 0, readTemp);
                        //移动压缩文件末尾字节便于循环写入字节
                        sizeRead += readTemp;
                    }
                }
                catch (Exception ex)
                {
                    // Rethrowing with "throw ex" resets the stack trace; the using blocks close both
                    // streams on this path.
                    throw ex;
                }

                ZipStream.Finish();
                ZipStream.Close();
                ZipFile.Close();
            }
        }

        /// <summary>
        ///  压缩一个字节数组，并返回压缩后的字节数组
        /// </summary>
        /// <param name="dataArray">是要压缩的字节数组</param>
        /// <returns>压缩后的字节数组</returns>
        public static byte[] ZipStream(byte[] dataArray)
        {
            int CompressionLevel = 7;//等级设为7相较来说是一个较理想的值，同时压缩率也挺理想

            MemoryStream msMemoryStream = new MemoryStream();
            //创建压缩文件
            ZipOutputStream ZipStream = new ZipOutputStream(msMemoryStream);

            // The result is a complete zip archive with one entry, including headers, not bare
            // deflate data.
            ZipEntry ZipEntry = new ZipEntry("ZippedFile");
            ZipStream.PutNextEntry(ZipEntry);

            ZipStream.SetLevel(CompressionLevel);//设置等级
            ZipStream.Write(dataArray, 0, dataArray.Length);

            // Finish flushes the entry and central directory into msMemoryStream before its bytes
            // are taken.
            ZipStream.Finish();
            ZipStream.Close();

            // MemoryStream.ToArray still returns the contents after the stream is closed, so
            // reading it after ZipStream.Close works.
            byte[] buffer = msMemoryStream.ToArray();
            msMemoryStream.Close();

            return buffer;
        }

    }
}
