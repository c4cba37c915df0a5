/*
 * A WPF user control that edits one SMS receiver entry: phone number, name, message text and
 * per-send count, each read back trimmed from its text box. Edit mode is switched through
 * SetEditState, which swaps the edit icon and enables or disables the four text boxes on a light
 * blue or white grid; the constructor starts it disabled. Clicks on the delete and edit icons are
 * passed to the DeleteClick and EditSaveClick handlers, so the host decides what deleting or
 * saving means.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System;
using System.Windows.Input;

namespace eSecurity.Control
{
    /// <summary>
    ///ReceiverAndSms.xaml 的交互逻辑
    /// </summary>
    public partial class ReceiverAndSms : UserControl
    {

        #region Public

        /// <summary>
        /// The getter reads only labReceiverNo's font size, truncated to int; the setter gives the
        /// same size to all four labels.
        /// </summary>
        public int Size { get { return (int)labReceiverNo.FontSize; } set { labReceiverNo.FontSize = value; labReceiverName.FontSize = value; labSms.FontSize = value; labcount.FontSize = value; } }
        private bool iseditstate = false;
        /// <summary>
        /// 接收者电话
        /// </summary>
        public string ReceiverNo
        {
            // Trimmed on read, so spaces the user types at either end never reach callers; the
            // setter stores the value as given.
            get { return txtReceiverNo.Text.Trim(); }
            set { txtReceiverNo.Text = value; }
        }

        /// <summary>
        /// 接收者名称
        /// </summary>
        public string ReceiverName
        {
            get { return txtReceiverName.Text.Trim(); }
            set { txtReceiverName.Text = value; }
        }

        /// <summary>
        /// 短信内容
        /// </summary>
        public string SMSContent
        {
            get { return txtSms.Text.Trim(); }
            set { txtSms.Text = value; }
        }

        /// <summary>
        /// 单次发送次数
        /// </summary>
        public string SendCount
        {
            get { return txtSendCount.Text.Trim(); }
            set { txtSendCount.Text = value; }
        }

        /// <summary>
        /// 是否自动申报控制短信内容判断变量
        /// </summary>
        public bool IsAutoReportControl { get; set; }

        /// <summary>
        /// 编辑状态
        /// </summary>
        public bool IsEditState
        {
            get
            {
                return iseditstate;
            }
            set
            {
                // Only the icon changes here; the text boxes keep their enabled state, so
                // SetEditState is the call that also toggles editing.
                iseditstate = value;
                if (iseditstate)
                    imgEdit.Source = new BitmapImage(new Uri("/eSecurity;component/img/imgcomplete.png", UriKind.RelativeOrAbsolute));
                else
                    imgEdit.Source = new BitmapImage(new Uri("/eSecurity;component/img/setting_title_icon_rename.png", UriKind.RelativeOrAbsolute));
            }
        }

        #endregion

        /// <summary>
        /// 显示控件
        /// </summary>
        /// <param name="flag"></param>
        public void SetVisible(bool flag)
        {
            setvisible(flag);
        }

        /// <summary>
        /// 显示控件
        /// </summary>
        /// <param name="flag"></param>
        private void setvisible(bool flag)
        {
            // A false flag does nothing, so this call never hides the control; a collapsed control
            // stays collapsed.
            if (!flag)
            {
                return;
            }
            this.Visibility = System.Windows.Visibility.Visible;
        }
        /// <summary>
        /// 显示控件
        /// </summary>
        /// <param name="flag"></param>
        public void SetCountVisible(bool flag)
        {
            // The count label and its text box are always shown or collapsed together.
            if (flag)//显示
            {
                labcount.Visibility = System.Windows.Visibility.Visible;
                txtSendCount.Visibility = System.Windows.Visibility.Visible;
            }
            else//隐藏
            {
                labcount.Visibility = System.Windows.Visibility.Collapsed;
                txtSendCount.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearData()
        {
            ReceiverNo = string.Empty;
            ReceiverName = string.Empty;

            // The default message comes from a resource whose key depends on IsAutoReportControl:
            // "SMSContents" when true, "SMSContent" otherwise.
            if (this.IsAutoReportControl)
            {
                SMSContent = this.TryFindResource("SMSContents").ToString();
            }
            else
            {
                SMSContent = this.TryFindResource("SMSContent").ToString();
            }

            // Count resets to the text "1", since SendCount is a string property.
            SendCount = "1";
        }

        /// <summary>
        /// Sets IsEditState first, which swaps the icon, then enables or disables the text boxes
        /// and recolours the grid.
        /// </summary>
        public void SetEditState(bool flag)
        {
            IsEditState = flag;
            seteditstate(flag);
        }

        /// <summary>
        /// 设置编辑状态
        /// </summary>
        private void seteditstate(bool flag)
        {
            if (flag)
            {
                txtReceiverNo.IsEnabled = true;
                txtReceiverName.IsEnabled = true;
                txtSms.IsEnabled = true;
                txtSendCount.IsEnabled = true;
                gird1.Background = System.Windows.Media.Brushes.LightBlue;
            }
            else
            {
                txtReceiverNo.IsEnabled = false;
                txtReceiverName.IsEnabled = false;
                txtSms.IsEnabled = false;
                txtSendCount.IsEnabled = false;
                gird1.Background = System.Windows.Media.Brushes.White;
            }
        }
        public ReceiverAndSms()
        {
            this.InitializeComponent();

            // Starts read-only, showing the rename icon.
            SetEditState(false);
        }

        /// <summary>
        /// Public delegate fields rather than events, so any caller can replace the handler by
        /// assignment; both are raised with null EventArgs.
        /// </summary>
        public EventHandler DeleteClick;
        public EventHandler EditSaveClick;
        private void imgClear_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DeleteClick != null)
                DeleteClick(this, null);
        }

        private void imgEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Scrolls the boxes back to their start so the beginning of long text shows; any
                // exception is swallowed so EditSaveClick is still raised.
                txtSms.ScrollToHome();
                txtReceiverName.ScrollToHome();
                txtReceiverNo.ScrollToHome();
            }
            catch { }
            if (EditSaveClick != null)
                EditSaveClick(this, null);
        }

        private void txtSms_LostFocus_1(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Same scroll-to-start when the message box loses focus, with errors ignored.
                txtSms.ScrollToHome();
            }
            catch { }
        }
    }
}
