// Stand-in for the serial-attached device, for the tests only: it opens one end of a socat pty
// pair, reads the program's frames (AA, command length, data length, header CRC, command code(s),
// data, body CRC), checks both CRCs with the project's own CrcCheck, and answers a
// Set_MessageCenter with Return_Answer: data 00 when the CRCs hold and the data is a phone
// number, else 01. It prints each number it stores. It is not the device's firmware.
using System;
using System.IO;
using System.Text;
using GaldaDex.IntelliControl.Standard;
using GaldaDex.IntelliControl.Utilities;

namespace SerialDevice
{
    class Program
    {
        static void Main(string[] args)
        {
            // Mono reads and writes a pty through two streams, one for each direction.
            FileStream input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            FileStream output = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
            while (true)
            {
                if (ReadBytes(input, 1)[0] != 0xAA)
                    continue;
                byte[] header = ReadBytes(input, 4);
                byte[] body = ReadBytes(input, header[0] + ((header[1] << 8) | header[2]) + 1);
                bool crcOk = CrcCheck.CheckOutCRC(Encording.BytesToHexString(header).Substring(0, 6)) == header[3]
                    && CrcCheck.CheckOutCRC(Encording.BytesToHexString(body).Substring(0, body.Length * 2 - 2)) == body[body.Length - 1];
                string number = Encoding.ASCII.GetString(body, header[0], body.Length - header[0] - 1);
                bool stored = crcOk && header[0] == 1 && body[0] == ConfigESecurityCommand.INT_CMD_Set_MessageCenter
                    && ValidateData.ValidatePhoneNumber(number);
                if (stored)
                    Console.WriteLine("stored {0}", number);
                byte[] answer = new ConfigNewCommandBuilder().BuildBytesCommand(ConfigESecurityCommand.INT_CMD_Return_Answer, stored ? "00" : "01");
                output.Write(answer, 0, answer.Length);
                output.Flush();
            }
        }

        static byte[] ReadBytes(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0)
                    Environment.Exit(0);
                read += n;
            }
            return buffer;
        }
    }
}
