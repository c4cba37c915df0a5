/*
 * A clickable tile whose title can be set. A click on its grid raises AddClick with the tile as
 * sender and null event arguments.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace eSecurity.Control
{
    /// <summary>
    /// PictureBox.xaml 的交互逻辑
    /// </summary>
    public partial class PictureBox : UserControl
    {
        public PictureBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 设置标题
        /// </summary>
        public string SetName { set { labTitle.Content = value; } }

        /// <summary>
        /// This is a public delegate field rather than an event, so assigning with = replaces any
        /// earlier handler.
        /// </summary>
        public EventHandler AddClick;
      
        private void Grid_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // If no handler is attached, the click does nothing.
            if (AddClick != null) AddClick(this, null);
        }



       

    }
}
