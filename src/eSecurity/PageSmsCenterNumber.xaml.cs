/*
 * A WPF page that edits an SMS center number, keeps typed input to an optional leading plus
 * followed by digits, and shows the location a lookup reports for the current text. Leaving the
 * box passes the number to the configuration object. Clicking the image opens a dialog seeded with
 * the number and copies the edited value back only when it is confirmed. The write button checks
 * for a number and a serial port, asks for confirmation, then tries each port up to three times
 * until a write succeeds, replacing the stored configuration object with the one for each port
 * tried.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Entities.Enum;
using GaldaDex.IntelliControl.Standard;
using GaldaDex.IntelliControl.Utilities;
using eSecurity.ViewModel;
using System.IO.Ports;
using eSecurity.Dialog;
using System.Windows.Threading;
using eSecurity.res;

namespace eSecurity
{
    /// <summary>
    /// PageSmsCenterNumber.xaml 的交互逻辑
    /// </summary>
    public partial class PageSmsCenterNumber : Page
    {
        #region 成员
        /// <summary>
        /// Used by the focus-loss save; the write button reassigns it per port, so later saves go
        /// to the instance for the last port tried.
        /// </summary>
        ConfigurationsBL configBL;
        PromptViewModel promptVm;
        /// <summary>
        /// Lookup consulted on every text change to fill the location line.
        /// </summary>
        CompanySmsCenterNumber smsCenter;

        #endregion
        #region 构造
        public PageSmsCenterNumber(ConfigurationsBL configBL, PromptViewModel vm)
        {
            InitializeComponent();
            smsCenter = new CompanySmsCenterNumber();
            this.configBL = configBL;
            this.promptVm = vm;
            this.tbtips.Text = this.TryFindResource("Prompt").ToString();
        }
        /// <summary>
        /// Same as the other constructor but with no prompt view model.
        /// </summary>
        public PageSmsCenterNumber(ConfigurationsBL configBL)
        {
            InitializeComponent();
            smsCenter = new CompanySmsCenterNumber();
            this.configBL = configBL;
            this.promptVm = null;
            this.tbtips.Text = this.TryFindResource("Prompt").ToString();
        }

        #endregion
        #region 属性
        /// <summary>
        /// Reads and writes the text box directly, so assigning it raises TextChanged and runs the
        /// filter and location lookup on that value too.
        /// </summary>
        public string SmsCenterNumber
        {
            set { this.tbSmsCenterNum.Text = value; }
            get { return this.tbSmsCenterNum.Text; }
        }
        #endregion
        #region 事件
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            WinDialog wd = new WinDialog();
            wd.SmsCenterNumber = this.SmsCenterNumber;
            wd.ShowDialog();
            // A cancelled dialog leaves the current number untouched.
            if (wd.IsClickYES)
            {
                this.SmsCenterNumber = wd.SmsCenterNumber;
            }
        }
        #endregion
        #region 方法
        public void ReloadData()
        {
        }
        #endregion

        private void tbSmsCenterNum_LostFocus(object sender, RoutedEventArgs e)
        {
            // Runs on every focus loss, whether or not the text changed and even when it is empty.
            configBL.SetSmsCenter(this.SmsCenterNumber);
        }

        private void tbSmsCenterNum_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox tb = sender as TextBox;
                TextChange[] changes = new TextChange[e.Changes.Count];
                e.Changes.CopyTo(changes, 0);
                // Only the first change is inspected. Example: typing "a" at offset 3 into "+86"
                // gives "+86a", which fails the check, so one character is removed at offset 3,
                // restoring "+86" with the caret at 3.
                int offset = changes[0].Offset;
                if (changes[0].AddedLength > 0)
                {
                    //新增的字符只能是	+ 或者 0~9的数字
                    double num = 0;
                    // Whole-text check: "+86..." parses as a number, while a lone "+" does not, so
                    // it is allowed separately. The pattern keeps out what else a number may hold
                    // (a minus, an exponent, separators, spaces). A rejected insert is removed again.
                    if ((!double.TryParse(tb.Text, out num) || !System.Text.RegularExpressions.Regex.IsMatch(tb.Text, @"^\+?[0-9]+$")) && !tb.Text.Equals("+"))
                    {
                        this.tbSmsCenterNum.Text = this.tbSmsCenterNum.Text.Remove(offset, changes[0].AddedLength);
                        tb.Select(offset, 0);
                    }
                    if (tb.Text.Contains("."))
                    {
                        this.tbSmsCenterNum.Text = this.tbSmsCenterNum.Text.Remove(offset, changes[0].AddedLength);
                        tb.Select(offset, 0);
                    }
                }
                // A null result means the number is not recognised; otherwise the first three
                // elements are joined with spaces, and a shorter array throws into the catch
                // below.
                string[] currentSavePos = this.smsCenter.GetLocationNameBySmsCenterNum(tb.Text.Trim());
                if (currentSavePos == null)
                {
                    this.tbLocation.Text = this.TryFindResource("unkownSmsCenter").ToString(); 
                    return;
                }
                this.tbLocation.Text = string.Format("{0} {1} {2}", currentSavePos[0], currentSavePos[1], currentSavePos[2]);
            }
            catch (Exception ex)
            {
                // Any failure in filtering or lookup is shown to the user instead of propagating
                // out of the event handler.
                MessageBox.Show(ex.Message, this.TryFindResource("QUAREZONotice").ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnWriteSmsCenter_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(this.SmsCenterNumber))
            {
                FrmMessage f = new FrmMessage();
                f.MessageText = this.TryFindResource("pleaseInputSmsCenter").ToString();
                f.ShowDialog();
                return;
            }
            // Ports are listed at click time, so a device connected after the page opened is still
            // found.
            string[] portArr = System.IO.Ports.SerialPort.GetPortNames();
            if (portArr == null || portArr.Length == 0)
            {
                FrmMessage f = new FrmMessage();
                f.MessageText = this.TryFindResource("InitEaAndElectrify").ToString();
                f.ShowDialog();
                return;
            }
            FrmMessage fm = new FrmMessage();
            fm.MessageText = this.TryFindResource("saveSmsCenterNote").ToString();
            fm.MessageType = (int)eDialogType.YESNO;
            fm.ShowDialog();
            if (!fm.IsClickYES)
            {
                return;
            }
            bool writeOk = false;
            try
            {
                foreach (string comm in portArr)
                {
                    // An exception from getting the instance or writing is swallowed and counts as
                    // a failed attempt. Example: with two ports, three failures on the first and
                    // success on the second try of the next makes five attempts and one success
                    // message.
                    for (int i = 0; i < 3; i++)
                    {
                        try
                        {
                            this.configBL = ConfigurationsBL.GetInstance(comm);
                            writeOk = this.configBL.WriteMessageCenter(this.SmsCenterNumber.Trim());
                            if (writeOk)
                            {
                                FrmMessage f = new FrmMessage();
                                f.MessageText = this.TryFindResource("saveSmsCenterOk").ToString();
                                f.ShowDialog();
                                break;
                            }
                        }
                        catch { }
                    }
                    // Stops trying further ports once any port accepted the write.
                    if (writeOk)
                    {
                        break;
                    }
                }
                // The failure message appears only after every port has had its three attempts.
                if (!writeOk)
                {
                    FrmMessage f = new FrmMessage();
                    f.MessageText = this.TryFindResource("saveSmsCenterFail").ToString();
                    f.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                // Catches what the inner handler does not cover, such as errors while showing the
                // result dialogs.
                MessageBox.Show(ex.Message, this.TryFindResource("QUAREZONotice").ToString(), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }
    }
}
