/*
 * A user control with no behaviour of its own; the constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace eSecurity.Control
{
    /// <summary>
    /// WaitBar.xaml 的交互逻辑
    /// </summary>
    public partial class WaitBar : UserControl
    {
        public WaitBar()
        {
            InitializeComponent();
        }
    }
}
