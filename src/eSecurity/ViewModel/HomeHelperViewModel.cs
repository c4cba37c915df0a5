/*
 * Wraps a HomeAssistantDef for WPF binding. Name and Address are dependency properties whose
 * setters also write into the wrapped entity. Each entry of the entity's Params becomes a
 * HelperKeyViewModel in a dictionary keyed by that Param's value. The constructor assigns the
 * entity through HomeAssistantDef first, which copies name and addr into the dependency properties
 * before the key dictionary is built.
 */
using System.Collections.Generic;
using GaldaDex.IntelliControl.Entities;
using System.Windows;

namespace eSecurity.ViewModel
{
    /// <summary>
    /// 家庭助手viewmodel
    /// </summary>
    public class HomeHelperViewModel:DependencyObject
    {
        private Dictionary<string, HelperKeyViewModel> DictKeyViewMode;//家庭助手按键
        private HomeAssistantDef homeHelper;
        public HomeHelperViewModel(HomeAssistantDef homeHelper)
        {
            this.HomeAssistantDef=homeHelper;
            this.DictKeyViewMode = new Dictionary<string, HelperKeyViewModel>();
            HelperKeyViewModel helperKeyVm;
            foreach(Param  helperKey in homeHelper.Params)
            {
                helperKeyVm = new HelperKeyViewModel(helperKey);            
                // Dictionary.Add throws ArgumentException on a repeated key, so two Params with
                // the same value make construction fail.
                DictKeyViewMode.Add(helperKey.value,helperKeyVm);
            }
        }
        /// <summary>
        /// 家庭助手按键
        /// </summary>
        public Dictionary<string, HelperKeyViewModel> HelperKeyViewModels
        {
            get
            {
                return this.DictKeyViewMode;
            }
        }

        public HomeAssistantDef HomeAssistantDef
        {

            get { return homeHelper; }
            // homeHelper is stored before Name and Address are assigned, so their setters write
            // the values back into the new entity rather than the previous one.
            set
            {
                this.homeHelper = value;
                this.Name = value.name;
                this.Address = value.addr;
            }
        }
        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set {
                // Writes into the entity only when one is attached; the dependency property is set
                // either way.
                if (homeHelper != null)
                {
                    homeHelper.name = value;
                }
                SetValue(NameProperty, value); }
        }
        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set {
                if (homeHelper != null)
                {
                    homeHelper.addr = value;
                }
                SetValue(AddressProperty, value);
            }
        }

        public static readonly DependencyProperty NameProperty =
     DependencyProperty.Register("Name", typeof(string), typeof(HomeHelperViewModel), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty AddressProperty =
     DependencyProperty.Register("Address", typeof(string), typeof(HomeHelperViewModel), new PropertyMetadata(string.Empty));
        
    }
}
