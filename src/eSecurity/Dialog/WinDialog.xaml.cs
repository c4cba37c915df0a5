using System.Windows;
using System.Windows.Controls;
using GaldaDex.IntelliControl.Standard;
using eSecurity.res;

namespace eSecurity.Dialog
{
    /// <summary>
    /// WinDialog.xaml 的交互逻辑
    /// </summary>
    public partial class WinDialog : Window
    {
        private CompanySmsCenterNumber smsCenter;

        public WinDialog()
        {
            InitializeComponent();
            smsCenter = new CompanySmsCenterNumber();
            // Key 0 is CMCC, key 1 Unicom.
            cbOperater.ItemsSource = Common.CreateOperaterSource(0);
        }

        /// <summary>
        /// The number to preselect when the dialog opens; after OK, the number chosen.
        /// </summary>
        public string SmsCenterNumber { get; set; }

        public bool IsClickYES { get; private set; }

        private bool IsCMCC
        {
            get { return (int)cbOperater.SelectedValue == 0; }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // [0] carrier key, [1] province or region position, [2] city position. An unknown
            // number leaves the first entry of each list chosen.
            int[] index = smsCenter.GetLocationValueIndexBySmsCenterNum(SmsCenterNumber);
            if (index == null)
            {
                cbOperater.SelectedIndex = 0;
                return;
            }
            cbOperater.SelectedValue = index[0];
            cbProvince.SelectedIndex = index[1];
            cbCity.SelectedIndex = index[2];
        }

        private void cbOperater_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (IsCMCC)
                cbProvince.ItemsSource = smsCenter.CMCCSMSNum.Keys;
            else
                cbProvince.ItemsSource = smsCenter.UnicomSMSNum.Keys;
            cbProvince.SelectedIndex = 0;
            // Both carriers list 北京 first, so the selection may not change; the cities are shown
            // again here.
            ShowCities();
        }

        private void cbProvince_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ShowCities();
        }

        /// <summary>
        /// CMCC numbers are per city; Unicom has no city level, so the city list is empty then.
        /// </summary>
        private void ShowCities()
        {
            string province = cbProvince.SelectedItem as string;
            if (IsCMCC && province != null)
            {
                cbCity.ItemsSource = smsCenter.CMCCSMSNum[province].Keys;
                cbCity.SelectedIndex = 0;
                cbCity.IsEnabled = true;
            }
            else
            {
                cbCity.ItemsSource = null;
                cbCity.IsEnabled = false;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            string province = (string)cbProvince.SelectedItem;
            if (IsCMCC)
                SmsCenterNumber = smsCenter.CMCCSMSNum[province][(string)cbCity.SelectedItem];
            else
                SmsCenterNumber = smsCenter.UnicomSMSNum[province];
            IsClickYES = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
