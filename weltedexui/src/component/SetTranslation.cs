/*
 * User control with two drop-down lists that pick a number-translation rule set, one for the
 * called number and one for the calling number. Init stores the server node and searches the
 * directory for rule sets. Each combo gets an "N/A" entry with id -1, then one entry per rule set
 * keyed by its integer tag. CallingId and CalledId select or read back by that id. The Edit links
 * are enabled only for a real selection and open TranslationPropertiesFrm on the chosen entry's
 * DN. Text maps to the group box caption, and change tracking goes to Common and the combos.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using weltedex;
using weltedex.comm;
using weltedex.ldap;
using static weltedex.debug.DebugView;
using weltedex.ui.search;
using weltedex.share;
using weltedex.share.control;

using weltedex.ui.services.cm.dialplan.prop;

namespace weltedex.ui.component
{
	public class SetTranslation : System.Windows.Forms.UserControl, weltedex.share.control.IDataModel
	{
		private System.Windows.Forms.GroupBox gbTranslation;
		private weltedex.share.control.CComboBox cbCallingNumber;
		private weltedex.share.control.CComboBox cbCalledNumber;
		private System.Windows.Forms.Label lbCalling;
		private System.Windows.Forms.Label lbCalled;
		private System.Windows.Forms.LinkLabel llCalled;
		private System.Windows.Forms.LinkLabel llCalling;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by Init. It supplies the directory connection for loading and is passed to the edit
		/// form.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode;
		
		public SetTranslation()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
		/// Module DS 에서 초기데이터를 읽어들여 설정함.
		/// <param name="oServerNode">:모듈 노드</param>
		/// </summary>
		public void Init(MenuNode oServerNode)
		{
			// Must be stored before loading, since LoadTranslationRuleList reads its DS.
			m_oServerNode = oServerNode;

			try
			{
				// A load failure is only logged, so the combos may hold just the entries added
				// before the error.
				LoadTranslationRuleList();
			}
			catch (Exception exp)
			{
				Debug.println(exp.ToString());
			}

			// Runs both selection handlers directly, so link state is correct even when loading
			// failed before any selection was made.
			changedAllCombo();
		}

		private void LoadTranslationRuleList()
		{
			try
			{
				// Clearing first keeps a repeated Init from duplicating entries.
				cbCallingNumber.Items.Clear();
				cbCalledNumber.Items.Clear();

				// N/A sits at index 0 with id -1, which the link handlers and the id getters treat
				// as "no rule".
				cbCalledNumber.Items.Add(new ListObject(-1, "N/A"));
				cbCallingNumber.Items.Add(new ListObject(-1, "N/A"));

				// If the search returns null, only the N/A entries remain.
				ArrayList arr = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocTranslationRuleSet)", Common.PATH_TRANSLATION_RULES);
				if(arr != null)
				{
					string name, tag;
					CLdapEntry oEntry;
					for(int i = 0 ; i < arr.Count; i ++)
					{
						oEntry = (CLdapEntry)arr[i];

						// Reads the rule set's cn as the display name and cmatTag as the id. A
						// non-numeric tag makes Int32.Parse throw, which ends the loop and reaches
						// Init's logger.
						name = ((CAttribute)oEntry.Attributes["cn"]).Value;
						tag = ((CAttribute)oEntry.Attributes["cmatTag"]).Value;

						// Each combo gets its own ListObject, but both point at the same directory
						// entry.
						ListObject oListCalled = new ListObject(Int32.Parse(tag), name);
						ListObject oListCalling = new ListObject(Int32.Parse(tag), name);
                        
						oListCalled.Entry = oEntry;
						oListCalling.Entry = oEntry;

						cbCalledNumber.Items.Add(oListCalled);
						cbCallingNumber.Items.Add(oListCalling);
					}
				}

				// Both combos start on N/A. This raises SelectedIndexChanged, which updates the
				// Edit links.
				cbCalledNumber.SelectedIndex = 0;
				cbCallingNumber.SelectedIndex = 0;

			}
			catch(Exception exp)
			{
				// Hands the failure to Init, which logs it.
				throw exp;
			}
		}

		#region Event/Delegator

		private void llCalled_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject selected = (ListObject)cbCalledNumber.SelectedItem;
			// Ids -1 and 0 are both excluded, matching the rule used to enable this link.
			if(selected != null && selected.GetId() != -1 && selected.GetId() != 0)
			{
				// Opens a modal editor for the selected rule set, identified by its DN.
				TranslationPropertiesFrm oFrm = new TranslationPropertiesFrm(null, m_oServerNode, selected.Entry.getDn());
				oFrm.ShowDialog(this);
			}
		}

		private void llCalling_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject selected = (ListObject)cbCallingNumber.SelectedItem;
			if(selected != null && selected.GetId() != -1 && selected.GetId() != 0)
			{
				TranslationPropertiesFrm oFrm = new TranslationPropertiesFrm(null, m_oServerNode, selected.Entry.getDn());
				oFrm.ShowDialog(this);
			}
		}

		private void cbCalledNumber_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject nSelected = (ListObject)cbCalledNumber.SelectedItem;
			// The link is enabled only when an item is selected and its id is neither -1 nor 0;
			// otherwise it is disabled.
			if (nSelected != null &&  nSelected.GetId() != -1 &&  nSelected.GetId() != 0)
			{
				llCalled.Enabled = true;
			}
			else
			{
				llCalled.Enabled = false;
			}
		}

		private void cbCallingNumber_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject nSelected = (ListObject)cbCallingNumber.SelectedItem;
			if (nSelected != null &&  nSelected.GetId() != -1 &&  nSelected.GetId() != 0)
			{
				llCalling.Enabled = true;
			}
			else
			{
				llCalling.Enabled = false;
			}
		}

		/// <summary>
		/// Refreshes both Edit links at once, since callers change either combo.
		/// </summary>
		private void changedAllCombo()
		{
			cbCalledNumber_SelectedIndexChanged(null, null);
			cbCallingNumber_SelectedIndexChanged(null, null);
		}
		#endregion

		/// <summary>
		/// The setter selects the first item whose id equals the value. With items [-1 N/A, 3, 5],
		/// setting 5 selects index 2. An unknown id leaves the selection unchanged.
		/// </summary>
		public int CallingId
		{
			set
			{
				int nValue = value;
				int nListValue = 0;

				for(int i=0 ; i <cbCallingNumber.Items.Count ; i++)
				{
					ListObject oItem =  (ListObject)cbCallingNumber.Items[i];

					nListValue = oItem.GetId();
					if (nListValue == nValue)
 					{
						cbCallingNumber.SelectedIndex = i;
						break;
					}				
				}
				changedAllCombo();
			}
			get
			{
				// The getter returns -1 when nothing is selected, the same value as N/A.
				if (cbCallingNumber.SelectedItem != null)
				{			
					ListObject oItem =  (ListObject)cbCallingNumber.SelectedItem;

					return oItem.GetId();
				}
				return -1;
			}
		}

		public int CalledId
		{
			set
			{
				int nValue = value;
				int nListValue = 0;

				for(int i=0 ; i <cbCalledNumber.Items.Count ; i++)
				{
					ListObject oItem =  (ListObject)cbCalledNumber.Items[i];

					nListValue = oItem.GetId();
					if (nListValue == nValue)
 					{
						cbCalledNumber.SelectedIndex = i;
						break;
					}				
				}
				changedAllCombo();
			}
			get
			{
				if (cbCalledNumber.SelectedItem != null)
				{			
					ListObject oItem =  (ListObject)cbCalledNumber.SelectedItem;

					return oItem.GetId();
				}
				return -1;
			}
		}

		#region Interface weltedex.share.control.IDataModel
		/// <summary>
		/// Maps Text to the group box caption, which is how PatternProperties retitles it.
		/// </summary>
		public string Text
		{
			set
			{
				gbTranslation.Text = value;
			}
			get
			{
				return gbTranslation.Text;
			}
		}

		/// <summary>
		/// Change detection is delegated to Common.isChangedControl on the whole control.
		/// </summary>
		public bool isChanged()
		{
			return Common.isChangedControl(this);
		}
		
		public void resetChanged()
		{
			// Clears the change marker on both combos so the current selections become the
			// baseline.
			cbCalledNumber.resetChanged();
			cbCallingNumber.resetChanged();
		}

		#endregion
	}
}
