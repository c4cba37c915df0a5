using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Entities;
using eSecurity.Control;
using eSecurity.Dialog;
using eSecurity.ViewModel;

namespace eSecurity
{
    /// <summary>
    /// WinMain.xaml 的交互逻辑
    /// </summary>
    public partial class WinMain : Window
    {
        #region 成员
        private ConfigurationsBL configBL;
        private PageSmsReceiverAndSms pageSmsReceiver;
        private PageAutoReportReceiver pageAutoReport;
        private PageHomeHelper pageHomeHelper;
        private PageSmsCenterNumber pageSmsCenter;
        private PageSensor pageSensor;
        #endregion

        #region 构造
        public WinMain()
        {
            InitializeComponent();
            // The start needs no serial port; GetInstance keys its instances by name, so not null.
            configBL = ConfigurationsBL.GetInstance(string.Empty);
            pageSmsReceiver = new PageSmsReceiverAndSms(configBL);
            pageAutoReport = new PageAutoReportReceiver(configBL);
            pageHomeHelper = new PageHomeHelper(configBL);
            pageSmsCenter = new PageSmsCenterNumber(configBL);
            pageSensor = new PageSensor();

            // Each function button carries its page; its own handler selects it, ours shows the
            // page.
            btnSmsReceiver.Tag = pageSmsReceiver;
            btnAutoReport.Tag = pageAutoReport;
            btnHomeHelper.Tag = pageHomeHelper;
            btnSmsCenter.Tag = pageSmsCenter;
            btnSensor.Tag = pageSensor;
            foreach (MainFunctionButton btn in spFunction.Children)
            {
                btn.DataContext = new FunctionViewModel();
            }
            SetFunctionNames();
            LoadData();

            // The handler is added after the first selection, so showing the saved language
            // neither writes nor reloads it.
            cbLanguage.SelectedIndex = AppParam.DefaultLanguage == "en-US" ? 1 : 0;
            cbLanguage.SelectionChanged += cbLanguage_SelectionChanged;

            ((FunctionViewModel)btnSmsReceiver.DataContext).IsSelected = true;
            frmMain.Content = pageSmsReceiver;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Names in the order of the buttons in spFunction, from the current language.
        /// </summary>
        private void SetFunctionNames()
        {
            string[] keys = { "funSmsReceiver", "funAutoReport", "funHomeHelper", "funSmsCenter", "funSensor" };
            for (int i = 0; i < keys.Length; i++)
            {
                MainFunctionButton btn = (MainFunctionButton)spFunction.Children[i];
                ((FunctionViewModel)btn.DataContext).Name = TryFindResource(keys[i]).ToString();
            }
        }

        /// <summary>
        /// Gives each page the stored data. The receiver pages keep one entry per row, so their
        /// copies are padded with blank entries; the entries themselves stay the configuration's,
        /// so a row's delete removes its entry from the configuration too.
        /// </summary>
        private void LoadData()
        {
            Configurations config = configBL.Configurations;
            pageSmsReceiver.ReceiverDefs = new List<ReceiverDef>(config.ReceiverDefList);
            while (pageSmsReceiver.ReceiverDefs.Count < 10)
            {
                pageSmsReceiver.ReceiverDefs.Add(new ReceiverDef());
            }
            pageAutoReport.AutoReportDefs = new List<AutoReportDef>(config.AutoReportDefList);
            while (pageAutoReport.AutoReportDefs.Count < 3)
            {
                pageAutoReport.AutoReportDefs.Add(new AutoReportDef());
            }
            pageHomeHelper.HomeHelperList = config.HomeAssistantDefList;
            pageSmsCenter.SmsCenterNumber = config.msgcenter;
            pageSensor.SensorDefs = new List<SensorDef>(config.SensorDefList);

            pageSmsReceiver.ReloadData();
            pageAutoReport.ReloadData();
            pageHomeHelper.ReloadData();
            pageSmsCenter.ReloadData();
            pageSensor.ReloadData();
        }
        #endregion

        #region 事件
        private void FunctionButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            frmMain.Content = ((MainFunctionButton)sender).Tag;
        }

        /// <summary>
        /// Takes what every page holds into the configuration and writes the file. Only entries
        /// with a phone number or an address are kept, numbered from 1 in page order.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            if (pageSmsReceiver.IsInEdit || pageAutoReport.IsInEdit)
            {
                FrmMessage msg = new FrmMessage();
                msg.MessageText = TryFindResource("EditnowEdit").ToString();
                msg.ShowDialog();
                return;
            }
            // SaveData shows its own message when it refuses.
            if (!pageHomeHelper.SaveData())
            {
                return;
            }
            Configurations config = configBL.Configurations;
            config.ReceiverDefList = pageSmsReceiver.ReceiverDefs.FindAll(r => !string.IsNullOrEmpty(r.phonenumber));
            for (int i = 0; i < config.ReceiverDefList.Count; i++)
            {
                config.ReceiverDefList[i].id = i + 1;
            }
            config.AutoReportDefList = pageAutoReport.AutoReportDefs.FindAll(a => !string.IsNullOrEmpty(a.phonenumber));
            for (int i = 0; i < config.AutoReportDefList.Count; i++)
            {
                config.AutoReportDefList[i].id = i + 1;
                config.AutoReportDefList[i].interval = pageAutoReport.ReportTime;
            }
            config.HomeAssistantDefList = pageHomeHelper.HomeHelperList;
            config.msgcenter = pageSmsCenter.SmsCenterNumber;
            config.SensorDefList = pageSensor.SensorDefs.FindAll(s => !string.IsNullOrEmpty(s.addr));
            for (int i = 0; i < config.SensorDefList.Count; i++)
            {
                config.SensorDefList[i].id = i + 1;
            }
            configBL.SaveConfigurations();

            FrmMessage msgOk = new FrmMessage();
            msgOk.MessageText = TryFindResource("saveConfigOk").ToString();
            msgOk.ShowDialog();
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            FrmAbout about = new FrmAbout();
            about.ShowDialog();
        }

        private void cbLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string lang = (string)((ComboBoxItem)cbLanguage.SelectedItem).Content;
            AppParam.DefaultLanguage = lang;
            SelectLanguage.LoadLanguage(lang, LanguageFileList.GetLangFileList());
            SetFunctionNames();
        }
        #endregion
    }
}
