/*
 * Manages up to three auto-report receivers (phone number, name and SMS text), shown as three
 * ReceiverAndSms rows inside lsbData, along with a report interval picked in cbReporttime. ClearUI
 * prepares the rows, hooks up their delete and edit/save events and collects them into
 * receiverList. ReloadData then fills the rows from autoreportDefs, which the caller supplies
 * through AutoReportDefs. Theindex counts the visible rows, and isInEdit together with nowInEdit
 * lets only one row be edited at a time. Saving a row updates only its entry in autoreportDefs,
 * while deleting a row also calls configBL.DeleteAutoReportDef and moves the later rows up by one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using eSecurity.Control;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Entities.Enum;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Utilities;
using eSecurity.Dialog;

namespace eSecurity
{
    /// <summary>
    /// PageAutoReportReceiver.xaml 的交互逻辑
    /// </summary>
    public partial class PageAutoReportReceiver : Page
    {
        #region members
        /// <summary>
        /// Entry i backs the row whose Tag is i; the delete and save paths pad the list with blank
        /// entries so that i is always in range before it is used.
        /// </summary>
        private List<AutoReportDef> autoreportDefs;
        /// <summary>
        /// Holds the last value set or read; the getter recomputes it from the combo box each time,
        /// so the field alone is not the current choice.
        /// </summary>
        private int reporttime;
        /// <summary>
        /// When all three first children of lsbData are ReceiverAndSms rows, receiverList[i] is the
        /// row whose Tag is i, and the delete shifting depends on that.
        /// </summary>
        private List<ReceiverAndSms> receiverList;
        /// <summary>
        /// Tag of the row currently in edit state; while isInEdit is true, only this row may be
        /// deleted.
        /// </summary>
        private int nowInEdit;
        /// <summary>
        /// Number of visible rows, from 0 to 3; the add button is hidden when it reaches 3 and
        /// shown again when a row is deleted.
        /// </summary>
        private int theindex;
        /// <summary>
        /// Incremented by the add button and overwritten with the deleted row's Tag in
        /// DeleteClick_Event.
        /// </summary>
        private int index;
        /// <summary>
        /// True while a row is open for editing; add, delete and edit requests on other rows are
        /// refused with the EditnowEdit message.
        /// </summary>
        private bool isInEdit;

        private ConfigurationsBL configBL;

        #endregion

        #region Get_Set

        public List<AutoReportDef> AutoReportDefs
        {
            get
            {
                return autoreportDefs;
            }
            set
            {
                autoreportDefs = value;
            }
        }

        /// <summary>
        /// Maps combo positions 0 to 3 to the values 1, 3, 7 and 15, and any other position,
        /// including -1 for no selection, to 7; the setter does the reverse, so setting 10 selects
        /// position 2 and the getter then returns 7.
        /// </summary>
        public int ReportTime
        {
            get
            {
                switch (cbReporttime.SelectedIndex)
                {
                    case 0:
                        reporttime = 1;
                        break;
                    case 1:
                        reporttime = 3;
                        break;
                    case 2:
                        reporttime = 7;
                        break;
                    case 3:
                        reporttime = 15;
                        break;
                    default:
                        reporttime = 7;
                        break;
                }
                return reporttime;
            }
            set
            {
                reporttime = value;
                switch (reporttime)
                {
                    case 1:
                        cbReporttime.SelectedIndex = 0;
                        break;
                    case 3:
                        cbReporttime.SelectedIndex = 1;
                        break;
                    case 7:
                        cbReporttime.SelectedIndex = 2;
                        break;
                    case 15:
                        cbReporttime.SelectedIndex = 3;
                        break;
                    default:
                        cbReporttime.SelectedIndex = 2;
                        break;
                }
            }
        }

        private int NowInEdit
        {
            get { return nowInEdit; }
            set { nowInEdit = value; }
        }

        public int Theindex
        {
            get { return theindex; }
            set { theindex = value; }
        }

        private int Index
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// Read-only, so only this page's handlers and ReloadData can change the edit lock.
        /// </summary>
        public bool IsInEdit
        {
            get { return isInEdit; }
        }

        #endregion
        #region method

        /// <summary>
        /// 唯一构造
        /// </summary>
        public PageAutoReportReceiver(ConfigurationsBL configBL)
        {
            InitializeComponent();

            this.configBL = configBL;
            // Must be created before ClearUI runs, because ClearUI appends the rows to it.
            receiverList = new List<ReceiverAndSms>();
            autoreportDefs = new List<AutoReportDef>();
            Theindex = 0;
            NowInEdit = 0;
            ClearUI();
            isInEdit = false;
            Init();
        }


        /// <summary>
        /// 初始化方法
        /// </summary>
        private void Init()
        {
            Index = 0;
        }

        /// <summary>
        /// 添加按钮单击事件
        /// </summary>
        private void picbxAdd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Refused while any row is in edit, so a new row cannot be opened on top of an unsaved
            // one.
            if (isInEdit)
            {
                FrmMessage msg = new FrmMessage();
                msg.MessageText = TryFindResource("EditnowEdit").ToString();
                msg.ShowDialog();
            }
            else
            {
                Index += 1;
                Theindex += 1;
                // The new row's Tag is one less than the new count: with two rows visible,
                // Theindex goes from 2 to 3, NowInEdit becomes 2 and line3 is opened while the add
                // button is hidden.
                NowInEdit = Theindex - 1;
                ReceiverDef rf = new ReceiverDef();
                rf.id = Index;
                if (Theindex == 3)
                {
                    picbxAdd.Visibility = Visibility.Hidden;
                }

                switch (Theindex)
                {
                    case 1:
                        line1.Visibility = Visibility.Visible;
                        line1.labNo.Content = Theindex.ToString();
                        isInEdit = true;
                        line1.SetEditState(true);
                        break;
                    case 2:
                        line2.Visibility = Visibility.Visible;
                        line2.labNo.Content = theindex.ToString();
                        isInEdit = true;
                        line2.SetEditState(true);
                        break;
                    case 3:
                        line3.Visibility = Visibility.Visible;
                        line3.labNo.Content = theindex.ToString();
                        isInEdit = true;
                        line3.SetEditState(true);
                        break;
                    default:
                        break;
                }
            }

        }


        /// <summary>
        /// 重载数据
        /// </summary>
        public void ReloadData()
        {
            // Resets the counters, then rebuilds Theindex by counting the entries that have a
            // phone number.
            isInEdit = false;
            Theindex = 0;
            int time = 2;
            int interval = 7;
            if (autoreportDefs != null && autoreportDefs.Count > 0)
            {
                interval = autoreportDefs[0].interval;
            }
            // Uses the first entry's interval for the combo box: 1, 3, 7 and 15 select positions 0
            // to 3, and anything else selects position 2, for example 15 selects 3 and 10 selects
            // 2.
            switch (interval)
            {
                case 1:
                    time = 0;
                    break;
                case 3:
                    time = 1;
                    break;
                case 7:
                    time = 2;
                    break;
                case 15:
                    time = 3;
                    break;
                default:
                    time = 2;
                    break;
            }
            cbReporttime.SelectedIndex = time;
            // With a null or empty list, the combo box is set but the rows keep whatever state
            // they already had.
            if (AutoReportDefs == null)
            {
                return;
            }
            if (AutoReportDefs.Count == 0)
            {
                return;
            }

            // Reads autoreportDefs[0] to [2] directly, so a non-empty list needs at least three
            // entries; an entry with no phone number hides and clears its row.
            for (int i = 0; i < 3; i++)
            {
                ReceiverAndSms ras = lsbData.Children[i] as ReceiverAndSms;
                if (ras != null)
                {
                    if (String.IsNullOrEmpty(autoreportDefs[i].phonenumber))
                    {
                        ras.Visibility = Visibility.Hidden;
                        ras.ClearData();
                    }
                    else
                    {
                        ras.ReceiverNo = autoreportDefs[i].phonenumber;
                        ras.ReceiverName = autoreportDefs[i].name;
                        ras.SMSContent = autoreportDefs[i].sms;
                        ras.SetEditState(false);
                        ras.IsEditState = false;
                        ras.Visibility = Visibility.Visible;
                        Theindex += 1;
                    }
                }
            }
            // The add button stays visible unless all three rows were filled.
            if (theindex == 3)
            {
                picbxAdd.Visibility = Visibility.Hidden;
            }
            else
            {
                picbxAdd.Visibility = Visibility.Visible;
            }
            // If the first entry has no number, row 0 is opened in edit state and the counters are
            // set to one row, so there is always a row ready to fill.
            if (String.IsNullOrEmpty(autoreportDefs[0].phonenumber))
            {
                ReceiverAndSms ras = lsbData.Children[0] as ReceiverAndSms;
                ras.Visibility = Visibility.Visible;
                ras.SetEditState(true);
                isInEdit = true;
                Theindex = 1;
                NowInEdit = 0;
            }
        }

        /// <summary>
        /// 清空界面
        /// </summary>
        public void ClearUI()
        {
            // The en-US language uses smaller fonts, 10 for both the caption and the rows instead
            // of 16 and 14.
            int fontSize = 16;
            int receiverFontSize = 14;
            if (AppParam.DefaultLanguage == "en-US")
            {
                fontSize = 10;
                receiverFontSize = 10;
            }
            textblock.FontSize = fontSize;
            
            cbReporttime.SelectedIndex = 2;
            // Each call adds the rows to receiverList and subscribes the delete and edit/save
            // handlers again.
            for (int i = 0; i < 3; i++)
            {
                ReceiverAndSms ras = lsbData.Children[i] as ReceiverAndSms;
                if (ras != null)
                {
                    ras.Size = receiverFontSize;
                    // The Tag is the row's position, which the handlers use as the index into both
                    // autoreportDefs and receiverList.
                    ras.Tag = i;
                    ras.IsAutoReportControl = true;
                    ras.labNo.Content = i + 1;
                    ras.ReceiverNo = String.Empty;
                    ras.ReceiverName = String.Empty;
                    // Rows start with the SMSContents resource text as their default message and
                    // stay hidden until they are added or loaded.
                    ras.SMSContent = TryFindResource("SMSContents").ToString();
                    ras.DeleteClick += DeleteClick_Event;
                    ras.EditSaveClick += EditSaveClick_Event;
                    ras.SetCountVisible(false);
                    ras.Visibility = Visibility.Hidden;
                    receiverList.Add(ras);
                }
            }
        }

        /// <summary>
        /// 删除单击事件
        /// </summary>
        private void DeleteClick_Event(object sender, EventArgs e)
        {
            // Ignores senders that are not ReceiverAndSms rows.
            ReceiverAndSms ras = sender as ReceiverAndSms;
            if (ras != null)
            {
                int index = (int)ras.Tag;
                Index = index;
                int dex = index;
                // While a row is in edit, only that same row can be deleted; any other row shows
                // the EditnowEdit message.
                if (isInEdit && index != nowInEdit)
                {
                    FrmMessage msg = new FrmMessage();
                    msg.MessageText = TryFindResource("EditnowEdit").ToString();
                    msg.ShowDialog();
                }
                else
                {
                    FrmMessage msg = new FrmMessage();
                    msg.MessageText = TryFindResource("DeltheMassage").ToString();
                    msg.MessageType = (int)eDialogType.YESNO;
                    msg.ShowDialog();
                    // Nothing changes unless the user confirms with YES.
                    if (!msg.IsClickYES)
                    {
                        return;
                    }
                    ras.SetVisible(false);
                    ras.SetEditState(false);
                    if (Theindex == 3)
                    {
                        picbxAdd.Visibility = Visibility.Visible;
                    }
                    // Moves each later visible row up by one and then blanks the last one; with
                    // three rows and Tag 0 deleted, rows 0 and 1 take the values of rows 1 and 2,
                    // and row 2 is cleared.
                    while (dex < Theindex - 1)
                    {
                        receiverList[dex].ReceiverNo = receiverList[dex + 1].ReceiverNo;
                        receiverList[dex].ReceiverName = receiverList[dex + 1].ReceiverName;
                        receiverList[dex].SMSContent = receiverList[dex + 1].SMSContent;
                        dex++;
                    }
                    receiverList[Theindex - 1].ReceiverNo = String.Empty;
                    receiverList[Theindex - 1].ReceiverName = String.Empty;
                    receiverList[Theindex - 1].SMSContent = TryFindResource("SMSContents").ToString();


                    #region DB
                    // Delete the stored entry before RemoveAt, because this call is given the
                    // object that currently sits at index. A row past the end of the list gets
                    // blank entries up to it first.
                    while (autoreportDefs.Count <= index)
                    {
                        autoreportDefs.Add(new AutoReportDef());
                    }
                    configBL.DeleteAutoReportDef(autoreportDefs[index]);
                    // Removing the entry and then adding a blank one keeps the list length and
                    // shifts later entries down by one to match the rows: [A, B, C] with index 0
                    // deleted becomes [B, C, blank].
                    autoreportDefs.RemoveAt(index);
                    AutoReportDef autoreportDef = new AutoReportDef();
                    autoreportDefs.Add(autoreportDef);
                    #endregion
                    // When more than one row was visible, the emptied last row is hidden and the
                    // count goes down; deleting the only row keeps row 0 visible in edit state
                    // instead, so Theindex stays 1.
                    if (Theindex != 1)
                    {
                        receiverList[Theindex - 1].Visibility = Visibility.Hidden;
                        Theindex -= 1;
                        isInEdit = false;
                    }
                    else
                    {
                        receiverList[Theindex - 1].Visibility = Visibility.Visible;
                        ras.SetEditState(true);
                        isInEdit = true;
                        nowInEdit = 0;
                    }

                }
            }
        }
        /// <summary>
        /// 编辑保存按钮单击事件
        /// </summary>
        private void EditSaveClick_Event(object sender, EventArgs e)
        {
            // One button does both jobs: a row in edit state is validated and saved, and a row
            // that is not in edit state is opened for editing.
            ReceiverAndSms ras = sender as ReceiverAndSms;
            if (ras != null)
            {
                if (ras.IsEditState)
                {
                    // Checks run in this order: empty number or message, invalid characters in
                    // name or message, a number already used by another entry, and then the number
                    // format; the first check that fails shows its message and the row stays in
                    // edit state.
                    if (ras.ReceiverNo.Trim().Equals("") || ras.SMSContent.Trim().Equals(""))
                    {
                        FrmMessage msg = new FrmMessage();
                        msg.MessageText = TryFindResource("EditnowEdit").ToString();
                        msg.ShowDialog();
                    }
                    else if (!ValidateData.ValidataString(ras.ReceiverName) ||
                        !ValidateData.ValidataString(ras.SMSContent))
                    {
                        FrmMessage msg = new FrmMessage();
                        msg.MessageText = TryFindResource("invalidXmlChar").ToString();
                        msg.ShowDialog();
                    }
                    else
                    {
                        int index = (int)ras.Tag;
                        if (!ValidataNumber(ras.ReceiverNo, index))
                        {
                            FrmMessage msg = new FrmMessage();
                            msg.MessageText = TryFindResource("HastheNum").ToString();
                            msg.ShowDialog();
                        }
                        else
                        {
                            if(!IsNum(ras.ReceiverNo))
                            {
                                FrmMessage msg = new FrmMessage();
                                msg.MessageText = TryFindResource("EntertheequalNum").ToString();
                                msg.ShowDialog();
                                // Only the number is cleared after a format failure, so the name
                                // and message typed by the user are kept.
                                ras.ReceiverNo = String.Empty;
                            }
                            else
                            {
                                ras.SetEditState(!ras.IsEditState);
                                isInEdit = false;
                                // A row past the end of the list gets blank entries up to it.
                                while (autoreportDefs.Count <= index)
                                {
                                    autoreportDefs.Add(new AutoReportDef());
                                }
                                // The stored id is one-based, so the row with Tag 1 is saved with
                                // id 2; the values are trimmed before they are stored.
                                autoreportDefs[index].id = index + 1;
                                autoreportDefs[index].phonenumber = ras.ReceiverNo.Trim();
                                autoreportDefs[index].name = ras.ReceiverName.Trim();
                                autoreportDefs[index].sms = ras.SMSContent.Trim();
                            }
                        }
                    }
                }
                else
                {
                    // A row is opened for editing only if no other row is in edit state, and its
                    // Tag is recorded so it can still be deleted while being edited.
                    if (isInEdit)
                    {
                        FrmMessage msg = new FrmMessage();
                        msg.MessageText = TryFindResource("EditnowEdit").ToString();
                        msg.ShowDialog();
                    }
                    else
                    {
                        isInEdit = true;
                        ras.SetEditState(!ras.IsEditState);
                        NowInEdit = (int)ras.Tag;
                    }
                }
            }
        }


        /// <summary>
        /// 判断电话号码是否重复
        /// </summary>
        private bool ValidataNumber(string phonenumber, int index)
        {
            // Compares the trimmed number against every entry that has a phone number and skips
            // the entry at index, so saving a row again with its own number passes; with stored
            // numbers ["123", "456"], "456" fails on row 0 and passes on row 1.
            bool b = true;
            for (int i = 0; i < autoreportDefs.Count; i++)
            {
                AutoReportDef ard = autoreportDefs[i];
                if (ard.phonenumber != null)
                {
                    if (ard.phonenumber.Trim() == phonenumber.Trim())
                    {
                        if (i != index)
                        {
                            b = false;
                        }
                    }

                }
            }
            return b;
        }

        /// <summary>
        /// 选择框状态改变触发的事件
        /// </summary>
        private void cbReporttime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        /// <summary>
        /// 判断电话号码是否合法
        /// </summary>
        private bool IsNum(string str)
        {
            // Rejects any single-character input, removes one leading '+', and then requires only
            // digits: "+12" and "12" pass, while "7", "+" and "12a" fail.
            string pattern = @"^[0-9]*$";
            string phonestring = str;
            if (str.Length == 1)
            {
                return false;
            }
            if (str.StartsWith("+"))
            {
                phonestring = phonestring.Remove(0, 1);
            }

            if (System.Text.RegularExpressions.Regex.IsMatch(phonestring, pattern))
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
