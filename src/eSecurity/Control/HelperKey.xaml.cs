/*
 * A key tile whose DataContext is expected to be a HelperKeyViewModel. A click or double-click
 * makes that view model the only selected one among its siblings in HelperKeyViewModels. A
 * double-click also unlocks the name box. Losing focus locks the box again and, if the text is
 * valid, writes the trimmed name to HelperKeyParam.name. GetCurrentKeyParam builds a new Param
 * from the box and the view model for saving.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GaldaDex.IntelliControl.Utilities;
using GaldaDex.IntelliControl.Entities;


namespace eSecurity.Control
{
    public partial class HelperKey : UserControl
    {
        public HelperKey()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.DataContext == null)
                return;

            eSecurity.ViewModel.HelperKeyViewModel vm = this.DataContext as
                eSecurity.ViewModel.HelperKeyViewModel;
            if (vm == null)
                return;
            // Every sibling is deselected first, then this one is selected, so exactly one key
            // stays selected.
            foreach (eSecurity.ViewModel.HelperKeyViewModel hkvm in vm.HelperKeyViewModels)
            {
                hkvm.IsSelected = false;
            }
            vm.IsSelected = true;
        }

        private void txtName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // This runs before the DataContext checks, so the box becomes editable even when there
            // is no view model.
            txtName.IsReadOnly = false;
            if (this.DataContext == null)
                return;

            eSecurity.ViewModel.HelperKeyViewModel vm = this.DataContext as
                eSecurity.ViewModel.HelperKeyViewModel;
            if (vm == null)
                return;
            foreach (eSecurity.ViewModel.HelperKeyViewModel hkvm in vm.HelperKeyViewModels)
            {
                hkvm.IsSelected = false;
            }
            vm.IsSelected = true;
        }

        private void txtName_LostFocus(object sender, RoutedEventArgs e)
        {
            txtName.IsReadOnly = true;

            if (this.DataContext == null)
                return;

            eSecurity.ViewModel.HelperKeyViewModel vm = this.DataContext as
                eSecurity.ViewModel.HelperKeyViewModel;
            if (vm == null)
                return;

            // Invalid text is cleared and the view model keeps its old name.
            if (!ValidateData.ValidataString(txtName.Text.Trim()))
            {
                MessageBox.Show(TryFindResource("invalidXmlChar").ToString(),
                "", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                txtName.Text=string.Empty;
                return;
            }
            vm.HelperKeyParam.name = txtName.Text.Trim();
        }
        /// <summary>
        /// Returns null when there is no HelperKeyViewModel. The name is read from the text box
        /// rather than the view model, so text typed but not yet committed by LostFocus is
        /// included. The value is taken from the view model.
        /// </summary>
        public Param GetCurrentKeyParam()
        {
            if (this.DataContext == null)
                return null;

            eSecurity.ViewModel.HelperKeyViewModel vm = this.DataContext as
                eSecurity.ViewModel.HelperKeyViewModel;
            if (vm == null)
                return null;

            Param param = new Param();

            param.name = txtName.Text.Trim();
            param.value = vm.HelperKeyParam.value;
            return param;
        }
    }
}
