/*
 * A row control that shows an index number, an address and a name, and switches the two text boxes
 * between locked and editable. Clicks on the edit and clear images are passed on to the
 * DeleteClick and EditSaveClick handlers that the host assigns, with the control itself as sender.
 * The edit state lives in isinedit. IsInEdit and SetItemEnable both set it, but only SetItemEnable
 * also updates the text boxes and the icon.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace eSecurity.Control
{
    public partial class Caller : UserControl
    {
        private bool isinedit;
        /// <summary>
        /// These are public delegate fields, not events, so assigning one replaces any handler
        /// already stored there.
        /// </summary>
        public EventHandler DeleteClick;
        public EventHandler EditSaveClick;

        /// <summary>
        /// This property can only be set, and it applies one font size to both labels.
        /// </summary>
        public int Size
        {
            set
            {
                labAddress.FontSize = value;
                labName.FontSize = value;
            }
        }
        public string IndexNum
        {
            set
            {
                labNo.Content = value;
            }
        }

        public string SensorAddress
        {
            get
            {
                return txtAddress.Text;
            }
            set
            {
                txtAddress.Text = value;
            }
        }

        public string SensorName
        {
            get
            {
                return txtName.Text;
            }
            set
            {
                txtName.Text = value;
            }
        }

        public bool IsInEdit
        {
            get
            {
                return isinedit;
            }
            set
            {
                isinedit = value;
            }
        }

        /// <summary>
        /// With true, the boxes unlock and the icon shows the completion image. With false, they
        /// lock again and the icon goes back to the rename image.
        /// </summary>
        public void SetItemEnable(bool flag)
        {
            isinedit = flag;
            if (flag)
            {
                txtAddress.IsEnabled = true;
                txtName.IsEnabled = true;
                imgEdit.Source = new BitmapImage(new Uri(@"/eSecurity;component/img/imgcomplete.png", UriKind.RelativeOrAbsolute));
            }
            else
            {
                txtAddress.IsEnabled = false;
                txtName.IsEnabled = false;
                imgEdit.Source = new BitmapImage(new Uri(@"/eSecurity;component/img/setting_title_icon_rename.png", UriKind.RelativeOrAbsolute));
            }
        }
        public void ClearData()
        {
            txtAddress.Text = string.Empty;
            txtName.Text = string.Empty;
        }

        public Caller()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handler is called with null EventArgs, so handlers must not read e.
        /// </summary>
        private void imgEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (EditSaveClick != null)
                EditSaveClick(this, null);
        }

        private void imgClear_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DeleteClick != null)
                DeleteClick(this, null);
        }


    }
}
