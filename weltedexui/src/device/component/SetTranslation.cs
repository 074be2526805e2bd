/*
 * Shows two drop-down lists of translation rule sets, one for the called number and one for the
 * calling number, both filled from the directory of the server node given to Init. Each list
 * starts with an N/A entry of id -1, followed by one item per rule set entry keyed by its cmatTag.
 * A change of selection enables or disables the Edit link beside that list, and a click on the
 * link opens the properties dialog for the selected rule's directory entry. CallingId and CalledId
 * read and set the selections by id, and each setter refreshes both links.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;

namespace weltedex.ui.device.component
{
	public class SetTranslation : UserControl
	{
		/// <summary>
		/// Set by Init and read by the loader and both Edit links, so those depend on Init having
		/// been called first.
		/// </summary>
		private MenuNode m_oServerNode;

		private GroupBox gbTranslation;
		private CComboBox cbCallingNumber;
		private CComboBox cbCalledNumber;
		private Label lbCalling;
		private Label lbCalled;
		private System.Windows.Forms.LinkLabel llCalled;
		private System.Windows.Forms.LinkLabel llCalling;

		private System.ComponentModel.Container components = null;

		public SetTranslation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbTranslation = new System.Windows.Forms.GroupBox();
			this.cbCallingNumber = new weltedex.share.control.CComboBox();
			this.cbCalledNumber = new weltedex.share.control.CComboBox();
			this.lbCalling = new System.Windows.Forms.Label();
			this.lbCalled = new System.Windows.Forms.Label();
			this.llCalled = new System.Windows.Forms.LinkLabel();
			this.llCalling = new System.Windows.Forms.LinkLabel();
			this.gbTranslation.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbTranslation
			// 
			this.gbTranslation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbTranslation.Controls.Add(this.llCalling);
			this.gbTranslation.Controls.Add(this.llCalled);
			this.gbTranslation.Controls.Add(this.cbCallingNumber);
			this.gbTranslation.Controls.Add(this.cbCalledNumber);
			this.gbTranslation.Controls.Add(this.lbCalling);
			this.gbTranslation.Controls.Add(this.lbCalled);
			this.gbTranslation.Location = new System.Drawing.Point(0, 0);
			this.gbTranslation.Name = "gbTranslation";
			this.gbTranslation.Size = new System.Drawing.Size(304, 88);
			this.gbTranslation.TabIndex = 70;
			this.gbTranslation.TabStop = false;
			this.gbTranslation.Text = "Number Translation on Incoming Call";
			// 
			// cbCallingNumber
			// 
			this.cbCallingNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbCallingNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCallingNumber.Location = new System.Drawing.Point(128, 48);
			this.cbCallingNumber.Name = "cbCallingNumber";
			this.cbCallingNumber.Size = new System.Drawing.Size(128, 20);
			this.cbCallingNumber.TabIndex = 17;
			this.cbCallingNumber.SelectedIndexChanged += new System.EventHandler(this.cbCallingNumber_SelectedIndexChanged);
			// 
			// cbCalledNumber
			// 
			this.cbCalledNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cbCalledNumber.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCalledNumber.Location = new System.Drawing.Point(128, 24);
			this.cbCalledNumber.Name = "cbCalledNumber";
			this.cbCalledNumber.Size = new System.Drawing.Size(128, 20);
			this.cbCalledNumber.TabIndex = 16;
			this.cbCalledNumber.SelectedIndexChanged += new System.EventHandler(this.cbCalledNumber_SelectedIndexChanged);
			// 
			// lbCalling
			// 
			this.lbCalling.Location = new System.Drawing.Point(16, 54);
			this.lbCalling.Name = "lbCalling";
			this.lbCalling.Size = new System.Drawing.Size(96, 24);
			this.lbCalling.TabIndex = 3;
			this.lbCalling.Text = "Calling Number";
			// 
			// lbCalled
			// 
			this.lbCalled.Location = new System.Drawing.Point(16, 28);
			this.lbCalled.Name = "lbCalled";
			this.lbCalled.Size = new System.Drawing.Size(96, 24);
			this.lbCalled.TabIndex = 2;
			this.lbCalled.Text = "Called Number";
			// 
			// llCalled
			// 
			this.llCalled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.llCalled.AutoSize = true;
			this.llCalled.Location = new System.Drawing.Point(264, 30);
			this.llCalled.Name = "llCalled";
			this.llCalled.Size = new System.Drawing.Size(27, 17);
			this.llCalled.TabIndex = 75;
			this.llCalled.TabStop = true;
			this.llCalled.Text = "Edit";
			this.llCalled.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCalled_LinkClicked);
			// 
			// llCalling
			// 
			this.llCalling.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.llCalling.AutoSize = true;
			this.llCalling.Location = new System.Drawing.Point(264, 54);
			this.llCalling.Name = "llCalling";
			this.llCalling.Size = new System.Drawing.Size(27, 17);
			this.llCalling.TabIndex = 76;
			this.llCalling.TabStop = true;
			this.llCalling.Text = "Edit";
			this.llCalling.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llCalling_LinkClicked);
			// 
			// SetTranslation
			// 
			this.Controls.Add(this.gbTranslation);
			this.Name = "SetTranslation";
			this.Size = new System.Drawing.Size(304, 88);
			this.gbTranslation.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Load failures are only traced, so the panel still shows with whatever items were added
		/// before the error.
		/// </summary>
		public void Init(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			try
			{
				LoadTranslationRuleList();
			}

			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLineIf(Common.DEBUG_EXCEPTION, ex.ToString());
			}

			// Runs after loading even on failure, so the Edit links match the current selection.
			changedAllCombo();
		}

		private void LoadTranslationRuleList()
		{
			try
			{
				cbCallingNumber.Items.Clear();
				cbCalledNumber.Items.Clear();

				// The "N/A" entry goes in first with id -1, so index 0 is always the default and
				// the Edit links treat it as no rule.
				cbCalledNumber.Items.Add(new ListObject(-1, "N/A"));
				cbCallingNumber.Items.Add(new ListObject(-1, "N/A"));
				
				// A null result leaves only the N/A entry in each list.
				ArrayList oLdapArrList = ((DServer) m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocTranslationRuleSet)", Common.GetSearchBaseDnText(Common.PATH_TRANSLATION_RULES));

				if(oLdapArrList != null)
				{
					string strName = "", strValue = "";

					for(int i=0; i<oLdapArrList.Count; i++)
					{
						CLdapEntry oLdapEntry = (CLdapEntry) oLdapArrList[i];
						strName = ((CAttribute) oLdapEntry.Attributes["cn"]).Value;
						strValue = ((CAttribute) oLdapEntry.Attributes["cmatTag"]).Value;

						// Each combo gets its own ListObject, though both share one directory
						// entry; cmatTag must parse as an integer or Int32.Parse throws and
						// loading stops partway.
						ListObject oListObjectCalled = new ListObject(Int32.Parse(strValue), strName);
						ListObject oListObjectCalling = new ListObject(Int32.Parse(strValue), strName);
						
						oListObjectCalled.Entry = oLdapEntry;
						oListObjectCalling.Entry = oLdapEntry;
                        
						cbCalledNumber.Items.Add(oListObjectCalled);
						cbCallingNumber.Items.Add(oListObjectCalling);
					}
				}

				//default는 N/A
				cbCalledNumber.SelectedIndex = 0;
				// Clear leaves the selection at -1, so setting index 0 here is a real change that
				// raises SelectedIndexChanged and updates the Edit links.
				cbCallingNumber.SelectedIndex = 0;
			}

			catch(Exception e)
			{
				throw e;
			}
		}

		private void llCalled_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject oListObj = (ListObject) cbCalledNumber.SelectedItem;
			
			// Ids -1 and 0 have no rule to open, so the dialog is skipped for them.
			if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{
				// The dialog is modal to this control, and nothing reloads the lists afterwards,
				// so changes made there show in the combo text only after Init runs again.
				TranslationPropertiesFrm oFrm = new TranslationPropertiesFrm((TranslationFrm) null, m_oServerNode, oListObj.Entry.getFullPath(), 1);
				oFrm.ShowDialog(this);	
			}
		}

		private void llCalling_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject oListObj = (ListObject) cbCallingNumber.SelectedItem;
			
			if (oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{
				// Same as the called-number link, but reads the calling-number list.
				TranslationPropertiesFrm oFrm = new TranslationPropertiesFrm((TranslationFrm) null, m_oServerNode, oListObj.Entry.getFullPath(), 1);
				oFrm.ShowDialog(this);	
			}
		}

		private void cbCalledNumber_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oListObj = (ListObject) cbCalledNumber.SelectedItem;

			// Disables Edit for null, -1 and 0, the same ids the link handler refuses.
			if (oListObj == null || oListObj.GetId() == -1 || oListObj.GetId() == 0) //default N/A
				llCalled.Enabled = false;
			else
				llCalled.Enabled = true;
		}

		private void cbCallingNumber_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oListObj = (ListObject) cbCallingNumber.SelectedItem;

			// Mirrors the called-number handler, so both links follow one rule.
			if (oListObj == null || oListObj.GetId() == -1 || oListObj.GetId() == 0) //default N/A
				llCalling.Enabled = false;
			else
				llCalling.Enabled = true;
		}

		
		/// <summary>
		/// Calls both handlers directly with null arguments; they never read sender or e.
		/// </summary>
		private void changedAllCombo()
		{
			cbCalledNumber_SelectedIndexChanged(null, null);
			cbCallingNumber_SelectedIndexChanged(null, null);
		}

		#region Properties
		/// <summary>
		/// N/A and no selection both give -1, so callers cannot tell them apart.
		/// </summary>
		public int CallingId
		{
			get
			{
				ListObject oListObj = (ListObject) cbCallingNumber.SelectedItem;			
				// Returns the default id -1 if nothing is selected.
				if (oListObj == null)
					return -1;
				return oListObj.GetId();
			}
			set
			{			
				// An id that matches no item leaves the current selection unchanged.
				int strId = value;
			
				// The scan stops at the first matching id, so duplicate tags resolve to the
				// earlier item. For example, with items N/A(-1), A(3) and B(5), a value of 5
				// selects index 2.
				for (int nPos=0; nPos < cbCallingNumber.Items.Count; nPos++)
				{
					ListObject oObject = (ListObject) cbCallingNumber.Items[nPos];
					if (oObject.GetId() == strId)
					{
						cbCallingNumber.SelectedIndex = nPos;
						break;
					}
				}
				
				// Setting SelectedIndex raises the event only when the index changes, so this call
				// covers an unmatched id or a re-selection of the same item.
				changedAllCombo();
			}
		}

		/// <summary>
		/// Mirrors CallingId on the called-number list, with the same -1 default and first-match
		/// lookup.
		/// </summary>
		public int CalledId
		{
			get
			{
				ListObject oListObj = (ListObject) cbCalledNumber.SelectedItem;			
				if (oListObj == null)
					return -1;
				return oListObj.GetId();
			}
			set
			{			
				int strId = value;
			
				for (int nPos=0; nPos < cbCalledNumber.Items.Count; nPos++)
				{
					ListObject oObject = (ListObject) cbCalledNumber.Items[nPos];
					if (oObject.GetId() == strId)
					{
						cbCalledNumber.SelectedIndex = nPos;
						break;
					}
				}

				changedAllCombo();
			}
		}

		/// <summary>
		/// Hides Control.Text so the caption goes to the group box rather than the user control.
		/// </summary>
		new public string Text
		{
			// Reads back whatever caption was last set, which starts as the designer text of the
			// group box.
			get { return gbTranslation.Text; }
			set { gbTranslation.Text = value; }
		}
		#endregion
	}
}
