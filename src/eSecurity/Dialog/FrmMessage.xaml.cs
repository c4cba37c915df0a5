using System.Windows;
using GaldaDex.IntelliControl.Entities.Enum;

namespace eSecurity.Dialog
{
    /// <summary>
    /// FrmMessage.xaml 的交互逻辑
    /// </summary>
    public partial class FrmMessage : Window
    {
        public FrmMessage()
        {
            InitializeComponent();
        }

        public string MessageText
        {
            set { tbMessage.Text = value; }
        }

        /// <summary>
        /// eDialogType.YESNO shows Yes and No; any other value leaves OK alone.
        /// </summary>
        public int MessageType
        {
            set
            {
                Visibility yesNo = value == (int)eDialogType.YESNO ? Visibility.Visible : Visibility.Collapsed;
                btnYes.Visibility = yesNo;
                btnNo.Visibility = yesNo;
                btnOK.Visibility = value == (int)eDialogType.YESNO ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// True only when Yes was clicked.
        /// </summary>
        public bool IsClickYES { get; private set; }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            IsClickYES = true;
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
