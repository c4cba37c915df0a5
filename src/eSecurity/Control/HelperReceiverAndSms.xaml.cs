/*
 * A user control for editing one receiver: a phone number, a name and an SMS text, held in a
 * ReceiverViewModel set as its DataContext. The edit icon toggles the view model's IsEdit flag.
 * The first click enters edit mode, and the second checks the text boxes and copies them into
 * ReceiverDef. The clear icon asks for confirmation, then empties the boxes and the view model and
 * restores the default SMS text. GetCurrentReceiverDef hands out whatever ReceiverDef holds at
 * that moment.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GaldaDex.IntelliControl.Entities.Enum;

namespace eSecurity.Control
{
    /// <summary>
    /// HelperReceiverAndSms.xaml 的交互逻辑
    /// </summary>
    public partial class HelperReceiverAndSms : UserControl
    {
        public HelperReceiverAndSms()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The two text boxes are cleared even when there is no view model, so the control looks
        /// empty in either case.
        /// </summary>
        public void ClearData()
        {
            txtReceiverNo.Clear();
            txtReceiverName.Clear();

            if (DataContext == null)
            {
                return;
            }
           
            ViewModel.ReceiverViewModel it = this.DataContext as ViewModel.ReceiverViewModel;
            it.PhoneNumber = string.Empty;
            it.Name = string.Empty;
            // SmsContent is set to null before the default text, so the second assignment always
            // changes the value, even if it already held the default.
            it.SmsContent = null;
            it.SmsContent = "请立即到我处解决问题！";
            // ReceiverDef is reset as well, so GetCurrentReceiverDef returns empty fields right
            // after a clear, with no save needed.
            it.ReceiverDef.name = string.Empty;
            it.ReceiverDef.phonenumber = string.Empty;
            it.ReceiverDef.sms = "请立即到我处解决问题！";
            // This leaves the control in edit mode, so the next edit click validates and saves
            // rather than just entering edit mode.
            it.IsEdit = true;
            
        }

        /// <summary>
        /// Clearing happens only when the user answers Yes in the confirmation dialog; any other
        /// answer leaves the data untouched.
        /// </summary>
        private void imgClear_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Dialog.FrmMessage m = new Dialog.FrmMessage();
            m.MessageText = this.TryFindResource("DeltheMassage").ToString();
            m.MessageType = (int)eDialogType.YESNO;
            m.ShowDialog();
            if (!m.IsClickYES)
                return;

            imgClear.Focus();

            ClearData();
        }

        /// <summary>
        /// This works as a toggle. When IsEdit is false, the click only turns editing on. When it
        /// is true, the click validates the text boxes and saves them.
        /// </summary>
        private void imgEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ViewModel.ReceiverViewModel it = this.DataContext as ViewModel.ReceiverViewModel;
                if (it == null)return;

                if (!it.IsEdit)
                {
                    it.IsEdit = true;
                }
                else
                {
                    // The values are taken from the text boxes, not from the view model, and are
                    // trimmed, so input that is only spaces counts as empty.
                    string phonenumber = txtReceiverNo.Text.Trim();
                    string name = txtReceiverName.Text.Trim();
                    string sms = txtSms.Text.Trim();
                    Console.WriteLine("Textbox      {0}-{1}-{2}",phonenumber,name,sms);
                    Console.WriteLine("Rv ViewModel {0}-{1}-{2}", it.PhoneNumber,it.Name,it.SmsContent);
                    // The checks run in a fixed order: empty number, number format, name
                    // characters, empty SMS, SMS characters. The first failure focuses its box,
                    // shows a message and returns. ReceiverDef is not changed and edit mode stays
                    // on.
                    if (phonenumber.Length == 0)
                    {

                        this.txtReceiverNo.Focus();
                        MessageBox.Show(this.TryFindResource("EntertheequalNum").ToString(), "", MessageBoxButton.OK,
                                 MessageBoxImage.Asterisk);
                        return;
                    }
                    if ( !GaldaDex.IntelliControl.Utilities.ValidateData.ValidatePhoneNumber(phonenumber) )
                    {

                        this.txtReceiverNo.Focus();
                         MessageBox.Show(this.TryFindResource("EntertheequalNum").ToString(), "", MessageBoxButton.OK,
                                 MessageBoxImage.Asterisk);
                        return;
                    }
                    if (!GaldaDex.IntelliControl.Utilities.ValidateData.ValidataString(name))
                    {

                        this.txtReceiverName.Focus();
                        MessageBox.Show(this.TryFindResource("invalidXmlChar").ToString(), "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    if (sms.Length == 0)
                    {

                        this.txtSms.Focus();
                        MessageBox.Show(this.TryFindResource("enterSmsContent").ToString(), "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                    if (!GaldaDex.IntelliControl.Utilities.ValidateData.ValidataString(sms))
                    {

                        this.txtSms.Focus();
                        MessageBox.Show(this.TryFindResource("invalidXmlChar").ToString(), "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }


                    // This point is reached only when every check has passed, so ReceiverDef never
                    // holds a half-validated entry.
                    it.ReceiverDef.phonenumber = phonenumber;
                    it.ReceiverDef.name = name;
                    it.ReceiverDef.sms = sms;


                    // Leaving edit mode here means the next click starts a new edit.
                    it.IsEdit = false;
                }

            }
            catch( Exception ex ){ MessageBox.Show( ex.Message ); }
                

            

        }


        /// <summary>
        /// Returns null when the DataContext is not a ReceiverViewModel.
        /// </summary>
        public GaldaDex.IntelliControl.Entities.ReceiverDef GetCurrentReceiverDef()
        {
            ViewModel.ReceiverViewModel it = this.DataContext as ViewModel.ReceiverViewModel;
            if( it == null )return null;
            return it.ReceiverDef;
        }
    }
}
