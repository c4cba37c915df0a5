/*
 * An edit panel for one home-assistant device: an address and four keys, looked up as "10", "30",
 * "50" and "70", each with two receivers. HomeHelperViewModel must be set before Loaded or
 * ReloadData. InitData then binds the address box two-way and hands the key view models and
 * receiver entries to the child controls as their DataContext. The address is checked when focus
 * leaves its box. SaveData builds a new HomeAssistantDef from what the controls currently show and
 * exposes it through SavedHomeAssistantDef, so callers should read that only after a true return.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Utilities;


namespace eSecurity.Control
{
    public partial class HelperSwitch : UserControl
    {
        /// <summary>
        /// This is null until SaveData first runs. Each call replaces it at the start, so after a
        /// false return it holds a partly filled definition.
        /// </summary>
        private HomeAssistantDef savedHomeAssistantDef = null;
        private eSecurity.ViewModel.HomeHelperViewModel helperVm;

        public HelperSwitch()
        {
            InitializeComponent();
        }

        public HomeAssistantDef SavedHomeAssistantDef
        {
            get { return savedHomeAssistantDef; }
        }

        public eSecurity.ViewModel.HomeHelperViewModel HomeHelperViewModel
        {
            get { return helperVm; }
            set { helperVm = value; }
        }

        /// <summary>
        /// Exceptions are reported with their full text in a message box and not rethrown.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                InitData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Rebuilds the bindings after HomeHelperViewModel has been replaced.
        /// </summary>
        public void ReloadData()
        {
            try
            {
                InitData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void InitData()
        {
            // Without a view model, the controls keep whatever bindings and contexts they already
            // have.
            if (helperVm == null)
                return;

            // The binding is built in code because its source is helperVm, not the control's
            // DataContext.
            Binding txtAddrBinding = new Binding();
            txtAddrBinding.Path = new PropertyPath("Address");
            txtAddrBinding.Source = helperVm;
            txtAddrBinding.Mode = BindingMode.TwoWay;
            txtAddr.SetBinding(TextBox.TextProperty, txtAddrBinding);

            #region Key view models as data contexts
            // These lookups assume all four keys are present and that each has at least two
            // receivers. An exception from them reaches the catch blocks in the callers.
            btnKey10.DataContext = helperVm.HelperKeyViewModels["10"];
            btnKey30.DataContext = helperVm.HelperKeyViewModels["30"];
            btnKey50.DataContext = helperVm.HelperKeyViewModels["50"];
            btnKey70.DataContext = helperVm.HelperKeyViewModels["70"];

            // Receiver controls are named by key plus position: rv101 is key "10" at
            // ReceiverList[0], and rv102 is the same key at ReceiverList[1].
            rv101.DataContext = helperVm.HelperKeyViewModels["10"].ReceiverList[0];
            rv102.DataContext = helperVm.HelperKeyViewModels["10"].ReceiverList[1];
            rv301.DataContext = helperVm.HelperKeyViewModels["30"].ReceiverList[0];
            rv302.DataContext = helperVm.HelperKeyViewModels["30"].ReceiverList[1];
            rv501.DataContext = helperVm.HelperKeyViewModels["50"].ReceiverList[0];
            rv502.DataContext = helperVm.HelperKeyViewModels["50"].ReceiverList[1];
            rv701.DataContext = helperVm.HelperKeyViewModels["70"].ReceiverList[0];
            rv702.DataContext = helperVm.HelperKeyViewModels["70"].ReceiverList[1];

            // The parameter borders get the key view model so that bdParam_GotFocus can find it
            // through the sender.
            bdParam10.DataContext = helperVm.HelperKeyViewModels["10"];
            bdParam30.DataContext = helperVm.HelperKeyViewModels["30"];
            bdParam50.DataContext = helperVm.HelperKeyViewModels["50"];
            bdParam70.DataContext = helperVm.HelperKeyViewModels["70"];

            line10.DataContext = helperVm.HelperKeyViewModels["10"];
            line30.DataContext = helperVm.HelperKeyViewModels["30"];
            line50.DataContext = helperVm.HelperKeyViewModels["50"];
            line70.DataContext = helperVm.HelperKeyViewModels["70"];
            #endregion
        }

        /// <summary>
        /// GotFocus bubbles up from controls inside the border, so focusing any field of a key
        /// selects that key alone, as a click on HelperKey does.
        /// </summary>
        private void bdParam_GotFocus(object sender, RoutedEventArgs e)
        {
            Console.WriteLine("Got Foucus > {0}", e.OriginalSource.ToString());
            if (sender == null)
                return;

            Border bd = sender as Border;
            if (bd == null)
                return;

            if (bd.DataContext == null)
                return;

            eSecurity.ViewModel.HelperKeyViewModel vm = bd.DataContext as
                eSecurity.ViewModel.HelperKeyViewModel;
            if (vm == null)
                return;
            foreach (eSecurity.ViewModel.HelperKeyViewModel hkvm in vm.HelperKeyViewModels)
            {
                hkvm.IsSelected = false;
            }
            vm.IsSelected = true;
        }

        /// <summary>
        /// An empty address is allowed. For a non-empty invalid one, setting Handled cancels the
        /// focus change, so focus stays in the box until the text is corrected or cleared.
        /// </summary>
        private void txtAddr_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

            if (txtAddr.Text.Trim().Length == 0)
                return;
            string address = txtAddr.Text.Trim();
            if (!ValidateData.ValidateAddress(address))
            {
                e.Handled = true;
                eSecurity.Dialog.FrmMessage win = new eSecurity.Dialog.FrmMessage();

                win.MessageText = TryFindResource("homeHelperAddressError").ToString();
                win.ShowDialog();
                return;
            }
            // Written explicitly as well as through the two-way binding, so the view model holds
            // the trimmed text.
            helperVm.Address = txtAddr.Text.Trim();
        }

        /// <summary>
        /// Only writes trace output for Return; it changes nothing.
        /// </summary>
        private void txtAddr_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Console.WriteLine("Helper ViewModel Address = {0}", helperVm.Address);
                Console.WriteLine("Helper TextBox   Address = {0}", txtAddr.Text);
            }
        }

        /// <summary>
        /// Stops at the first invalid input, shows a dialog and returns false. It returns true once
        /// all present keys have been collected.
        /// </summary>
        public bool SaveData()
        {
            savedHomeAssistantDef = new HomeAssistantDef();
            string s = txtAddr.Text.Trim();

            // "" passes because of the length test; "abc" fails only if ValidateAddress rejects
            // it.
            if (s.Length > 0 && !ValidateData.ValidateAddress(s))
            {
                eSecurity.Dialog.FrmMessage frmM = new eSecurity.Dialog.FrmMessage();

                frmM.MessageText = this.TryFindResource("EntertheAddress").ToString();
                frmM.ShowDialog();
                return false;
            }
            savedHomeAssistantDef.addr = txtAddr.Text.Trim();
            // The id and the name come from the view model's definition, not from the controls.
            savedHomeAssistantDef.id = helperVm.HomeAssistantDef.id;
            savedHomeAssistantDef.name = helperVm.HomeAssistantDef.name;
            #region Collect key parameters
            // param is null when btnKey10 has no HelperKeyViewModel, and then that key is skipped.
            // The name is checked again because GetCurrentKeyParam reads the raw text box, which
            // may hold text that LostFocus has not yet validated.
            Param param = btnKey10.GetCurrentKeyParam();
            if (param != null)
            {
                if (!ValidateData.ValidataString(param.name))
                {
                    eSecurity.Dialog.FrmMessage winMsg = new eSecurity.Dialog.FrmMessage();
                    winMsg.MessageText = TryFindResource("invalidXmlChar").ToString();
                    winMsg.ShowDialog();
                    return false;
                }
                // Receivers are added after the Param is stored. Because the same object is
                // referenced, they still appear in Params, in the order rv101 then rv102.
                savedHomeAssistantDef.Params.Add(param);
                param.ReceiverDefList.Add(rv101.GetCurrentReceiverDef());
                param.ReceiverDefList.Add(rv102.GetCurrentReceiverDef());
            }
            param = btnKey30.GetCurrentKeyParam();
            if (param != null)
            {
                if (!ValidateData.ValidataString(param.name))
                {
                    eSecurity.Dialog.FrmMessage winMsg = new eSecurity.Dialog.FrmMessage();
                    winMsg.MessageText = TryFindResource("invalidXmlChar").ToString();
                    winMsg.ShowDialog();
                    return false;
                }
                savedHomeAssistantDef.Params.Add(param);
                param.ReceiverDefList.Add(rv301.GetCurrentReceiverDef());
                param.ReceiverDefList.Add(rv302.GetCurrentReceiverDef());
            }
            param = btnKey50.GetCurrentKeyParam();
            if (param != null)
            {
                if (!ValidateData.ValidataString(param.name))
                {
                    eSecurity.Dialog.FrmMessage winMsg = new eSecurity.Dialog.FrmMessage();
                    winMsg.MessageText = TryFindResource("invalidXmlChar").ToString();
                    winMsg.ShowDialog();
                    return false;
                }
                savedHomeAssistantDef.Params.Add(param);
                param.ReceiverDefList.Add(rv501.GetCurrentReceiverDef());
                param.ReceiverDefList.Add(rv502.GetCurrentReceiverDef());
            }
            param = btnKey70.GetCurrentKeyParam();
            if (param != null)
            {
                if (!ValidateData.ValidataString(param.name))
                {
                    eSecurity.Dialog.FrmMessage winMsg = new eSecurity.Dialog.FrmMessage();
                    winMsg.MessageText = TryFindResource("invalidXmlChar").ToString();
                    winMsg.ShowDialog();
                    return false;
                }
                savedHomeAssistantDef.Params.Add(param);
                param.ReceiverDefList.Add(rv701.GetCurrentReceiverDef());
                param.ReceiverDefList.Add(rv702.GetCurrentReceiverDef());
            }
            #endregion
            return true;
        }


    }
}
