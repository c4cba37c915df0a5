using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Xml.Serialization;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Standard;

namespace GaldaDex.IntelliControl.BusinessLogic
{
    /// <summary>
    /// The configuration file and the device on one serial port. Every instance works on the same
    /// Configurations, so a save through any of them writes what the others changed too.
    /// </summary>
    public class ConfigurationsBL
    {
        private static Dictionary<string, ConfigurationsBL> instances = new Dictionary<string, ConfigurationsBL>();
        private static Configurations configurations;
        private string portName;

        private ConfigurationsBL(string portName)
        {
            this.portName = portName;
        }

        /// <summary>
        /// The instance for that serial port, made on the first call and kept.
        /// </summary>
        public static ConfigurationsBL GetInstance(string portName)
        {
            ConfigurationsBL configBL;
            if (!instances.TryGetValue(portName, out configBL))
            {
                configBL = new ConfigurationsBL(portName);
                instances.Add(portName, configBL);
            }
            return configBL;
        }

        private static string ConfigFile
        {
            get { return Common.CONFIG_FILE_LOCATION + Common.CONFIG_FILE_NAME; }
        }

        /// <summary>
        /// Read from the file on first use; a new Configurations when there is no file yet.
        /// </summary>
        public Configurations Configurations
        {
            get
            {
                if (configurations == null)
                {
                    if (File.Exists(ConfigFile))
                    {
                        using (FileStream fs = File.OpenRead(ConfigFile))
                        {
                            configurations = (Configurations)new XmlSerializer(typeof(Configurations)).Deserialize(fs);
                        }
                    }
                    else
                    {
                        configurations = new Configurations();
                    }
                }
                return configurations;
            }
        }

        /// <summary>
        /// Writes the configuration to the file.
        /// </summary>
        public void SaveConfigurations()
        {
            using (FileStream fs = File.Create(ConfigFile))
            {
                new XmlSerializer(typeof(Configurations)).Serialize(fs, Configurations);
            }
        }

        public void SetSmsCenter(string smsCenterNumber)
        {
            Configurations.msgcenter = smsCenterNumber;
            SaveConfigurations();
        }

        public void DeleteReceiverDef(ReceiverDef receiverDef)
        {
            Configurations.ReceiverDefList.Remove(receiverDef);
            SaveConfigurations();
        }

        public void DeleteAutoReportDef(AutoReportDef autoReportDef)
        {
            Configurations.AutoReportDefList.Remove(autoReportDef);
            SaveConfigurations();
        }

        /// <summary>
        /// Sends the number to the device and returns whether the device took it. Throws
        /// TimeoutException when no answer comes in time.
        /// </summary>
        public bool WriteMessageCenter(string number)
        {
            using (SerialPort port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One))
            {
                port.ReadTimeout = 3000;
                port.WriteTimeout = 3000;
                port.Open();
                byte[] command = new ConfigNewCommandBuilder().BuildBytesCommandByByteData(
                    ConfigESecurityCommand.INT_CMD_Set_MessageCenter, Encoding.ASCII.GetBytes(number));
                port.Write(command, 0, command.Length);

                // The answer: AA, command length, data length (2 bytes), header CRC, then the
                // command code(s), the data and the body CRC.
                while (ReadBytes(port, 1)[0] != 0xAA) { }
                byte[] header = ReadBytes(port, 4);
                int dataLength = (header[1] << 8) | header[2];
                byte[] body = ReadBytes(port, header[0] + dataLength + 1);
                return body[0] == ConfigESecurityCommand.INT_CMD_Return_Answer
                    && dataLength > 0 && body[header[0]] == 0x00;
            }
        }

        /// <summary>
        /// Blocks until count bytes have come in, or throws TimeoutException.
        /// </summary>
        private static byte[] ReadBytes(SerialPort port, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                read += port.Read(buffer, read, count - read);
            }
            return buffer;
        }
    }
}
