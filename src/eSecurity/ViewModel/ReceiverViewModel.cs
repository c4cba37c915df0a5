/*
 * Exposes one receiver definition as bindable dependency properties. Assigning ReceiverDef, as the
 * constructor does, copies the definition's id, name, phone number, send count and message text
 * into the properties and keeps the definition itself. The copy goes one way only, since the
 * property setters just call SetValue and never touch receiverDef. A receiver whose phone number
 * is null or empty is put into edit mode.
 */
using System.Windows;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Utilities;

namespace eSecurity.ViewModel
{
    public class ReceiverViewModel : DependencyObject
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ReceiverViewModel), new PropertyMetadata(false));

        public static readonly DependencyProperty IsEditProperty =
            DependencyProperty.Register("IsEdit", typeof(bool), typeof(ReceiverViewModel), new PropertyMetadata(false));

        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("Id", typeof(int), typeof(ReceiverViewModel), new PropertyMetadata(0));

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(ReceiverViewModel), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty PhoneNumberProperty =
            DependencyProperty.Register("PhoneNumber", typeof(string), typeof(ReceiverViewModel), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Send count defaults to 1 and the message text to a fixed string, but these defaults show
        /// only until ReceiverDef is assigned, which the constructor does at once.
        /// </summary>
        public static readonly DependencyProperty SendCountProperty =
            DependencyProperty.Register("SendCount", typeof(int), typeof(ReceiverViewModel), new PropertyMetadata(1));
        public static readonly DependencyProperty SmsContentProperty =
            DependencyProperty.Register("SmsContent", typeof(string), typeof(ReceiverViewModel), new PropertyMetadata("请立即到我处解决问题！"));

        private ReceiverDef receiverDef;

        public ReceiverViewModel(ReceiverDef rvDef)
        {
            ReceiverDef = rvDef;
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool IsEdit
        {
            get { return (bool)GetValue(IsEditProperty); }
            set { SetValue(IsEditProperty, value); }
        }

        public int Id
        {
            get { return (int)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        public string PhoneNumber
        {
            get { return (string)GetValue(PhoneNumberProperty); }
            set { SetValue(PhoneNumberProperty, value); }
        }

        public int SendCount
        {
            get { return (int)GetValue(SendCountProperty); }
            set { SetValue(SendCountProperty, value); }
        }

        public string SmsContent
        {
            get { return (string)GetValue(SmsContentProperty); }
            set { SetValue(SmsContentProperty, value); }
        }

        public ReceiverDef ReceiverDef
        {
            get
            {
                return receiverDef;
            }
            set
            {
                // The values are copied before receiverDef is stored, so a null value throws at
                // value.id and leaves the earlier definition in place. A null name, phone number
                // or sms in the definition replaces the registered defaults with null.
                Id = value.id;
                Name = value.name;
                PhoneNumber = value.phonenumber;
                SendCount = value.sendcount;
                SmsContent = value.sms;
                receiverDef = value;

                // When the copied phone number is null or empty, for example a receiver with no
                // number yet, IsEdit is turned on. A definition that has a number leaves IsEdit as
                // it was rather than clearing it.
                if (string.IsNullOrEmpty(PhoneNumber) && string.IsNullOrEmpty(PhoneNumber))
                {
                    IsEdit = true;
                }
            }
        }
    }       
}
