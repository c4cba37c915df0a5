/*
 * Holds a selectable, named function entry as WPF dependency properties so the UI can bind to it.
 * It also records every constructed instance in one static list, which any instance exposes
 * through FunctionViewModels.
 */
using System.Collections.Generic;
using System.Windows;

namespace eSecurity.ViewModel
{
    public class FunctionViewModel : DependencyObject
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(FunctionViewModel), new PropertyMetadata(false));

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(FunctionViewModel), new PropertyMetadata(string.Empty));
        
        /// <summary>
        /// All instances share this list, which the constructor creates on first use and then only
        /// adds to. As a static reference, it keeps each constructed instance reachable for as long
        /// as the list holds it.
        /// </summary>
        static List<FunctionViewModel> viewModeList;

        public FunctionViewModel()
        {
            if (viewModeList == null)
            {
                viewModeList = new List<FunctionViewModel>();
            }
            viewModeList.Add(this);
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        /// <summary>
        /// Every instance returns the same shared list, and the list is never null here because the
        /// constructor of the calling instance has already created it.
        /// </summary>
        public List<FunctionViewModel> FunctionViewModels
        {
            get { return viewModeList; }
        }
    }
}
