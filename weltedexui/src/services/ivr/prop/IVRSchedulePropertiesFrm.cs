/*
 * Dialog for entering or editing an IVR schedule's name, description and scenario. The constructor
 * stores the parent, server node, selected row and mode, then fills the scenario list from the
 * parent. In modify mode it also locks the name box and copies values from the selected row. After
 * an OK result, the caller reads the choices back through ScheduleName, ScheduleDesc and
 * ScenarioItem.
 */
#region

using System;
using System.Windows.Forms;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using weltedex.share.control;
using System.Collections;

#endregion

namespace weltedex.ui.services.ivr.prop {
    /// <summary>
    /// IVRSchedulePropertiesFrm에 대한 요약 설명입니다.
    /// </summary>
    public partial class IVRSchedulePropertiesFrm : Form {
        /// <summary>
        /// Only MODE_MODIFY is checked, so any other nMode value behaves as add.
        /// </summary>
        public const int MODE_ADD = 0;
        public const int MODE_MODIFY = 1;

        private IVRSchedulePropsFrm m_oParent;        
        private MenuNode m_oServerNode;
        private RowItem m_oSelectItem;
        private int m_nMode;

        /// <summary>
        /// IVRSchedulePropertiesFrm 생성자 입니다.
        /// </summary>
        /// <param name="oParent"></param>
        /// <param name="oServerNode"></param>
        /// <param name="oSelectItem"></param>
        /// <param name="nMode"></param>
        public IVRSchedulePropertiesFrm
        (
            IVRSchedulePropsFrm oParent
            , MenuNode oServerNode
            , RowItem oSelectItem
            , int nMode         //Add(0) | Modify(1)
        ) {
            InitializeComponent();

            m_oParent = oParent;
            m_oServerNode = oServerNode;
            m_oSelectItem = oSelectItem;
            m_nMode = nMode;

            //init the interface
            InitScenario();

            //set the configuration for Modify mode.
            if (nMode == MODE_MODIFY) {
                this.Text = "IVR Schedule Properties";
                tbScheduleName.Enabled = false;
                // Must follow InitScenario, since matching the row's scenario text needs the combo
                // items to be loaded already.
                SetConfiguration();
            }
        }

        private void SetConfiguration() {
            // Cells 1, 2 and 3 of the selected row are read as name, description and scenario
            // text.
            tbScheduleName.Text = m_oSelectItem.Cells[1].Text;
            tbScheduleDesc.Text = m_oSelectItem.Cells[2].Text;

            // The loop does not stop at a match, so with duplicate texts the last one wins. With
            // no match, index 0 set by InitScenario stays selected.
            for (int i = 0; i < cbIVRSenario.Items.Count; i++) {
                ListObject obj = (ListObject)cbIVRSenario.Items[i];
                if (obj.ToString().CompareTo(m_oSelectItem.Cells[3].Text) == 0) {
                    cbIVRSenario.SelectedItem = obj;
                }
            }
        }

        /// <summary>
        /// 정책명
        /// </summary>
        public string ScheduleName {
            get { return tbScheduleName.Text; }
        }

        /// <summary>
        /// 정책설명
        /// </summary>
        public string ScheduleDesc {
            get { return tbScheduleDesc.Text; }
        }

        /// <summary>
        /// Senario Value Item
        /// </summary>
        public ListObject ScenarioItem {
            // Returns null when nothing is selected, as when there is no parent or its scenario
            // list is empty.
            get { return (ListObject)cbIVRSenario.SelectedItem; }
        }

        /// <summary>
        /// Broad IVR Senario
        /// </summary>
        private void InitScenario() {
            cbIVRSenario.Items.Clear();

            ArrayList array = null;

            if (m_oParent != null) {
                Debug.println("### 1");
                array = m_oParent.GetIvrScenario();
            }
            else {
                Debug.println("### 2");
                // With no parent the combo is left empty.
                return;
            }

            for (int i = 0; i < array.Count; i++) {
                // Every entry must be a ListObject, or the cast throws.
                ListObject obj = (ListObject)array[i];
                this.cbIVRSenario.Items.Add(obj);
            }

            if (cbIVRSenario.Items.Count > 0) {
                // Preselects the first scenario so an add always has a default.
                cbIVRSenario.SelectedIndex = 0;
            }
        }

        private void btnOk_Click(object sender, EventArgs e) {
            if (IsValidate() == false) {
                // Resetting to None stops btnOk's OK result from closing the dialog, so the user
                // can correct the input.
                DialogResult = DialogResult.None;
            }
        }

        private bool IsValidate() {
            // Only an empty name is rejected; a name of spaces passes.
            if (tbScheduleName.Text.Length == 0) {
                string msg = "Please enter Schedule Name";
                MessageBox.Show(this, msg, "Message", MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return false;
            }
            return true;
        }
    }
}
