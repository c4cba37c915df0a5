/*
 * A function button whose click makes its FunctionViewModel the only selected entry among
 * FunctionViewModels. A DataContext of any other type is ignored.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace eSecurity.Control
{
    public partial class MainFunctionButton : UserControl
    {
        public MainFunctionButton()
        {
            InitializeComponent();
        }

        private void tb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            eSecurity.ViewModel.FunctionViewModel vm = this.DataContext as
                eSecurity.ViewModel.FunctionViewModel;
            if (vm == null)
                return;
            // Every entry, this one included, is deselected before this one is selected.
            foreach (eSecurity.ViewModel.FunctionViewModel funvm in vm.FunctionViewModels)
            {
                funvm.IsSelected = false;
            }
            vm.IsSelected = true;
        }

    }
}
