using System;
using System.Collections.Generic;
using System.Windows.Controls;
using GaldaDex.IntelliControl.Entities;
using GaldaDex.IntelliControl.Entities.Enum;
using GaldaDex.IntelliControl.Utilities;
using eSecurity.Control;
using eSecurity.Dialog;

namespace eSecurity
{
    /// <summary>
    /// PageSensor.xaml 的交互逻辑
    /// </summary>
    public partial class PageSensor : Page
    {
        #region members
        /// <summary>
        /// The rows' Tags hold these same SensorDef objects, so saving a row changes its entry in
        /// this list in place.
        /// </summary>
        private List<SensorDef> sensorDefs;
        #endregion

        #region Get_Set
        public List<SensorDef> SensorDefs
        {
            get { return sensorDefs; }
            // Setting a new list leaves the rows as they are; ReloadData must be called to rebuild
            // them.
            set { sensorDefs = value; }
        }
        #endregion

        #region method
        public PageSensor()
        {
            InitializeComponent();
            sensorDefs = new List<SensorDef>();
            picbxAdd.AddClick += AddClick_Event;
        }

        /// <summary>
        /// 重载数据
        /// </summary>
        public void ReloadData()
        {
            // The panel is cleared first because AddRow numbers each row from the current child
            // count. Three defs give rows 1, 2 and 3.
            spSensor.Children.Clear();
            foreach (SensorDef sensorDef in sensorDefs)
            {
                AddRow(sensorDef);
            }
        }

        /// <summary>
        /// Appends a row for the sensor; the row's Tag is its SensorDef.
        /// </summary>
        private Caller AddRow(SensorDef sensorDef)
        {
            Caller caller = new Caller();
            caller.Tag = sensorDef;
            // The count is read before the row is added, so the first row gets "1".
            caller.IndexNum = (spSensor.Children.Count + 1).ToString();
            caller.SensorAddress = sensorDef.addr;
            caller.SensorName = sensorDef.name;
            caller.EditSaveClick += EditSaveClick_Event;
            caller.DeleteClick += DeleteClick_Event;
            spSensor.Children.Add(caller);
            return caller;
        }

        /// <summary>
        /// 添加单击事件
        /// </summary>
        private void AddClick_Event(object sender, EventArgs e)
        {
            SensorDef sensorDef = new SensorDef();
            // The empty def joins the list at once, before any check, and its row opens ready for
            // editing.
            sensorDefs.Add(sensorDef);
            AddRow(sensorDef).SetItemEnable(true);
        }

        /// <summary>
        /// 编辑保存单击事件
        /// </summary>
        private void EditSaveClick_Event(object sender, EventArgs e)
        {
            Caller caller = (Caller)sender;
            // The first click only opens the row for editing. A second click checks the input and
            // saves it.
            if (!caller.IsInEdit)
            {
                caller.SetItemEnable(true);
                return;
            }
            string address = caller.SensorAddress.Trim();
            string name = caller.SensorName.Trim();
            // On bad input the row stays open and the def keeps its old values.
            if (!ValidateData.ValidateAddress(address))
            {
                FrmMessage msg = new FrmMessage();
                msg.MessageText = TryFindResource("EntertheAddress").ToString();
                msg.ShowDialog();
                return;
            }
            if (!ValidateData.ValidataString(name))
            {
                FrmMessage msg = new FrmMessage();
                msg.MessageText = TryFindResource("invalidXmlChar").ToString();
                msg.ShowDialog();
                return;
            }
            SensorDef sensorDef = (SensorDef)caller.Tag;
            // The id is the row's place at the time of saving, counting from 1. Later deletions
            // renumber the rows but leave this id as it is.
            sensorDef.id = spSensor.Children.IndexOf(caller) + 1;
            sensorDef.addr = address;
            sensorDef.name = name;
            caller.SetItemEnable(false);
        }

        /// <summary>
        /// 删除单击事件
        /// </summary>
        private void DeleteClick_Event(object sender, EventArgs e)
        {
            Caller caller = (Caller)sender;
            FrmMessage msg = new FrmMessage();
            msg.MessageText = TryFindResource("DeltheMassage").ToString();
            msg.MessageType = (int)eDialogType.YESNO;
            msg.ShowDialog();
            if (!msg.IsClickYES)
            {
                return;
            }
            // The def is removed from the list by reference, and its row from the panel, so the
            // two stay in step.
            sensorDefs.Remove((SensorDef)caller.Tag);
            spSensor.Children.Remove(caller);
            // The rows below move up one place, so every row is numbered again.
            for (int i = 0; i < spSensor.Children.Count; i++)
            {
                ((Caller)spSensor.Children[i]).IndexNum = (i + 1).ToString();
            }
        }
        #endregion
    }
}
