/*
 * Manages a page of up to ten SMS receiver rows, each a ReceiverAndSms control inside lsbData,
 * backed by the receiverDefs list of ReceiverDef entries. The constructor calls ClearUI, which
 * blanks every row, tags it with its zero-based slot and wires its delete and edit/save events;
 * ReloadData then fills rows from receiverDefs. Theindex counts the rows in use, and isInEdit with
 * nowInEdit allow one open row at a time: adding, editing a second row or deleting a row other
 * than the open one is refused with a message. Saving validates a row and writes it into
 * receiverDefs at the row's slot. Deleting shifts later rows up and removes the entry through
 * ConfigurationsBL.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GaldaDex.IntelliControl.BusinessLogic;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Entities.Enum;
using GaldaDex.IntelliControl.Utilities;
using eSecurity.Control;
using eSecurity.Dialog;

namespace eSecurity
{
    /// <summary>
    /// PageSmsReceiverAndSms.xaml 的交互逻辑
    /// </summary>
    public partial class PageSmsReceiverAndSms : Page
    {
        /// <summary>
        /// Entries indexed by slot: receiverDefs[k] belongs to the row whose Tag is k. Delete and
        /// save pad the list with blank ReceiverDef entries so that index exists.
        /// </summary>
        private List<ReceiverDef> receiverDefs;
        /// <summary>
        /// The row controls in lsbData child order, filled by ClearUI; DeleteClick_Event shifts
        /// data through it by slot number.
        /// </summary>
        private List<ReceiverAndSms> receiverList;
        /// <summary>
        /// Zero-based slot of the open row; DeleteClick_Event compares against it so the open row
        /// itself may still be deleted.
        /// </summary>
        private int nowInEdit;            //当前正在编辑的界面
        /// <summary>
        /// Number of rows in use, from 0 to 10; the add handler and ReloadData hide the add button
        /// when it reaches 10.
        /// </summary>
        private int theindex;
        private int index;
        /// <summary>
        /// True while a row is open for editing; checked by the add, delete and edit handlers
        /// before they act.
        /// </summary>
        private bool isInEdit;
        private ConfigurationsBL configBL;
        
        /// <summary>
        /// ReloadData reads rows from this list, and the save and delete handlers change it in
        /// place.
        /// </summary>
        public List<ReceiverDef> ReceiverDefs
        {
            get { return receiverDefs; }
            set { receiverDefs = value; }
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

        public bool IsInEdit
        {
            get { return isInEdit; }
        }


        /// <summary>
        /// receiverList must exist before ClearUI clears and refills it. ClearUI shows only the
        /// first row, so a new page starts with row 1 visible and Theindex at 0.
        /// </summary>
        public PageSmsReceiverAndSms(ConfigurationsBL configBL)
        {
            this.InitializeComponent();
            this.configBL = configBL;
            
            receiverDefs = new List<ReceiverDef>();
            receiverList = new List<ReceiverAndSms>();
            Theindex = 0;
            NowInEdit = 0;
            this.ClearUI();
            isInEdit = false;
            Init();
        }

        /// <summary>
        /// 设置页面初始值
        /// </summary>
        private void Init()
        {
            Index = 1;
        }

        /// <summary>
        /// Shows the next hidden row in edit state. Theindex goes up first, so the new row's
        /// zero-based slot is Theindex - 1: with three rows in use, Theindex becomes 4, nowInEdit
        /// 3, and line4 is shown numbered 4.
        /// </summary>
        private void picbxAdd_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isInEdit)
            {
                FrmMessage frm = new FrmMessage();
                frm.MessageText = TryFindResource("EditnowEdit").ToString();
                frm.ShowDialog();
                return;
            }
            Index++;
            Theindex++;
            nowInEdit = theindex - 1;
            // With ten rows in use no slot is left, so the add button is hidden and no eleventh
            // row can be requested from it.
            if (Theindex == 10)
            {
                picbxAdd.Visibility = Visibility.Collapsed;
            }
            // Each case handles one fixed control, line1 to line10; a value outside 1 to 10
            // matches no case and changes no row.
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
                    line2.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line2.SetEditState(true); ;
                    break;
                case 3:
                    line3.Visibility = Visibility.Visible;
                    line3.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line3.SetEditState(true);
                    break;
                case 4:
                    line4.Visibility = Visibility.Visible;
                    line4.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line4.SetEditState(true);
                    break;
                case 5:
                    line5.Visibility = Visibility.Visible;
                    line5.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line5.SetEditState(true);
                    break;
                case 6:
                    line6.Visibility = Visibility.Visible;
                    line6.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line6.SetEditState(true);
                    break;
                case 7:
                    line7.Visibility = Visibility.Visible;
                    line7.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line7.SetEditState(true);
                    break;
                case 8:
                    line8.Visibility = Visibility.Visible;
                    line8.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line8.SetEditState(true);
                    break;
                case 9:
                    line9.Visibility = Visibility.Visible;
                    line9.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line9.SetEditState(true);
                    break;
                case 10:
                    line10.Visibility = Visibility.Visible;
                    line10.labNo.Content = Theindex.ToString();
                    isInEdit = true;
                    line10.SetEditState(true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the rows from ReceiverDefs. With a null or empty list it only resets isInEdit
        /// and Theindex and leaves the rows as they were.
        /// </summary>
        public void ReloadData()
        {
            isInEdit = false;
            Theindex = 0;
            if (ReceiverDefs == null || ReceiverDefs.Count == 0)
            {
                return;
            }
            // Walks the ten slots in step with receiverDefs; the loop stops at the end of the
            // list, so slots past it keep what ClearUI or an earlier call left there.
            for (int i = 0; i < 10; i++)
            {

                if (lsbData.Children[i] as ReceiverAndSms != null)
                {
                    if (i > receiverDefs.Count - 1)
                        break;
                    // A slot with no phone number counts as empty: its row is hidden, cleared and
                    // not added to Theindex.
                    if (string.IsNullOrEmpty(receiverDefs[i].phonenumber))
                    {
                        (lsbData.Children[i] as ReceiverAndSms).Visibility = Visibility.Collapsed;
                        (lsbData.Children[i] as ReceiverAndSms).ClearData();
                        continue;
                    }
                    (lsbData.Children[i] as ReceiverAndSms).ReceiverNo = receiverDefs[i].phonenumber;
                    (lsbData.Children[i] as ReceiverAndSms).ReceiverName = receiverDefs[i].name;
                    (lsbData.Children[i] as ReceiverAndSms).SMSContent = receiverDefs[i].sms;
                    (lsbData.Children[i] as ReceiverAndSms).SendCount = receiverDefs[i].sendcount.ToString();
                    (lsbData.Children[i] as ReceiverAndSms).SetEditState(false);
                    (lsbData.Children[i] as ReceiverAndSms).IsEditState = false;
                    (lsbData.Children[i] as ReceiverAndSms).Visibility = Visibility.Visible;
                    // Theindex counts only filled entries; with slots 0, 1 and 2 filled it ends at
                    // 3.
                    Theindex++;
                }
            }
            if (Theindex == 10)
            {
                picbxAdd.Visibility = Visibility.Collapsed;
            }
            else
            {
                picbxAdd.Visibility = Visibility.Visible;
            }
            // An empty first entry would leave no row on screen, so row 1 is shown open for
            // editing and counted as the one row in use. The list is non-empty here, so index 0
            // exists.
            if (string.IsNullOrEmpty(receiverDefs[0].phonenumber))
            {
                (lsbData.Children[0] as ReceiverAndSms).Visibility = Visibility.Visible;
                (lsbData.Children[0] as ReceiverAndSms).SetEditState(true);
                isInEdit = true;
                Theindex = 1;
                NowInEdit = 0;
            }
        }

        /// <summary>
        /// Resets all ten rows to blank defaults: no number or name, the SMSContent resource text
        /// and a send count of 1, with font size 10 for en-US and 14 otherwise.
        /// </summary>
        public void ClearUI()
        {
            int size = 14;
            if (AppParam.DefaultLanguage == "en-US")
            {
                size = 10;
            }

            receiverList.Clear();
            for (int i = 0; i < 10; i++)
            {
                // Only children that are ReceiverAndSms controls are set up and added to
                // receiverList.
                if (lsbData.Children[i] as ReceiverAndSms != null)
                {
                    (lsbData.Children[i] as ReceiverAndSms).Size = size;
                    (lsbData.Children[i] as ReceiverAndSms).Tag = i;
                    (lsbData.Children[i] as ReceiverAndSms).labNo.Content = (i + 1);
                    (lsbData.Children[i] as ReceiverAndSms).ReceiverNo = string.Empty;
                    (lsbData.Children[i] as ReceiverAndSms).ReceiverName = string.Empty;
                    (lsbData.Children[i] as ReceiverAndSms).SMSContent = TryFindResource("SMSContent").ToString();
                    (lsbData.Children[i] as ReceiverAndSms).SendCount = "1";

                    (lsbData.Children[i] as ReceiverAndSms).DeleteClick += new EventHandler(DeleteClick_Event);
                    (lsbData.Children[i] as ReceiverAndSms).EditSaveClick += new EventHandler(EditSaveClick_Event);
                    (lsbData.Children[i] as ReceiverAndSms).SetCountVisible(true);
                    // Only the first row starts visible; the others appear through the add button
                    // or ReloadData.
                    if (i > 0)
                    {
                        (lsbData.Children[i] as ReceiverAndSms).Visibility = Visibility.Collapsed;
                    }
                    // Rows are added in child order, so when the first ten children are all rows,
                    // receiverList[k] is the row with Tag k.
                    receiverList.Add(lsbData.Children[i] as ReceiverAndSms);
                }
            }
        }


        /// <summary>
        /// 删除事件
        /// </summary>
        private void DeleteClick_Event(object sender, EventArgs e)
        {
            // Deletes the row that raised the event, found by its Tag slot. While a row is open,
            // only that row may be deleted; any other shows the EditnowEdit message.
            ReceiverAndSms snd = sender as ReceiverAndSms;
            if (snd != null)
            {
                int index;
                int iTag = (int)snd.Tag;
                index = iTag;
                Index = iTag;
                if (isInEdit && iTag != nowInEdit)
                {
                    FrmMessage frm = new FrmMessage();
                    frm.MessageText = TryFindResource("EditnowEdit").ToString();
                    frm.ShowDialog();
                    return;
                }
                else
                {
                    // Anything but YES in the confirmation leaves the rows and the data unchanged.
                    FrmMessage frm = new FrmMessage();
                    frm.MessageText = TryFindResource("DeltheMassage").ToString();
                    frm.MessageType = (int)eDialogType.YESNO;
                    frm.ShowDialog();
                    if (!frm.IsClickYES)
                    {
                        return;
                    }
                    snd.SetVisible(false);
                    snd.SetEditState(false);
                    // Before any row is counted the first row shows all the same, so deleting it
                    // deletes the only row.
                    if (Theindex == 0)
                    {
                        Theindex = 1;
                    }
                    // A full page is about to lose a row, so the add button is shown again.
                    if (Theindex == 10)
                    {
                        picbxAdd.Visibility = Visibility.Visible;
                    }
                    // Moves each later row's data up one slot. With Theindex 5 and slot 1 deleted,
                    // rows 1, 2 and 3 take the data of rows 2, 3 and 4, and row 4 is cleared
                    // below.
                    while (index < Theindex - 1)
                    {
                        receiverList[index].ReceiverNo = receiverList[index + 1].ReceiverNo;
                        receiverList[index].ReceiverName = receiverList[index + 1].ReceiverName;
                        receiverList[index].SMSContent = receiverList[index + 1].SMSContent;
                        receiverList[index].SendCount = receiverList[index + 1].SendCount;
                        index++;
                    }
                    // 最后一个的数据一定是清空的。如果不清空，从第8个开始删除，那么第10个不会被隐藏，会显示出来。
                    receiverList[Theindex - 1].ReceiverNo = string.Empty;
                    receiverList[Theindex - 1].ReceiverName = string.Empty;
                    receiverList[Theindex - 1].SMSContent = TryFindResource("SMSContent").ToString();
                    receiverList[Theindex - 1].SendCount = "1";
                    // Removes the entry from storage, then keeps receiverDefs the same length by
                    // appending an empty ReceiverDef. Slot Tags index this list directly, so its
                    // positions must not shift out of step with the rows. A slot past the end of
                    // the list gets blank entries up to it first.
                    while (receiverDefs.Count <= iTag)
                    {
                        receiverDefs.Add(new ReceiverDef());
                    }
                    // The stored entry is deleted before RemoveAt, because after the removal index
                    // iTag refers to the following entry.
                    configBL.DeleteReceiverDef(receiverDefs[iTag]);
                    receiverDefs.RemoveAt(iTag);
                    ReceiverDef receiverDef = new ReceiverDef();
                    receiverDefs.Add(receiverDef);
                    // With more than one row, the last row, now blank, is hidden and the count
                    // drops by one. With a single row, that row stays visible and reopens for
                    // editing, so the page is not left empty.
                    if (Theindex != 1)
                    {
                        receiverList[Theindex - 1].Visibility = Visibility.Collapsed;
                        Theindex--;
                        isInEdit = false;

                    }
                    else
                    {
                        receiverList[Theindex - 1].Visibility = Visibility.Visible;
                        snd.SetEditState(true);
                        nowInEdit = 0;
                        isInEdit = true;
                    }

                }
            }
        }

        /// <summary>
        /// 编辑保存的处理事件
        /// </summary>
        private void EditSaveClick_Event(object sender, EventArgs e)
        {
            // One button both saves and starts editing; the row's IsEditState decides which path
            // runs.
            ReceiverAndSms snd = sender as ReceiverAndSms;
            if (snd != null)
            {
                #region 点击修改或保存
                //点击保存
                if (snd.IsEditState)
                {
                    //判断是否正常进行修改(一行必须所有文本框都要填写)
                    if (snd.ReceiverNo.Trim().Equals("") || snd.SMSContent.Trim().Equals("") || snd.SendCount.Trim().Equals(""))
                    {
                        FrmMessage frm = new FrmMessage();
                        frm.MessageText = TryFindResource("EditnowEdit").ToString();
                        frm.ShowDialog();
                        return;
                    }

                    // The name is not required by the check above, but it still goes through
                    // ValidateData.ValidataString together with the content.
                    if (!ValidateData.ValidataString(snd.ReceiverName) ||
                        !ValidateData.ValidataString(snd.SMSContent))
                    {
                        FrmMessage frm = new FrmMessage();
                        frm.MessageText = TryFindResource("invalidXmlChar").ToString();
                        frm.ShowDialog();
                        return;
                    }

                    //填写数据的应给操作为：判断数据是否重复
                    int iTag = (int)snd.Tag;
                    // Checks against saved entries in receiverDefs and skips this row's own slot,
                    // so saving again with an unchanged number passes.
                    if (!ValidataNumber(snd.ReceiverNo, iTag))
                    {
                        FrmMessage frm = new FrmMessage();
                        frm.MessageText = TryFindResource("HastheNum").ToString();
                        frm.ShowDialog();
                        return;
                    }
                    //校验电话号码
                    else if (!IsNum(1, snd.ReceiverNo))
                    {
                        FrmMessage frm = new FrmMessage();
                        frm.MessageText = TryFindResource("EntertheequalNum").ToString();
                        frm.ShowDialog();
                        // The rejected number is cleared and the row stays open for another try.
                        snd.ReceiverNo = string.Empty;
                        return;
                    }
                    else if (!IsNum(2, snd.SendCount))
                    {
                        FrmMessage frm = new FrmMessage();
                        frm.MessageText = TryFindResource("EntertheequalDex").ToString();
                        frm.ShowDialog();
                        // A count outside 1 to 10 is cleared the same way; both 0 and 11 are
                        // rejected.
                        snd.SendCount = string.Empty;
                        return;

                    }
                    // All checks passed: the row leaves edit state and the page is free for
                    // another edit. Only the in-memory receiverDefs entry changes here; this
                    // method calls nothing on configBL.
                    snd.SetEditState(!snd.IsEditState);
                    isInEdit = false;
                    // Writes into receiverDefs[iTag]; a slot past the end of the list gets blank
                    // entries up to it first. The id is one-based: slot 0 is stored with id 1.
                    while (receiverDefs.Count <= iTag)
                    {
                        receiverDefs.Add(new ReceiverDef());
                    }
                    receiverDefs[iTag].id = iTag + 1;
                    receiverDefs[iTag].phonenumber = snd.ReceiverNo.Trim();
                    receiverDefs[iTag].name = snd.ReceiverName.Trim();
                    receiverDefs[iTag].sms = snd.SMSContent.Trim();
                    // IsNum already parsed this untrimmed text as digits only with a value from 1
                    // to 10, so the conversion yields that number.
                    receiverDefs[iTag].sendcount = Convert.ToInt32(snd.SendCount.Trim());

                }
                //点击修改
                else
                {
                    // Starting an edit is refused while another row is open. Otherwise the row's
                    // slot becomes nowInEdit, which lets it be deleted while it is open.
                    if (isInEdit)
                    {
                        FrmMessage frm = new FrmMessage();
                        frm.MessageText = TryFindResource("EditnowEdit").ToString();
                        frm.ShowDialog();
                        return;
                    }
                    isInEdit = true;
                    snd.SetEditState(!snd.IsEditState);
                    NowInEdit = (int)snd.Tag;
                }
                #endregion
            }
        }

        /// <summary>
        /// 校验输入电话号码是否正确
        /// </summary>
        bool ValidataNumber(string phonenumber, int index)
        {
            // Returns false when any other slot in receiverDefs holds the same trimmed number;
            // entries with a null number are skipped. Numbers typed into other rows but not yet
            // saved are not checked.
            bool result = true;
            for (int i = 0; i < receiverDefs.Count; i++)
            {
                ReceiverDef tagSnd = receiverDefs[i];
                if (tagSnd.phonenumber != null && tagSnd.phonenumber.Trim() == phonenumber.Trim() && i != index)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        ///  校验是否是数字
        /// </summary>
        /// <param name="num">1：校验电话号码，至少为2位数</param>
        /// <param name="str">传入值</param>
        /// <returns></returns>
        bool IsNum(int num, string str)
        {
            // Mode 1 checks a phone number: a single character is rejected, one leading plus sign
            // is dropped, and the rest must be digits. For example "+8612" passes as "8612", while
            // "5" and "12-3" fail.
            string input = str;
            if (num == 1)
            {
                if (str.Length == 1)
                {
                    return false;
                }
                else if (str.StartsWith("+"))
                {
                    input = input.Remove(0, 1);
                }
                // The pattern allows zero digits, so an empty string passes here; the save handler
                // rejects an empty number before calling this.
                return System.Text.RegularExpressions.Regex.IsMatch(input, "^[0-9]*$");
            }
            else
            {
                // Any other mode checks a send count: digits only and, once parsed, from 1 to 10.
                // An empty string matches the pattern but fails TryParse, as does a digit string
                // too large for int, so both return false; "007" passes as 7.
                bool result = System.Text.RegularExpressions.Regex.IsMatch(input, "^[0-9]*$");
                if (result)
                {
                    int inum;
                    if (!int.TryParse(input, out inum) || inum > 10 || inum < 1)
                        result = false;
                }
                return result;
            }
        }
    }
}
