/*
 * A WPF page that prepares one home assistant definition for the homeHelper01 control. On first
 * load, when the control has no view model, or on ReloadData, InitData makes sure the first
 * HomeAssistantDef has params for the values "10", "30", "50" and "70", fills missing receivers 1
 * and 2 with a default message, and wraps it in a new HomeHelperViewModel. Reading HomeHelperList
 * builds a filtered copy from the control's saved definition instead of returning the stored list.
 * Saving is passed to the control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Utilities;
using eSecurity.ViewModel;

namespace eSecurity
{
    /// <summary>
    /// PageHomeHelper.xaml 的交互逻辑
    /// </summary>
    public partial class PageHomeHelper : Page
    {

        #region Private

        private ConfigurationsBL configBL;
        private List<HomeAssistantDef> homeHelperList;

        #endregion

        #region Public

        /// <summary>
        /// The setter stores the list InitData starts from; the getter ignores it and builds from
        /// homeHelper01.SavedHomeAssistantDef, so a value set here is not what is read back.
        /// </summary>
        public List<HomeAssistantDef> HomeHelperList
        {
            get { return CreateAvailableHelperList(); }
            set { homeHelperList = value; }
        }

        #endregion

        #region Constructors and Destructors

        public PageHomeHelper(ConfigurationsBL configBL)
        {
            this.InitializeComponent();

            this.configBL = configBL;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 初始ｈｅｌｐｅｒ界面数据
        /// </summary>
        private void InitData()
        {
            // A null or empty list gets one definition with id 1; only element 0 is used
            // afterwards.
            if (homeHelperList == null)
                homeHelperList = new List<HomeAssistantDef>();

            if (homeHelperList.Count == 0)
            {
                homeHelperList.Add(new HomeAssistantDef() { id = 1 });
            }

            // Four fixed param values are checked in turn; the default branch cannot be reached
            // because i runs from 0 to 3.
            for (int i = 0; i < 4; i++)
            {
                string value = null;
                switch (i)
                {
                    case 0:
                        value = "10";
                        break;
                    case 1:
                        value = "30";
                        break;
                    case 2:
                        value = "50";
                        break;
                    case 3:
                        value = "70";
                        break;
                    default:
                        value = null;
                        break;
                }

                Param p = null;

                // Params are matched by their string value, and the first match wins.
                foreach (Param paramValue in homeHelperList[0].Params)
                {
                    if (value.Equals(paramValue.value))
                    {
                        p = paramValue;
                        break;
                    }
                }

                // A param that already has two or more receivers is left alone whatever their ids;
                // for example receivers with ids 1 and 3 count as two, so nothing is added.
                if (p == null || p.ReceiverDefList.Count < 2)
                {
                    if (p == null)
                    {
                        p = new Param() { value = value };
                        homeHelperList[0].Params.Add(p);
                    }

                    // Collects which of the ids 1 and 2 are absent; a list holding only id 2 gives
                    // countnext = [1].
                    List<int> countnext = new List<int>();

                    for (int j = 0; j < 2; j++)
                    {
                        bool v = false;

                        foreach (ReceiverDef r in p.ReceiverDefList)
                        {
                            if (j + 1 == r.id)
                            {
                                v = true;
                                break;
                            }
                        }

                        if (!v)
                        {
                            countnext.Add(j + 1);
                        }
                    }

                    foreach (int j in countnext)
                    {
                        // Id 1 is inserted at the front and id 2 appended, so a filled list reads
                        // 1 then 2.
                        if (j == 1)
                        {
                            p.ReceiverDefList.Insert(0, new ReceiverDef() { id = j, sms = "请立即到我处解决问题！" });
                        }
                        else
                        {
                            p.ReceiverDefList.Add(new ReceiverDef() { id = j, sms = "请立即到我处解决问题！" });
                        }
                    }
                }
            }

            // Each call builds a new view model, replacing any earlier one on the control.
            homeHelper01.HomeHelperViewModel = new HomeHelperViewModel(homeHelperList[0]);
        }

        private List<HomeAssistantDef> CreateAvailableHelperList()
        {
            List<HomeAssistantDef> availableHomeList = new List<HomeAssistantDef>();

            // Reads what the control has saved, not homeHelperList.
            HomeAssistantDef home = homeHelper01.SavedHomeAssistantDef;

            HomeAssistantDef availableHome = new HomeAssistantDef();
            availableHome.id = home.id;
            availableHome.name = home.name;
            availableHome.addr = home.addr;

            foreach (Param param in home.Params)
            {
                Param availableParam = new Param();
                availableParam.name = param.name;
                availableParam.value = param.value;

                foreach (ReceiverDef r in param.ReceiverDefList)
                {
                    // Receivers lacking a phone number or a message are dropped, and a param left
                    // with no receivers is omitted; a param whose only receiver has an empty phone
                    // number does not appear in the result.
                    if (!string.IsNullOrEmpty(r.phonenumber)
                        && !string.IsNullOrEmpty(r.sms))
                    {
                        availableParam.ReceiverDefList.Add(r);
                    }
                }

                if (availableParam.ReceiverDefList.Count > 0)
                {
                    availableHome.Params.Add(availableParam);
                }
            }

            // The result always holds exactly one definition.
            availableHomeList.Add(availableHome);

            return availableHomeList;
        }

        #endregion

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // InitData runs only when the control has no view model yet, so loading the page
                // again does not rebuild the data.
                if (homeHelper01.HomeHelperViewModel == null)
                {
                    InitData();
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown in full in an error message box instead of propagating.
                MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 重新加载数据
        /// </summary>
        public void ReloadData()
        {
            try
            {
                InitData();

                // The control reloads after its new view model has been assigned.
                homeHelper01.ReloadData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public bool SaveData()
        {
            // Returns the control's result unchanged.
            return homeHelper01.SaveData();
        }
    }
}
