/*
 * Shows a dialog that lists an <ALL> row and then every location that the server node's directory
 * returns. It copies the chosen row back into the caller's text box. The constructor stores the
 * text box and the server node before it builds the controls, because LoadLocation needs the node.
 * The list is loaded once, during construction. Ok, a double-click on the table and Enter all go
 * through btnOk_Click.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;
using XPTable.Models;
using XPTable.Renderers;
using cdr.comm;
using DServer = weltedex.comm.DServer;

namespace cdr.ui.statistics.call.prop
{
    /// <summary>
    /// Location picker of the statistics forms: lists the directory's locations (apocLocation)
    /// after an "&lt;ALL&gt;" row. Ok writes the chosen name into the caller's text box and its
    /// location id (apatTag, "0" for &lt;ALL&gt;) into the box's Tag; Cancel leaves both as they were.
    /// </summary>
    public class LocationSelectFrm : Form
    {
        /// <summary>
        /// tbName is passed by ref but is only stored, and that stored box is the one written on
        /// Ok. The DS of oServerNode must be a DServer, or the cast in LoadLocation throws out of
        /// this constructor.
        /// </summary>
        public LocationSelectFrm(ref CTextBox tbName, MenuNode oServerNode)
        {
            m_oName = tbName;
            m_oServerNode = oServerNode;

            InitializeComponent();

            this.tLocation.HeaderRenderer = new GradientHeaderRenderer();
            this.tLocation.HeaderRenderer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);

            LoadLocation();
        }

        private void LoadLocation()
        {
            // Clearing first means a second call replaces the rows instead of adding duplicates.
            this.tLocation.TableModel.Rows.Clear();

            PartyItem allLocation = new PartyItem(new string[] { "<ALL>", "0" }, null);
            // btnOk_Click reads Id, not the second cell, so Id must be set apart from the cell
            // texts.
            allLocation.Id = "0";
            this.tLocation.TableModel.Rows.Add(allLocation);

            ArrayList oLocationList = Common.GetLocationList(((DServer)m_oServerNode.DS).Ldap);
            for (int i = 0; i < oLocationList.Count; i++)
            {
                ListObject oLocation = (ListObject)oLocationList[i];
                // Cell 0 holds the display name and cell 1 holds the key; the key is copied into
                // Id for btnOk_Click.
                PartyItem item = new PartyItem(new string[] { oLocation.ToString(), oLocation.GetKey() }, null);
                item.Id = oLocation.GetKey();
                this.tLocation.TableModel.Rows.Add(item);
            }
        }

        /// <summary>
        /// Also runs on a double-click of the table and on Enter through AcceptButton. Without a
        /// selection the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            if (tLocation.SelectedItems.Length > 0)
            {
                // Only the first selected row is used.
                PartyItem item = (PartyItem)tLocation.SelectedItems[0];
                m_oName.Text = item.Cells[0].Text;
                m_oName.Tag = item.Id;
                Close();
            }
            else
            {
                MessageBox.Show(this, "Select location name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.tcName = new XPTable.Models.TextColumn();
            this.tcId = new XPTable.Models.TextColumn();
            this.columnModel1 = new XPTable.Models.ColumnModel();
            this.tableModel1 = new XPTable.Models.TableModel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.tLocation = new weltedex.share.control.CTable();
            ((System.ComponentModel.ISupportInitialize)(this.tLocation)).BeginInit();
            this.SuspendLayout();
            // 
            // tcName
            // 
            this.tcName.Editable = false;
            this.tcName.Text = "Location Name";
            this.tcName.Width = 200;
            // 
            // tcId
            // 
            this.tcId.Editable = false;
            this.tcId.Text = "Id";
            this.tcId.Width = 100;
            // 
            // columnModel1
            // 
            this.columnModel1.Columns.AddRange(new XPTable.Models.Column[] {
                                                                               this.tcName,
                                                                               this.tcId});
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 301);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(68, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(182, 301);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 27);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // tLocation
            // 
            this.tLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tLocation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tLocation.ColumnModel = this.columnModel1;
            this.tLocation.FullRowSelect = true;
            this.tLocation.GridLines = XPTable.Models.GridLines.Both;
            this.tLocation.GridLineStyle = XPTable.Models.GridLineStyle.Dot;
            this.tLocation.Location = new System.Drawing.Point(10, 10);
            this.tLocation.Name = "tLocation";
            this.tLocation.NoItemsText = "";
            this.tLocation.Size = new System.Drawing.Size(313, 283);
            this.tLocation.TabIndex = 0;
            this.tLocation.TableModel = this.tableModel1;
            this.tLocation.Text = "table1";
            this.tLocation.DoubleClick += new System.EventHandler(this.btnOk_Click);
            // 
            // LocationSelectFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(333, 338);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tLocation);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "LocationSelectFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Location";
            ((System.ComponentModel.ISupportInitialize)(this.tLocation)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private XPTable.Models.TextColumn tcName;
        private XPTable.Models.TextColumn tcId;
        private XPTable.Models.ColumnModel columnModel1;
        private XPTable.Models.TableModel tableModel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private weltedex.share.control.CTable tLocation;

        private System.ComponentModel.IContainer components = null;
        private MenuNode m_oServerNode;
        /// <summary>
        /// The caller's box is written only on Ok, with the text in Text and the id in Tag.
        /// </summary>
        private CTextBox m_oName;
    }
}
