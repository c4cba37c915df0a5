/*
 * An about window. The close image swaps between two pictures on mouse enter and leave, and closes
 * the window on click. The tbUri text turns blue while hovered and opens a web address in the
 * system's default handler when clicked. A button also closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using System.Diagnostics;

namespace eSecurity.Dialog
{
    /// <summary>
    /// FrmAbout.xaml 的交互逻辑
    /// </summary>
    public partial class FrmAbout : Window
    {
        public FrmAbout()
        {
            InitializeComponent();
        }

        private void imgClose_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // A new BitmapImage is built from the relative path on every hover change, not cached.
            imgClose.Source = new BitmapImage(new Uri("/img/delete_u.png", UriKind.RelativeOrAbsolute));
        }

        private void imgClose_MouseLeave_1(object sender, MouseEventArgs e)
        {
            imgClose.Source = new BitmapImage(new Uri("/img/delete_o.png", UriKind.RelativeOrAbsolute));
        }

        private void imgClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            this.Close();
        }

        private void TextBlock_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // The handler's name says TextBlock, but it always recolours tbUri. White is restored
            // on leave.
            tbUri.Foreground = Brushes.Blue;
        }

        private void TextBlock_MouseLeave_1(object sender, MouseEventArgs e)
        {
            tbUri.Foreground = Brushes.White;
        }

        private void tbUri_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Any failure to launch the address is swallowed, so the window stays open and no
            // message is shown.
            try
            {
                Process.Start("http://www.galdadex.com");
            }
            catch { }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

     
    }
}
