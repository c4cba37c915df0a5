/*
 * Wraps a key Param for binding. The constructor builds one ReceiverViewModel per ReceiverDef in
 * the param's ReceiverDefList and copies the param's name into the Name dependency property. The
 * Name setter also writes any later name back into the param. Each instance is added to a static
 * list that all instances share and return through HelperKeyViewModels.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GaldaDex.IntelliControl.Entities;
using System.Collections.ObjectModel;
using GaldaDex.IntelliControl.Utilities;

namespace eSecurity.ViewModel
{
    public class HelperKeyViewModel : DependencyObject
    {
        public static readonly DependencyProperty IsSelectedProperty =
           DependencyProperty.Register("IsSelected", typeof(bool), typeof(HelperKeyViewModel), new PropertyMetadata(false));

        public static readonly DependencyProperty IsEditProperty =
            DependencyProperty.Register("IsEdit", typeof(bool), typeof(HelperKeyViewModel), new PropertyMetadata(false));

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(string), typeof(HelperKeyViewModel), new PropertyMetadata(string.Empty));
        
        static List<HelperKeyViewModel> viewModeList;

        private Param keyParam;

        public ObservableCollection<ReceiverViewModel> ReceiverList
        {
            get;
            set;
        }

        public HelperKeyViewModel(Param keyParam)
        {
            // The param is stored before Name is assigned, so the Name setter finds keyParam
            // non-null and writes back the same value it just read. A null keyParam throws when
            // ReceiverDefList is read.
            HelperKeyParam = keyParam;
            ReceiverList = new ObservableCollection<ReceiverViewModel>();
            foreach (ReceiverDef rv in keyParam.ReceiverDefList)
            {
                ReceiverList.Add(new ReceiverViewModel(rv));
            }
            Name = keyParam.name;

            if (viewModeList == null)
            {
                viewModeList = new List<HelperKeyViewModel>();
            }
            // The constructor only adds to this static list, so after construction it holds this
            // instance and every one constructed before it.
            viewModeList.Add(this);
        }

        public List<HelperKeyViewModel> HelperKeyViewModels
        {
            get { return viewModeList; }
        }

        public Param HelperKeyParam
        {
            get { return keyParam; }
            set { keyParam = value; }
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

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set
            {
                Console.WriteLine("new KeyName > {0}", value);
                // If HelperKeyParam has since been set to null, only the dependency property
                // changes; otherwise the param's name is kept in step with Name.
                if (keyParam != null)
                {
                    keyParam.name = value;
                }
                SetValue(NameProperty, value);
            }
        }
    }
}
