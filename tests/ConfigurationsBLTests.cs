using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.Serialization;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Standard;
using Xunit;

namespace eSecurity.Tests
{
    public class ConfigurationsBLTests
    {
        /// <summary>
        /// The test reads the file straight from disk, so it checks what was really written.
        /// </summary>
        static Configurations ReadFile()
        {
            using (FileStream fs = File.OpenRead(Common.CONFIG_FILE_LOCATION + Common.CONFIG_FILE_NAME))
            {
                return (Configurations)new XmlSerializer(typeof(Configurations)).Deserialize(fs);
            }
        }

        [Fact]
        public void FileIsWrittenWhole_SmsCenterAndDeletesReachIt()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // This static path points every later ConfigurationsBL at an empty temporary folder.
            // The configuration then starts from defaults, which is why remotesmsconfig is "yes".
            Common.CONFIG_FILE_LOCATION = dir + Path.DirectorySeparatorChar;
            ConfigurationsBL configBL = ConfigurationsBL.GetInstance(string.Empty);
            Configurations config = configBL.Configurations;
            Assert.Equal("yes", config.remotesmsconfig);

            // Chinese text and a leading "+" must survive the XML round trip.
            ReceiverDef keep = new ReceiverDef(1, "张三", "+8613800311500", 2, "快来");
            // A null sms field is part of the case.
            ReceiverDef gone = new ReceiverDef(2, "Li", "10086", 1, null);
            config.ReceiverDefList.Add(keep);
            config.ReceiverDefList.Add(gone);
            AutoReportDef report = new AutoReportDef(1, "Wang", "10010", 15, null);
            config.AutoReportDefList.Add(report);
            config.SensorDefList.Add(new SensorDef { id = 1, name = "door", addr = "1A2B" });
            HomeAssistantDef home = new HomeAssistantDef(1, "home", "FF01");
            home.Params.Add(new Param("10", "key10", new System.Collections.Generic.List<ReceiverDef> { new ReceiverDef(1, "Zhao", "13900000000", 1, "help") }));
            config.HomeAssistantDefList.Add(home);
            configBL.SaveConfigurations();

            Configurations read = ReadFile();
            Assert.Equal(new[] { "+8613800311500", "10086" }, read.ReceiverDefList.ConvertAll(r => r.phonenumber));
            Assert.Equal("快来", read.ReceiverDefList[0].sms);
            Assert.Equal(2, read.ReceiverDefList[0].sendcount);
            Assert.Equal(15, read.AutoReportDefList[0].interval);
            // An AutoReportDef saved with a null sms reads back with the default sms of a new
            // AutoReportDef.
            Assert.Equal(new AutoReportDef().sms, read.AutoReportDefList[0].sms);
            Assert.Equal("1A2B", read.SensorDefList[0].addr);
            Assert.Equal("door", read.SensorDefList[0].name);
            Assert.Equal("FF01", read.HomeAssistantDefList[0].addr);
            Assert.Equal("key10", read.HomeAssistantDefList[0].Params[0].name);
            Assert.Equal("13900000000", read.HomeAssistantDefList[0].Params[0].ReceiverDefList[0].phonenumber);

            // Another port's instance works on the same configuration.
            ConfigurationsBL.GetInstance("other").SetSmsCenter("+8613800311500");
            // The delete goes through the first instance after the other port's write. The file
            // must then hold both changes.
            configBL.DeleteReceiverDef(gone);
            configBL.DeleteAutoReportDef(report);
            read = ReadFile();
            Assert.Equal("+8613800311500", read.msgcenter);
            Assert.Equal("张三", read.ReceiverDefList[0].name);
            Assert.Single(read.ReceiverDefList);
            Assert.Empty(read.AutoReportDefList);
            // The folder is removed only when every assertion above has passed.
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Starts a socat pty pair and the device stand-in on one end; the tests write to the other.
    /// </summary>
    public class SerialDeviceFixture : IDisposable
    {
        readonly Process socat, device;
        public readonly string Port;
        readonly StringWriter output = new StringWriter();

        public SerialDeviceFixture()
        {
            string deviceEnd;
            socat = StartPtyPair(out deviceEnd, out Port);
            // The device program runs under mono and gets the device end of the pair as its only
            // argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SerialDevice.exe") + " " + deviceEnd);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            device = Process.Start(start);
            // Output arrives on another thread, so every access to the writer takes the same lock.
            device.OutputDataReceived += (s, e) => { lock (output) output.WriteLine(e.Data); };
            device.BeginOutputReadLine();
        }

        /// <summary>
        /// A socat pty pair; nothing answers on either end until a device is started on one.
        /// </summary>
        public static Process StartPtyPair(out string deviceEnd, out string port)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            port = Path.Combine(dir, "port");
            deviceEnd = Path.Combine(dir, "device");
            // raw and echo=0 let bytes pass unchanged and keep them from being echoed back to the
            // writer.
            Process socat = Process.Start("socat", string.Format("pty,raw,echo=0,link={0} pty,raw,echo=0,link={1}", deviceEnd, port));
            // This waits up to 100 × 50 ms = 5 s for both links. It returns even if they never
            // appear.
            for (int i = 0; i < 100 && !(File.Exists(port) && File.Exists(deviceEnd)); i++)
                Thread.Sleep(50);
            return socat;
        }

        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        public void Dispose()
        {
            device.Kill();
            socat.Kill();
        }
    }

    public class WriteMessageCenterTests : IClassFixture<SerialDeviceFixture>
    {
        readonly SerialDeviceFixture device;

        public WriteMessageCenterTests(SerialDeviceFixture device)
        {
            this.device = device;
        }

        [Fact]
        public void DeviceTakesNumber()
        {
            Assert.True(ConfigurationsBL.GetInstance(device.Port).WriteMessageCenter("+8613800311500"));
            // The device prints its line some time after the write, so this polls for up to 50 ×
            // 50 ms = 2.5 s.
            for (int i = 0; i < 50 && !device.Output.Contains("stored +8613800311500"); i++)
                Thread.Sleep(50);
            Assert.Contains("stored +8613800311500", device.Output);
        }

        [Fact]
        public void DeviceRefusesNumber()
        {
            // The device refuses this number, and the result is false rather than an exception.
            Assert.False(ConfigurationsBL.GetInstance(device.Port).WriteMessageCenter("12a4"));
        }

        [Fact]
        public void NoAnswer_Throws()
        {
            string deviceEnd, port;
            // No device runs on this pair, so nothing answers and the write must time out.
            Process socat = SerialDeviceFixture.StartPtyPair(out deviceEnd, out port);
            Assert.Throws<TimeoutException>(() => ConfigurationsBL.GetInstance(port).WriteMessageCenter("+8613800311500"));
            socat.Kill();
        }
    }
}
