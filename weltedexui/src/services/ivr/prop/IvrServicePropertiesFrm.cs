/*
 * Adds or edits an IVR service address entry in the directory, reached through the server node's
 * LDAP connection. The short constructor builds the controls and fills the codec,
 * frame-per-packet, partition and IVR cluster lists. The path constructor chains to it, switches
 * to modify mode and loads the stored attributes into those controls. Choosing a cluster asks that
 * cluster's IVR servers for their scenarios over SSCP, and choosing a codec rebuilds the frame
 * list, so stored values are selected in an order that lets those handlers run first. Ok validates
 * the input, packs codec, scenario, frame count and service name into one cmatProps string, writes
 * the entry and mirrors the change into the owning frame's list view.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using weltedex.ldap;
using weltedex.share;
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ui.search;
using weltedex.ui.services.cm.dialplan;
using weltedex.ui.services.cm.dialplan.prop;
using weltedex.sscp.provider;
using weltedex.sscp.manager;
using System.Xml;
using System.Windows.Forms;

namespace weltedex.ui.services.ivr.prop
{
	/// <summary>
	/// IVR Service Properties
	/// </summary>
	public class IvrServicePropertiesFrm : System.Windows.Forms.Form
	{
		public const int CT_ADD = 0;
		public const int CT_MODIFY = 1;
		/// <summary>
		/// Server node whose DS is cast to DServer for every LDAP and SSCP call this dialog makes.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;

		/// <summary>
		/// Owning list frame; when it is null, Ok still writes to the directory but updates no list
		/// view.
		/// </summary>
		private IvrServiceFrm m_oFrame = null;
		/// <summary>
		/// Starts as add; only the path constructor switches it to modify, which turns cleared
		/// fields into attribute deletes and sends Ok down the update branch.
		/// </summary>
		private weltedex.comm.ContentType m_oContentType = weltedex.comm.ContentType.ctAdd;

		/// <summary>
		/// DN of the entry being edited; it stays empty in add mode.
		/// </summary>
		private string m_sCurrentPath = ""; 
		/// <summary>
		/// Stored number loaded in modify mode. In add mode it stays empty, so any entered number
		/// differs from it and the duplicate lookup in IsValidate always runs.
		/// </summary>
		private string m_sOldPhoneNumber = "";
        private weltedex.share.control.CTextBox tbPhoneNumber;
        private System.Windows.Forms.Label lbCodec;
        private weltedex.share.control.CComboBox cbCodec;
        private System.Windows.Forms.Label lbPhoneNumber;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private weltedex.share.control.CCheckBox ckIvrService;
		private System.Windows.Forms.Label lbScenarioName;
		private weltedex.share.control.CComboBox cbScenarioName;
		private System.Windows.Forms.Label lbFramePacket;
		private weltedex.share.control.CComboBox cbFramePacket;
		private weltedex.share.control.CComboBox cbPartition;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.LinkLabel llPartition;
		private weltedex.share.control.CTextBox tbServiceName;
		private System.Windows.Forms.Label label1;
		private weltedex.share.control.CTextBox tbDescription;
		private System.Windows.Forms.Label lbDesc;
		private System.Windows.Forms.Label label2;
		private weltedex.share.control.CComboBox cbIvrCluster;
		private System.Windows.Forms.LinkLabel llSchedule;
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the controls before filling them, because every loader below writes into combos
		/// created by InitializeComponent. Loading the clusters selects their first item, which
		/// fires cbIvrCluster_SelectedIndexChanged and rebuilds the scenario list.
		/// </summary>
		public IvrServicePropertiesFrm(IvrServiceFrm oFrame, weltedex.share.MenuNode oServerNode)
		{
			m_oFrame = oFrame;

			m_oServerNode = oServerNode;
					
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			InitCodec();
			CmDataFactory.loadPartitionCombo(((DServer)m_oServerNode.DS).Ldap, ref cbPartition);
			
			loadIvrCluster();

			// Add Configuration

			if(m_oContentType == ContentType.ctAdd)
			{
				// This check runs before the path constructor's body sets modify mode, so it sees
				// the field's initial value.
				this.Text = "Add a New IVR Service";
				// Brings the partition Edit link in line with whatever partition the loaders left
				// selected.
				changedAllCombo();
			}
		}

		/// <summary>
		/// Chains to the short constructor, so all lists are filled before stored values are
		/// matched against their keys; a stored value with no matching key leaves that combo at its
		/// loaded selection.
		/// </summary>
		public IvrServicePropertiesFrm(IvrServiceFrm oFrame, weltedex.share.MenuNode oServerNode, string sPath) : this(oFrame, oServerNode)
		{
			Hashtable oResult = null;

			m_sCurrentPath = sPath;
			
			m_oContentType = ContentType.ctModify;

			// The schedule dialog needs the path of an existing entry, so the link is enabled only
			// here.
			llSchedule.Enabled = true;

			try
			{
				// Maps attribute names to CAttribute values; each block below runs only when its
				// attribute is present.
				oResult = ((DServer)m_oServerNode.DS).Ldap.getProperty(sPath);

				if(oResult.ContainsKey("cmatAddressString")) 
				{
					tbPhoneNumber.Text = ((CAttribute)oResult["cmatAddressString"]).Value;
					// Remembered so that IsValidate can tell whether the number was edited.
					m_sOldPhoneNumber = tbPhoneNumber.Text;
				}              

				if(oResult.ContainsKey("cmatPrefProfileId")) 
				{
					string sPrefProfileId = ((CAttribute)oResult["cmatPrefProfileId"]).Value;
					
					for(int i=0; i<cbIvrCluster.Items.Count; i++)
					{
						ListObject oListObject = (ListObject)cbIvrCluster.Items[i];
						if(oListObject.GetKey().CompareTo(sPrefProfileId) == 0)
						{
							// Setting the cluster fires cbIvrCluster_SelectedIndexChanged, which
							// refills cbScenarioName from that cluster's servers. This must come
							// before the scenario lookup below, or the stored scenario would be
							// searched for in the wrong list.
							cbIvrCluster.SelectedIndex = i;
							break;
						}
					}
				}
            
				if(oResult.ContainsKey("cmatProps")) 
				{
					string sCmatProps = ((CAttribute)oResult["cmatProps"]).Value;

					// Code Script
					CAttributeTokenizer oCodeTokenizer  = new CAttributeTokenizer(sCmatProps, "&");
					string sScenarioName = oCodeTokenizer.GetKeyByValue("scen.folder", "=");
					if(sScenarioName.CompareTo("") != 0)
					{
						for(int i=0; i<cbScenarioName.Items.Count; i++)
						{
							ListObject oListObject = (ListObject)cbScenarioName.Items[i];
							if(oListObject.GetKey().CompareTo(sScenarioName) == 0)
							{
								cbScenarioName.SelectedIndex = i;
								break;
							}
						}
					}

					string sDefaultCodec = oCodeTokenizer.GetKeyByValue("default.codec", "=");
					if(sDefaultCodec.CompareTo("") != 0)
					{
						for(int i=0; i<cbCodec.Items.Count; i++)
						{
							ListObject oListObject = (ListObject)cbCodec.Items[i];
							if(oListObject.GetKey().CompareTo(sDefaultCodec) == 0)
							{
								// Selecting a codec fires cbCodec_SelectedIndexChanged and
								// rebuilds the frame list, so the codec is set before the frame
								// count; a stored 7 is found only after g729 has added items 6 to
								// 8.
								cbCodec.SelectedIndex = i;
								break;
							}
						}
					}

					string sFramePacket = oCodeTokenizer.GetKeyByValue("frame.packet", "=");
					if(sFramePacket.CompareTo("") != 0)
					{
						for(int i=0; i<cbFramePacket.Items.Count; i++)
						{
							ListObject oListObject = (ListObject)cbFramePacket.Items[i];
							if(oListObject.GetKey().CompareTo(sFramePacket) == 0)
							{
								cbFramePacket.SelectedIndex = i;
								break;
							}
						}
					}

					string sServiceName = oCodeTokenizer.GetKeyByValue("service.name", "=");
					if(sServiceName != "") tbServiceName.Text = sServiceName;
				}
	            
				if(oResult.ContainsKey("description"))
				{
					tbDescription.Text = ((CAttribute)oResult["description"]).Value;
				}

				if(oResult.ContainsKey("cmatEnable"))
				{
					if(((CAttribute)oResult["cmatEnable"]).Value.CompareTo("TRUE".ToUpper()) == 0) ckIvrService.Checked = true;
				}

				if(oResult.ContainsKey("cmatPartitionId"))
				{
					// int.Parse throws on a non-numeric value, which lands in the catch below just
					// like an LDAP failure.
					int iPartitionId = int.Parse(((CAttribute)oResult["cmatPartitionId"]).Value);

					for(int i = 0; i < cbPartition.Items.Count; i ++)
					{
						ListObject oListObject = (ListObject)cbPartition.Items[i];
			
						// Partitions are matched by numeric id rather than by key, unlike the
						// other combos.
						if(oListObject.GetId() == iPartitionId) 
						{
							cbPartition.SelectedIndex = i;
							break;
						}
					}
				}
			}
			catch(Exception e)
			{
				Debug.println(e.ToString());
				// A failure during loading goes to TimeoutRestart with its message; controls
				// already filled keep their values.
				Common.Main.TimeoutRestart(m_oServerNode, e.Message);
			}

			// Runs after the partition may have been changed, so the Edit link matches the stored
			// partition.
			changedAllCombo();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tbPhoneNumber = new weltedex.share.control.CTextBox();
            this.lbCodec = new System.Windows.Forms.Label();
            this.cbCodec = new weltedex.share.control.CComboBox();
            this.lbPhoneNumber = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ckIvrService = new weltedex.share.control.CCheckBox();
            this.lbScenarioName = new System.Windows.Forms.Label();
            this.cbScenarioName = new weltedex.share.control.CComboBox();
            this.lbFramePacket = new System.Windows.Forms.Label();
            this.cbFramePacket = new weltedex.share.control.CComboBox();
            this.cbPartition = new weltedex.share.control.CComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.llPartition = new System.Windows.Forms.LinkLabel();
            this.tbServiceName = new weltedex.share.control.CTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbDescription = new weltedex.share.control.CTextBox();
            this.lbDesc = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cbIvrCluster = new weltedex.share.control.CComboBox();
            this.llSchedule = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // tbPhoneNumber
            // 
            this.tbPhoneNumber.Location = new System.Drawing.Point(144, 85);
            this.tbPhoneNumber.Name = "tbPhoneNumber";
            this.tbPhoneNumber.Size = new System.Drawing.Size(176, 20);
            this.tbPhoneNumber.TabIndex = 2;
            // 
            // lbCodec
            // 
            this.lbCodec.AutoSize = true;
            this.lbCodec.Location = new System.Drawing.Point(24, 208);
            this.lbCodec.Name = "lbCodec";
            this.lbCodec.Size = new System.Drawing.Size(38, 13);
            this.lbCodec.TabIndex = 1;
            this.lbCodec.Text = "Codec";
            // 
            // cbCodec
            // 
            this.cbCodec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCodec.Location = new System.Drawing.Point(144, 200);
            this.cbCodec.Name = "cbCodec";
            this.cbCodec.Size = new System.Drawing.Size(145, 21);
            this.cbCodec.TabIndex = 11;
            this.cbCodec.SelectedIndexChanged += new System.EventHandler(this.cbCodec_SelectedIndexChanged);
            // 
            // lbPhoneNumber
            // 
            this.lbPhoneNumber.AutoSize = true;
            this.lbPhoneNumber.Location = new System.Drawing.Point(24, 90);
            this.lbPhoneNumber.Name = "lbPhoneNumber";
            this.lbPhoneNumber.Size = new System.Drawing.Size(83, 13);
            this.lbPhoneNumber.TabIndex = 3;
            this.lbPhoneNumber.Text = "Service Number";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(245, 308);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 31;
            this.btnCancel.Text = "Cancel";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(165, 308);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 30;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ckIvrService
            // 
            this.ckIvrService.AutoSize = true;
            this.ckIvrService.Location = new System.Drawing.Point(26, 264);
            this.ckIvrService.Name = "ckIvrService";
            this.ckIvrService.Size = new System.Drawing.Size(119, 17);
            this.ckIvrService.TabIndex = 20;
            this.ckIvrService.Text = "Enable IVR Service";
            // 
            // lbScenarioName
            // 
            this.lbScenarioName.AutoSize = true;
            this.lbScenarioName.Location = new System.Drawing.Point(24, 142);
            this.lbScenarioName.Name = "lbScenarioName";
            this.lbScenarioName.Size = new System.Drawing.Size(80, 13);
            this.lbScenarioName.TabIndex = 14;
            this.lbScenarioName.Text = "Scenario Name";
            // 
            // cbScenarioName
            // 
            this.cbScenarioName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbScenarioName.Location = new System.Drawing.Point(144, 137);
            this.cbScenarioName.Name = "cbScenarioName";
            this.cbScenarioName.Size = new System.Drawing.Size(176, 21);
            this.cbScenarioName.TabIndex = 4;
            // 
            // lbFramePacket
            // 
            this.lbFramePacket.AutoSize = true;
            this.lbFramePacket.Location = new System.Drawing.Point(24, 232);
            this.lbFramePacket.Name = "lbFramePacket";
            this.lbFramePacket.Size = new System.Drawing.Size(91, 13);
            this.lbFramePacket.TabIndex = 18;
            this.lbFramePacket.Text = "Frame per Packet";
            // 
            // cbFramePacket
            // 
            this.cbFramePacket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFramePacket.Location = new System.Drawing.Point(144, 224);
            this.cbFramePacket.Name = "cbFramePacket";
            this.cbFramePacket.Size = new System.Drawing.Size(145, 21);
            this.cbFramePacket.TabIndex = 12;
            // 
            // cbPartition
            // 
            this.cbPartition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPartition.Location = new System.Drawing.Point(144, 176);
            this.cbPartition.Name = "cbPartition";
            this.cbPartition.Size = new System.Drawing.Size(145, 21);
            this.cbPartition.TabIndex = 10;
            this.cbPartition.SelectedIndexChanged += new System.EventHandler(this.cbPartition_SelectedIndexChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 183);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 13);
            this.label9.TabIndex = 29;
            this.label9.Text = "Partition";
            // 
            // llPartition
            // 
            this.llPartition.AutoSize = true;
            this.llPartition.Location = new System.Drawing.Point(295, 179);
            this.llPartition.Name = "llPartition";
            this.llPartition.Size = new System.Drawing.Size(25, 13);
            this.llPartition.TabIndex = 30;
            this.llPartition.TabStop = true;
            this.llPartition.Text = "Edit";
            this.llPartition.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPartition_LinkClicked);
            // 
            // tbServiceName
            // 
            this.tbServiceName.Location = new System.Drawing.Point(144, 24);
            this.tbServiceName.Name = "tbServiceName";
            this.tbServiceName.Size = new System.Drawing.Size(176, 20);
            this.tbServiceName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(74, 13);
            this.label1.TabIndex = 32;
            this.label1.Text = "Service Name";
            // 
            // tbDescription
            // 
            this.tbDescription.Location = new System.Drawing.Point(144, 50);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new System.Drawing.Size(176, 20);
            this.tbDescription.TabIndex = 1;
            // 
            // lbDesc
            // 
            this.lbDesc.AutoSize = true;
            this.lbDesc.Location = new System.Drawing.Point(24, 55);
            this.lbDesc.Name = "lbDesc";
            this.lbDesc.Size = new System.Drawing.Size(60, 13);
            this.lbDesc.TabIndex = 34;
            this.lbDesc.Text = "Description";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(94, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "IVR Server Cluster";
            // 
            // cbIvrCluster
            // 
            this.cbIvrCluster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbIvrCluster.Location = new System.Drawing.Point(144, 110);
            this.cbIvrCluster.Name = "cbIvrCluster";
            this.cbIvrCluster.Size = new System.Drawing.Size(176, 21);
            this.cbIvrCluster.TabIndex = 3;
            this.cbIvrCluster.SelectedIndexChanged += new System.EventHandler(this.cbIvrCluster_SelectedIndexChanged);
            // 
            // llSchedule
            // 
            this.llSchedule.AutoSize = true;
            this.llSchedule.Enabled = false;
            this.llSchedule.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llSchedule.Location = new System.Drawing.Point(247, 265);
            this.llSchedule.Name = "llSchedule";
            this.llSchedule.Size = new System.Drawing.Size(73, 13);
            this.llSchedule.TabIndex = 30;
            this.llSchedule.TabStop = true;
            this.llSchedule.Text = "IVR Schedule";
            this.llSchedule.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llSchedule_LinkClicked);
            // 
            // IvrServicePropertiesFrm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 343);
            this.Controls.Add(this.tbDescription);
            this.Controls.Add(this.lbDesc);
            this.Controls.Add(this.tbServiceName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.llSchedule);
            this.Controls.Add(this.llPartition);
            this.Controls.Add(this.cbPartition);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lbFramePacket);
            this.Controls.Add(this.cbFramePacket);
            this.Controls.Add(this.cbIvrCluster);
            this.Controls.Add(this.cbScenarioName);
            this.Controls.Add(this.tbPhoneNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbCodec);
            this.Controls.Add(this.lbScenarioName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.ckIvrService);
            this.Controls.Add(this.lbPhoneNumber);
            this.Controls.Add(this.lbCodec);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "IvrServicePropertiesFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "IVR Service Properties";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// The codec keys are the values stored in default.codec; the second argument is the
		/// display text. Selecting index 0 may already fire cbCodec_SelectedIndexChanged, but the
		/// explicit call builds the matching frame list either way.
		/// </summary>
		private void InitCodec()
		{
            cbCodec.Items.Clear();
            cbCodec.Items.Add(new ListObject("pcm", "G.711 ulaw"));
            cbCodec.Items.Add(new ListObject("alaw", "G.711 alaw"));
            cbCodec.Items.Add(new ListObject("g729", "G.729"));
            cbCodec.SelectedIndex = 0;

			LoadFramePacketCombo("pcm");
		}

		/// <summary>
		/// Offers frame counts 1 to 5 for every codec and 1 to 8 for g729. Index 1 is selected, so
		/// a new or rebuilt list defaults to 2 frames and any earlier frame choice is lost.
		/// </summary>
		private void LoadFramePacketCombo(string sCodec)
		{
			cbFramePacket.Items.Clear();
			cbFramePacket.Items.Add(new ListObject("1", "1"));
			cbFramePacket.Items.Add(new ListObject("2", "2"));
			cbFramePacket.Items.Add(new ListObject("3", "3"));
			cbFramePacket.Items.Add(new ListObject("4", "4"));
			cbFramePacket.Items.Add(new ListObject("5", "5"));
			if(sCodec.CompareTo("g729") == 0)
			{
				cbFramePacket.Items.Add(new ListObject("6", "6"));
				cbFramePacket.Items.Add(new ListObject("7", "7"));
				cbFramePacket.Items.Add(new ListObject("8", "8"));
			}
			cbFramePacket.SelectedIndex = 1;
		}

		/// <summary>
		/// Item 0 is a placeholder keyed -1 with no LDAP entry. Each apocPreference entry under the
		/// IVR cluster path adds an item keyed by apatTag, shown by its cn, and carrying its entry.
		/// An entry missing either attribute throws, which stops the loop with only the earlier
		/// items added and is only logged.
		/// </summary>
		private void loadIvrCluster()
		{
			try
			{
				cbIvrCluster.Items.Clear();
				cbIvrCluster.Items.Add(new weltedex.share.ListObject("-1", "<N/A>"));

				ArrayList oList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=apocPreference)", Common.PATH_IVR_CLUSTER);
				
				for( int i = 0; i < oList.Count; i ++)
				{
					CLdapEntry oEntry = (CLdapEntry)oList[i];

					string sKey = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
					string sValue = ((CAttribute)oEntry.Attributes["cn"]).Value;
					
					cbIvrCluster.Items.Add(new weltedex.share.ListObject(sKey, sValue, oEntry));
				}

				// After a normal load the placeholder guarantees at least one item, so index 0 is
				// selected and the scenario list is rebuilt for it.
				if(cbIvrCluster.Items.Count > 0) cbIvrCluster.SelectedIndex = 0;
			}
			catch(Exception e)
			{
				Debug.println(e.ToString());
			}
		}

		/// <summary>
		/// Checks run in a fixed order, and the first failure warns, focuses the field and returns
		/// false: scenario chosen, number entered, service name entered, number accepted by
		/// Common.IsPatternChar, then the duplicate lookup.
		/// </summary>
		private bool IsValidate()
		{
			string sPartitionId = "";
			// Partition index 0 counts as no partition and passes an empty id to the duplicate
			// lookup.
			if(cbPartition.SelectedIndex > 0)
			{
				sPartitionId = ((ListObject)cbPartition.SelectedItem).GetId().ToString();
			}

			if(cbScenarioName.SelectedIndex < 0)
			{
			    MessageBox.Show(this, "Please select to scenario name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			    cbScenarioName.Focus();
			    return false;
			}

			if(tbPhoneNumber.Text.Length == 0) 
			{
			    MessageBox.Show(this, "Please enter to phone number.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			    tbPhoneNumber.Focus();
			    return false;
			}

			if(tbServiceName.Text.Length == 0) 
			{
			    MessageBox.Show(this, "Please enter to service name.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			    tbServiceName.Focus();
			    return false;
			}

			if(Common.IsPatternChar(1, tbPhoneNumber.Text) == false)
			{
				tbPhoneNumber.Focus();
				MessageBox.Show(this, "Pattern Format Error! (" + tbPhoneNumber.Text + ")", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			// Skip the duplicate check when the number and the partition are unchanged.
			AddressResult oResult = AddressResult.arNotDuplicate;

			// Editing an entry without changing its number or partition must not match against
			// itself, so the lookup runs only for a new or changed number or partition.
			if(m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0 || cbPartition.isChanged()) 
			{
				oResult = Common.IsInUseAddress(((DServer)m_oServerNode.DS).Ldap, tbPhoneNumber.Text, sPartitionId);
			}

			// A number already used in the same partition always blocks saving.
			if(oResult == AddressResult.arDuplicateInPartition) 
			{
			    tbPhoneNumber.Focus();
			    MessageBox.Show(this, "Already registered phone number (" + tbPhoneNumber.Text + ").", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			    return false;
			}

			// A number used in another partition only asks for confirmation, and only when the
			// number was edited and the global warning flag is on; answering No stops the save.
			if(m_sOldPhoneNumber.CompareTo(tbPhoneNumber.Text) != 0 && oResult == AddressResult.arDuplicate && Common.DISPLAY_WARNING_ADDRESS_DUPLICATE) 
			{
				DialogResult oDR = MessageBox.Show(this, "Already registered address number (" + tbPhoneNumber.Text + ") in other partition.\r\nDo you want to add address number?", "Confirm", MessageBoxButtons.YesNo , MessageBoxIcon.Question);
				if(oDR == DialogResult.No) return false;
			}

			return true;
		}

		/// <summary>
		/// Nothing is built or written unless validation passes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (IsValidate()) 
			{
				try
				{
					// When nothing was edited, the dialog closes without touching the directory.
					if(Common.isChangedControl(this) == false) 
					{
						this.Close();
						return;
					}
					
					Hashtable htAttr = new Hashtable();

					StringBuilder sbCodeTokenizer = new StringBuilder();					
					
					// Code Script
					string sDefaultCodec = "";
					ListObject oCodec = (ListObject)cbCodec.SelectedItem;
					if(oCodec != null) sDefaultCodec = oCodec.GetKey();

					// Example: codec g729, scenario Main with key /main, 3 frames and name Help
					// give
					// default.codec=g729&scen.name=Main&scen.folder=/main&frame.packet=3&service.name=Help;
					// the constructor reads back every key except scen.name.
					sbCodeTokenizer.Append("default.codec=");
					sbCodeTokenizer.Append(sDefaultCodec);

					sbCodeTokenizer.Append("&scen.name=");
	                sbCodeTokenizer.Append(cbScenarioName.Text);
					
					// IsValidate has already required a scenario selection, so this item is
					// present here.
					ListObject oSenario = (ListObject)cbScenarioName.SelectedItem;
					sbCodeTokenizer.Append("&scen.folder=");
					sbCodeTokenizer.Append(oSenario.GetKey());

					string sFramePacket = "";
					ListObject oFramePacket = (ListObject)cbFramePacket.SelectedItem;
					if(oFramePacket != null) sFramePacket = oFramePacket.GetKey();

					sbCodeTokenizer.Append("&frame.packet=").Append(sFramePacket);
					sbCodeTokenizer.Append("&service.name=");
					sbCodeTokenizer.Append(tbServiceName.Text);

					// cmatProps, cmatAddressString and cmatEnable are written on every save,
					// whether or not they changed.
					htAttr.Add("cmatProps", new CAttribute("cmatProps", sbCodeTokenizer.ToString(), false));
	                
					// Phone Number
					htAttr.Add("cmatAddressString", new CAttribute("cmatAddressString", tbPhoneNumber.Text, false));

					// IvrService
					if(ckIvrService.Checked)
					{
						htAttr.Add("cmatEnable", new CAttribute("cmatEnable", "TRUE", false));
					}
					else
					{
						htAttr.Add("cmatEnable", new CAttribute("cmatEnable", "FALSE", false));
					}
					
					// Description
					if(Common.isUpdateAttribute(this.m_oContentType, tbDescription)) 
					{
						if(tbDescription.Text.Length > 0) 
						{
							htAttr.Add("description", new CAttribute("description", tbDescription.Text));
						}
						else if(this.m_oContentType == ContentType.ctModify)
						{
							htAttr.Add("description", new CAttribute("description", LdapModificationType.amtDelete));
						}
					}

					// Partition
					if(Common.isUpdateAttribute(this.m_oContentType, cbPartition)) 
					{
						if(cbPartition.SelectedIndex > 0) 
						{
							htAttr.Add("cmatPartitionId", new CAttribute("cmatPartitionId", ((ListObject)cbPartition.SelectedItem).GetId().ToString()));
						}
						else if(this.m_oContentType == ContentType.ctModify)
						{
							htAttr.Add("cmatPartitionId", new CAttribute("cmatPartitionId", LdapModificationType.amtDelete));
						}
					}
				
					// IVR Cluster
					if(cbIvrCluster.SelectedIndex > 0)
					{
						htAttr.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", ((ListObject)cbIvrCluster.SelectedItem).GetKey()));
					}
					else if(cbIvrCluster.isChanged() && this.m_oContentType == ContentType.ctModify)
					{
						htAttr.Add("cmatPrefProfileId", new CAttribute("cmatPrefProfileId", LdapModificationType.amtDelete));
					}

					// Add IVR Service
					if(m_oContentType == ContentType.ctAdd) 
					{
						// The new tag is one above the counter's current maximum, so MaxId 41
						// gives cmatTag 42. UpdateCountInfo runs only after the entry is created,
						// so a failed create leaves the count unchanged.
						OrganizationEntryCounter oCounter = new OrganizationEntryCounter(m_oServerNode, Function.fAddress, OperationMode.omAdd, Common.PATH_ADDRESSES, true);

						string sTag = (oCounter.MaxId + 1).ToString();
						htAttr.Add("cmatTag", new CAttribute("cmatTag", sTag, true));
						htAttr.Add("cmatAddressT", new CAttribute("cmatAddressT", ((int)AddressType.atService).ToString(), false));
						htAttr.Add("cmatIvrServiceName", new CAttribute("cmatIvrServiceName", "interpreter", false));
						
						CLdapEntry oEntry = ((DServer)m_oServerNode.DS).Ldap.createCommonEntry(Common.PATH_SERVICE, "cmatTag", sTag, "cmocAddress", htAttr);

						oCounter.UpdateCountInfo();

						if(m_oFrame != null)
						{
							// Columns are the row number (list count plus one), name, number,
							// codec text, enable state, scenario text, an empty column and the
							// description.
							string[] listedItems = {
										(m_oFrame.GetLvControl().Items.Count + 1).ToString(),
										tbServiceName.Text,
										tbPhoneNumber.Text,
										cbCodec.Text,
										((ckIvrService.Checked) ? "enable" : "disable"),
										cbScenarioName.Text,
										"",
										tbDescription.Text};
										
							MnmItem oItem = new MnmItem(listedItems, oEntry);
							
							m_oFrame.GetLvControl().Items.Add(oItem);
						}
					}
					else if(m_oContentType == ContentType.ctModify) 
					{	
						((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sCurrentPath, htAttr);

						if(m_oFrame != null)
						{
							// Takes the first selected row of the frame's list as the edited one;
							// column 6 is left as it is.
							MnmItem oItem = (MnmItem)m_oFrame.GetLvControl().SelectedItems[0];
							
							oItem.SubItems[1].Text = tbServiceName.Text;
							oItem.SubItems[2].Text = tbPhoneNumber.Text;
							oItem.SubItems[3].Text = cbCodec.Text;
							oItem.SubItems[4].Text = ((ckIvrService.Checked) ? "enable" : "disable");
							oItem.SubItems[5].Text = cbScenarioName.Text;
							oItem.SubItems[7].Text = tbDescription.Text;
						}
					}
					
					// Refreshes a last-modified attribute under the addresses path after either an
					// add or a modify.
					Common.UpdateLastModAttr(((DServer)m_oServerNode.DS).Ldap, Common.PATH_ADDRESSES);

					this.Close();
				}
				catch(Exception e1)
				{
					// A failed write keeps the dialog open, shows the error and passes the message
					// to TimeoutRestart.
					Debug.println(e1.ToString());
					MessageBox.Show(this, e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Common.Main.TimeoutRestart(m_oServerNode, e1.Message);
				}
			}
		}

		/// <summary>
		/// Rebuilds the frame list for the new codec key, which also resets the frame choice to 2.
		/// </summary>
		private void cbCodec_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oCodec = (ListObject)cbCodec.SelectedItem;
			if(oCodec != null) LoadFramePacketCombo(oCodec.GetKey());
		}

		/// <summary>
		/// Opens the selected partition's own properties dialog using its entry's DN; ids -1 and 0
		/// count as no partition and do nothing.
		/// </summary>
		private void llPartition_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject oListObj = (ListObject)cbPartition.SelectedItem;
			if(oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{					
				PartitionPropertiesFrm oUpdate = new PartitionPropertiesFrm(null, m_oServerNode, oListObj.Entry.getDn());
				oUpdate.ShowDialog(this);				
			}
		}

		/// <summary>
		/// Enables the Edit link only for the same real partitions that llPartition_LinkClicked
		/// accepts.
		/// </summary>
		private void cbPartition_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oListObj = (ListObject)cbPartition.SelectedItem;
			if(oListObj != null && oListObj.GetId() != -1 && oListObj.GetId() != 0)
			{					
				llPartition.Enabled = true;
			}
			else
			{
				llPartition.Enabled = false;
			}
		}

		/// <summary>
		/// Calls the partition handler directly so the link state is set after code changes the
		/// selection.
		/// </summary>
		private void changedAllCombo()
		{
			cbPartition_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// Clears the scenario list first, so an item without an entry leaves it empty. For a
		/// cluster entry, apatList is split on '&amp;' into servers, which are resolved to IVR
		/// addresses, and each reachable server is asked for its HTTP scenarios.
		/// </summary>
		private void cbIvrCluster_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ListObject oItem = (ListObject)cbIvrCluster.SelectedItem;
			if(oItem != null)
			{
				try 
				{
					cbScenarioName.Items.Clear();

					if(oItem.Entry != null)
					{
						CLdapEntry oEntry = oItem.Entry;

						string sTag = ((CAttribute)oEntry.Attributes["apatTag"]).Value;
						string[] oServerList = ((CAttribute)oEntry.Attributes["apatList"]).Value.Split('&');
						
						string[] ivrIpList = DeviceFactory.getIvrIpAddr(m_oServerNode, oServerList);
						for(int j = 0; j < ivrIpList.Length; j ++)    
						{                             
							try
							{
								// A null provider means that address is skipped; an exception from
								// one server is logged and the loop moves on to the next.
								SscpIvrProvider oCmProvider = ((DServer)m_oServerNode.DS).SscpConnector.getIvrSscpConnection(ivrIpList[j]);
								
								if(oCmProvider != null) 
								{ 
									SscpCliResult oCliResult = (SscpCliResult)oCmProvider.sendCli("show ivr scenario http");
									
									// A non-zero result shows that server's error and skips its
									// output, while the remaining servers are still asked.
									if(oCliResult.ResultId != 0)
									{
						                MessageBox.Show(this, oCliResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
									}
									else
									{								
										XmlDocument doc = new XmlDocument();
										// With no resolver, the parser does not fetch external
										// resources named in the CLI reply.
										doc.XmlResolver = null;
										doc.LoadXml(oCliResult.ResultText);

										// Each scenario element needs name and path attributes; a
										// missing one throws and drops the rest of that server's
										// scenarios.
										XmlNodeList scenarioNodes = doc.GetElementsByTagName("scenario");
										
										for (int i = 0; i < scenarioNodes.Count; i ++)
										{
											XmlNode scenarioNode = scenarioNodes[i];

											XmlAttribute scenarioModAttr  = (XmlAttribute)scenarioNode.Attributes.GetNamedItem("name");
											XmlAttribute scenarioPathAttr = (XmlAttribute)scenarioNode.Attributes.GetNamedItem("path");

											// A path reported by several servers in the cluster is
											// listed once, keyed by path and shown by name.
											if(!isRegScenario(scenarioPathAttr.Value))
											{
												ListObject oScenario = new ListObject(scenarioPathAttr.Value, scenarioModAttr.Value);
												cbScenarioName.Items.Add(oScenario);
											}
										}
									}
								}
							}
							catch(Exception ex)
							{
								Debug.println(ex.ToString());
							}
						}
					}
				}
				catch(Exception e1)
				{
					Debug.println(e1.ToString());
					MessageBox.Show(this, e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Linear search of the scenario combo by key, used to drop paths already added from
		/// another server.
		/// </summary>
		private bool isRegScenario(string sPath)
		{
			for(int i=0; i<cbScenarioName.Items.Count; i++)
			{
				ListObject oListObject = (ListObject)cbScenarioName.Items[i];
				if(oListObject.GetKey().CompareTo(sPath) == 0) return true;
			}

			return false;
		}

		/// <summary>
		/// Reachable only in modify mode, since just the path constructor enables the link; it
		/// passes the entry DN and the scenario's display text.
		/// </summary>
		private void llSchedule_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			IVRSchedulePropsFrm oUpdate = new IVRSchedulePropsFrm(m_oServerNode, m_sCurrentPath, cbScenarioName.Text);
			oUpdate.ShowDialog();
		}
	}
}
