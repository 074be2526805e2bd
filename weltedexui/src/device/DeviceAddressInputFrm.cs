/*
 * Dialog for editing the phone addresses bound to one port, plus an optional terminal ID and
 * password. The constructor splits a comma-separated address string into the list view, and the
 * Add, Delete and list Click handlers edit that list. On OK, every address must already exist in
 * the server's LDAP directory, the ID and password must be given together, and a changed ID must
 * not already be in use. The list is then joined back into a comma-separated string and passed,
 * with the parsed port number, to DevicePropertiesFrm.AddAddressToPort.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using weltedex.ui.device.prop;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;

namespace weltedex.ui.device
{
	/// <summary>
	/// Summary description for DeviceAddressInputFrm.
	/// </summary>
	public class DeviceAddressInputFrm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owner form that receives the edited result through AddAddressToPort.
		/// </summary>
		private DevicePropertiesFrm m_frame = null;
		/// <summary>
		/// Its DS is cast to DServer to reach the LDAP directory used for every lookup.
		/// </summary>
		private MenuNode	m_oServerNode = null;
	
		private System.Windows.Forms.Label m_lbPortNumber;
		private System.Windows.Forms.Label m_lbPort;
		private System.Windows.Forms.Button m_btnOk;
		private System.Windows.Forms.Button m_btnCancle;
		private weltedex.share.control.CTextBox m_tbAddress;
		private System.Windows.Forms.Button m_btnAdd;
		private System.Windows.Forms.Label m_lbAddress;
		private weltedex.share.control.CListView m_lvAddedAddress;
		private System.Windows.Forms.Button m_btnDelete;
		/// <summary>
		/// Comma-separated addresses supplied by the caller and split into list items by
		/// prvLoadBindedAddress.
		/// </summary>
		private string	m_sBindedAddressesText = "";
		private weltedex.share.control.CCheckBox ckUseAuth;
		private System.Windows.Forms.GroupBox gbTerminal;
		/// <summary>
		/// Terminal ID captured at load. IsValidate skips the in-use check while the ID still
		/// equals it, so the entry's own current ID is not reported as taken.
		/// </summary>
		private string m_sPrevTerminalUserId = "";
		private weltedex.share.control.CTextBox tbTerminalId;
		private weltedex.share.control.CTextBox tbTerminalPassword;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label5;
		
		private System.ComponentModel.Container components = null;

		public DeviceAddressInputFrm(DevicePropertiesFrm frame, MenuNode oServerNode)
		{
			m_frame = frame;
			m_oServerNode = oServerNode;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_lvAddedAddress.addedItems();
		}

		/// <summary>
		/// Prefills the dialog from an existing binding. The chained constructor runs first, so
		/// every control already exists when these fields are set.
		/// </summary>
		public DeviceAddressInputFrm(DevicePropertiesFrm frame, MenuNode oServerNode, string sAddressText,
			string sUserName, string sPassword, bool bUseAuth) : this( frame,  oServerNode)
		{
			try 
			{
				m_sBindedAddressesText	= sAddressText;
				tbTerminalId.Text = sUserName;
				tbTerminalPassword.Text = sPassword;
				ckUseAuth.Checked = bUseAuth;

				// Applies the checkbox state to the terminal group box directly instead of
				// depending on a CheckedChanged event.
				SetEnableGroupBox(ckUseAuth.Checked);
				// Read after the ID text is set, so it records the loaded ID as the baseline for
				// IsValidate.
				m_sPrevTerminalUserId = tbTerminalId.Text;

				prvLoadBindedAddress();
				m_lvAddedAddress.addedItems();
			}
			catch (Exception e)
			{
				throw e;
			}
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Window Form Designer generated code
		/// <summary>
		/// Text shown beside the port label. m_btnOk_Click passes it to Int32.Parse, so it must
		/// hold a number before OK is pressed, or the parse throws into that handler's catch.
		/// </summary>
		public string PortNumber
		{
			get
			{
				return m_lbPortNumber.Text;
			}
			set
			{
				m_lbPortNumber.Text = value;
			}
		}

		private void InitializeComponent()
		{
			this.m_tbAddress = new weltedex.share.control.CTextBox();
			this.m_lvAddedAddress = new weltedex.share.control.CListView();
			this.m_btnAdd = new System.Windows.Forms.Button();
			this.m_lbPortNumber = new System.Windows.Forms.Label();
			this.m_lbPort = new System.Windows.Forms.Label();
			this.m_btnOk = new System.Windows.Forms.Button();
			this.m_btnCancle = new System.Windows.Forms.Button();
			this.m_lbAddress = new System.Windows.Forms.Label();
			this.m_btnDelete = new System.Windows.Forms.Button();
			this.ckUseAuth = new weltedex.share.control.CCheckBox();
			this.gbTerminal = new System.Windows.Forms.GroupBox();
			this.tbTerminalId = new weltedex.share.control.CTextBox();
			this.tbTerminalPassword = new weltedex.share.control.CTextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.gbTerminal.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_tbAddress
			// 
			this.m_tbAddress.Location = new System.Drawing.Point(24, 48);
			this.m_tbAddress.Name = "m_tbAddress";
			this.m_tbAddress.Size = new System.Drawing.Size(192, 21);
			this.m_tbAddress.TabIndex = 0;
			this.m_tbAddress.Text = "";
			this.m_tbAddress.TextChanged += new System.EventHandler(this.m_tbAddress_TextChanged);
			// 
			// m_lvAddedAddress
			// 
			this.m_lvAddedAddress.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left;
			this.m_lvAddedAddress.HideSelection = false;
			this.m_lvAddedAddress.Location = new System.Drawing.Point(24, 104);
			this.m_lvAddedAddress.MultiSelect = false;
			this.m_lvAddedAddress.Name = "m_lvAddedAddress";
			this.m_lvAddedAddress.Size = new System.Drawing.Size(192, 80);
			this.m_lvAddedAddress.TabIndex = 2;
			this.m_lvAddedAddress.View = System.Windows.Forms.View.List;
			this.m_lvAddedAddress.Click += new System.EventHandler(this.m_lvAddedAddress_Click);
			this.m_lvAddedAddress.SelectedIndexChanged += new System.EventHandler(this.m_lvAddedAddress_SelectedIndexChanged);
			// 
			// m_btnAdd
			// 
			this.m_btnAdd.Enabled = false;
			this.m_btnAdd.Location = new System.Drawing.Point(248, 48);
			this.m_btnAdd.Name = "m_btnAdd";
			this.m_btnAdd.Size = new System.Drawing.Size(80, 24);
			this.m_btnAdd.TabIndex = 1;
			this.m_btnAdd.Text = "Add";
			this.m_btnAdd.Click += new System.EventHandler(this.m_btnAdd_Click);
			// 
			// m_lbPortNumber
			// 
			this.m_lbPortNumber.BackColor = System.Drawing.SystemColors.ControlLight;
			this.m_lbPortNumber.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.m_lbPortNumber.Location = new System.Drawing.Point(64, 8);
			this.m_lbPortNumber.Name = "m_lbPortNumber";
			this.m_lbPortNumber.Size = new System.Drawing.Size(48, 24);
			this.m_lbPortNumber.TabIndex = 9;
			this.m_lbPortNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// m_lbPort
			// 
			this.m_lbPort.Font = new System.Drawing.Font("굴림", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(129)));
			this.m_lbPort.Location = new System.Drawing.Point(16, 16);
			this.m_lbPort.Name = "m_lbPort";
			this.m_lbPort.Size = new System.Drawing.Size(48, 24);
			this.m_lbPort.TabIndex = 8;
			this.m_lbPort.Text = "Port  :";
			// 
			// m_btnOk
			// 
			this.m_btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.m_btnOk.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnOk.Location = new System.Drawing.Point(120, 368);
			this.m_btnOk.Name = "m_btnOk";
			this.m_btnOk.TabIndex = 6;
			this.m_btnOk.Text = "Ok";
			this.m_btnOk.Click += new System.EventHandler(this.m_btnOk_Click);
			// 
			// m_btnCancle
			// 
			this.m_btnCancle.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.m_btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancle.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.m_btnCancle.Location = new System.Drawing.Point(200, 368);
			this.m_btnCancle.Name = "m_btnCancle";
			this.m_btnCancle.TabIndex = 7;
			this.m_btnCancle.Text = "Cancel";
			this.m_btnCancle.Click += new System.EventHandler(this.m_btnCancle_Click);
			// 
			// m_lbAddress
			// 
			this.m_lbAddress.Location = new System.Drawing.Point(24, 24);
			this.m_lbAddress.Name = "m_lbAddress";
			this.m_lbAddress.Size = new System.Drawing.Size(104, 16);
			this.m_lbAddress.TabIndex = 32;
			this.m_lbAddress.Text = "Specify Address";
			// 
			// m_btnDelete
			// 
			this.m_btnDelete.Enabled = false;
			this.m_btnDelete.Location = new System.Drawing.Point(248, 80);
			this.m_btnDelete.Name = "m_btnDelete";
			this.m_btnDelete.Size = new System.Drawing.Size(80, 24);
			this.m_btnDelete.TabIndex = 3;
			this.m_btnDelete.Text = "Delete";
			this.m_btnDelete.Click += new System.EventHandler(this.m_btnDelete_Click);
			// 
			// ckUseAuth
			// 
			this.ckUseAuth.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.ckUseAuth.Location = new System.Drawing.Point(16, 248);
			this.ckUseAuth.Name = "ckUseAuth";
			this.ckUseAuth.Size = new System.Drawing.Size(360, 19);
			this.ckUseAuth.TabIndex = 1;
			this.ckUseAuth.Text = "Use only when authenticate by terminal ID";
			this.ckUseAuth.CheckedChanged += new System.EventHandler(this.ckUseAuth_CheckedChanged);
			// 
			// gbTerminal
			// 
			this.gbTerminal.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.gbTerminal.Controls.Add(this.tbTerminalId);
			this.gbTerminal.Controls.Add(this.tbTerminalPassword);
			this.gbTerminal.Controls.Add(this.label1);
			this.gbTerminal.Controls.Add(this.label2);
			this.gbTerminal.Enabled = false;
			this.gbTerminal.Location = new System.Drawing.Point(16, 264);
			this.gbTerminal.Name = "gbTerminal";
			this.gbTerminal.Size = new System.Drawing.Size(360, 88);
			this.gbTerminal.TabIndex = 2;
			this.gbTerminal.TabStop = false;
			// 
			// tbTerminalId
			// 
			this.tbTerminalId.Location = new System.Drawing.Point(160, 24);
			this.tbTerminalId.Name = "tbTerminalId";
			this.tbTerminalId.Size = new System.Drawing.Size(176, 21);
			this.tbTerminalId.TabIndex = 30;
			this.tbTerminalId.Text = "";
			// 
			// tbTerminalPassword
			// 
			this.tbTerminalPassword.Location = new System.Drawing.Point(160, 48);
			this.tbTerminalPassword.Name = "tbTerminalPassword";
			this.tbTerminalPassword.PasswordChar = '*';
			this.tbTerminalPassword.Size = new System.Drawing.Size(176, 21);
			this.tbTerminalPassword.TabIndex = 32;
			this.tbTerminalPassword.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 29);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 18);
			this.label1.TabIndex = 31;
			this.label1.Text = "Terminal ID";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(144, 18);
			this.label2.TabIndex = 33;
			this.label2.Text = "Terminal Password";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.m_lbAddress);
			this.groupBox1.Controls.Add(this.m_lvAddedAddress);
			this.groupBox1.Controls.Add(this.m_btnDelete);
			this.groupBox1.Controls.Add(this.m_btnAdd);
			this.groupBox1.Controls.Add(this.m_tbAddress);
			this.groupBox1.Location = new System.Drawing.Point(16, 32);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 200);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			// 
			// label5
			// 
			this.label5.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), ((System.Byte)(64)), ((System.Byte)(64)));
			this.label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.ForeColor = System.Drawing.Color.White;
			this.label5.Location = new System.Drawing.Point(24, 88);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(192, 16);
			this.label5.TabIndex = 35;
			this.label5.Text = "Phone Number";
			// 
			// DeviceAddressInputFrm
			// 
			this.AcceptButton = this.m_btnOk;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.m_btnCancle;
			this.ClientSize = new System.Drawing.Size(394, 407);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.ckUseAuth);
			this.Controls.Add(this.gbTerminal);
			this.Controls.Add(this.m_btnOk);
			this.Controls.Add(this.m_btnCancle);
			this.Controls.Add(this.m_lbPortNumber);
			this.Controls.Add(this.m_lbPort);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DeviceAddressInputFrm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Address Setup";
			this.gbTerminal.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// 모든 값들이 문제가 없는지?
		private bool IsValidate()
		{
			// Checks run in order: every listed address exists, the ID and password are both given
			// or both empty, and a changed ID is unused. The first failure shows a warning and
			// returns false.
			try 
			{
				ArrayList nInexistentelist = HasInexistentAddress();

				if (nInexistentelist.Count > 0)
				{
					string message = "Address list contains inexistent phone address(es) \n";
					StringBuilder builder = new StringBuilder();
					// Joins the missing addresses with " , ", so "100" and "200" give "...
					// address(es) \n100 , 200".
					for (int index = 0; index < nInexistentelist.Count; index++)
					{
						if (builder.Length > 0)
							builder.Append(" , ");
						builder.Append((string)nInexistentelist[index]);
					}
					message += builder;

					MessageBox.Show(this, message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				
				string message1;

				if (tbTerminalId.Text.Length > 0)
				{
					if (tbTerminalPassword.Text.Length == 0)
					{
						message1 = "Please enter terminal password ";
                        MessageBox.Show(this, message1, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}
				else 
				{
					if (tbTerminalPassword.Text.Length > 0)
					{
						message1 = "Please enter terminal ID";
                        MessageBox.Show(this, message1, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}			

				// 터미날을 사용할 때 이미 사용되고 있는 이름인지 확인 
				if (tbTerminalId.Text.CompareTo(this.m_sPrevTerminalUserId) != 0)
				{
					// A directory hit means another entry already holds this terminal ID.
					if (Common.IsInUseTerminalUserId(((DServer)this.m_oServerNode.DS).Ldap, tbTerminalId.Text))
					{
						message1 ="Already existed terminal ID";
						MessageBox.Show(this, message1, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return false;
					}
				}

				return true;
			}
			catch (Exception e) 
			{
				throw e;
			}
		}

		/// <summary>
		/// Returns the text of each list item that has no matching directory entry, in list order.
		/// An empty result, which includes the case of an empty list, means every address was
		/// found.
		/// </summary>
		private ArrayList HasInexistentAddress()
		{
			ArrayList nInexistentelist = new ArrayList();
			try 
			{
				for (int count = 0; count < m_lvAddedAddress.Items.Count; count ++)
				{
					if (!this.IsInUsePhoneAddress(m_lvAddedAddress.Items[count].Text))
					{
						nInexistentelist.Add(m_lvAddedAddress.Items[count].Text);
					}
				}
				return nInexistentelist;
			}
			catch (Exception e) 
			{
				throw e;
			}

		}

		/// <summary>
		/// Replaces LDAP filter special characters with backslash-hex escapes. The backslash is
		/// replaced first so the backslashes added by the later replacements are not escaped again.
		/// For example, "a*b" becomes "a\2ab". A null value is returned unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if (sValue == null)
				return sValue;
			return sValue.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28")
				.Replace(")", "\\29").Replace("\0", "\\00");
		}

		private bool IsInUsePhoneAddress(string sAddressString)
		{

			try
			{
				string		sQuery;
				ArrayList	nSearchedList = new ArrayList();
				// For "1234" the filter is "(&(cmatAddressString=1234)(cmatAddressT=5))", searched
				// under Common.PATH_PHONE_NUM.
				sQuery = "(&(cmatAddressString=" + EscapeLdapFilterValue(sAddressString) + ")" +
						"(cmatAddressT=" + 5 + "))";

				nSearchedList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sQuery,
					Common.PATH_PHONE_NUM);
				// Any number of hits counts as the address existing.
				if (nSearchedList.Count > 0)
				{
					return true;
				}
				else
				{
					return false;
				} 
			}
			catch (Exception e) 
			{
				throw e;
			}
		}


		/// <summary>
		/// Uses an exact, case-sensitive comparison against the text of every list item.
		/// </summary>
		private bool IsAddedAddress(string sAddress)
		{
			for (int count = 0; count < m_lvAddedAddress.Items.Count; count ++)
			{
				if (m_lvAddedAddress.Items[count].Text.Equals(sAddress))
					return true;
			}

			return false;
		}

		private void prvLoadBindedAddress()
		{
			if (m_sBindedAddressesText.Length > 0)
			{
				// Pieces are neither trimmed nor filtered, so "a,,b" yields an empty item and " b"
				// keeps its leading space.
				string[] addresses = m_sBindedAddressesText.Split(',');
				for (int index = 0; index < addresses.Length; index++)
				{
					m_lvAddedAddress.Items.Add ((string) addresses[index]);
				}
			}
		}

		private void m_btnOk_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (IsValidate() == true)
				{
					// When Common.isChangedControl reports no change, the dialog closes without
					// calling AddAddressToPort.
					if (!Common.isChangedControl(this))
					{
						this.Close();
						return;
					}

					string sTerminalId		= tbTerminalId.Text;
					string sTerminalPassword = tbTerminalPassword.Text;

					StringBuilder sAddresses = new StringBuilder();
					// Uses the same format that prvLoadBindedAddress splits. Items "100" and "200"
					// give "100,200", with no trailing comma.
					for (int count = 0; count < m_lvAddedAddress.Items.Count; count ++)
					{
						string sAddress = m_lvAddedAddress.Items[count].Text;
						sAddresses.Append(sAddress);
						if (count != m_lvAddedAddress.Items.Count -1)
							sAddresses.Append(",");
					
					}
					m_frame.AddAddressToPort(sAddresses.ToString(), sTerminalId, sTerminalPassword, 
						Int32.Parse(m_lbPortNumber.Text), ckUseAuth.Checked, "", "");

					this.Close();
				}			
			} 
			catch (Exception me) 
			{
				// Any failure from validation, LDAP, parsing or saving lands here: the message is
				// shown, then passed with the server node to Common.Main.TimeoutRestart.
				MessageBox.Show(me.Message);
				Common.Main.TimeoutRestart( this.m_oServerNode, me.Message);
			}
		} 

		private void m_btnCancle_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		

		/// <summary>
		/// The button both adds and edits. With nothing selected, the text is appended as a new
		/// item. With an item selected, that item's text is replaced and the item is deselected.
		/// Both paths reject text that already appears in the list.
		/// </summary>
		private void m_btnAdd_Click(object sender, System.EventArgs e)
		{
			if (m_lvAddedAddress.SelectedItems.Count == 0)
			{
				if(m_tbAddress.Text.Length > 0)
				{
					if (!IsAddedAddress(m_tbAddress.Text))
					{
						ListViewItem lvItem = new ListViewItem(m_tbAddress.Text);
						m_lvAddedAddress.Items.Add(lvItem);
						m_tbAddress.Text = "";
						m_tbAddress.Focus();
					}
					else 
					{
						string message = "Already exists same address in address list";
						MessageBox.Show(this, message , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}
			else
			{
				if (m_tbAddress.Text.Length > 0)
				{
					if (!IsAddedAddress(m_tbAddress.Text))
					{
						m_lvAddedAddress.SelectedItems[0].Text = m_tbAddress.Text;
						ListViewItem lvItem = m_lvAddedAddress.SelectedItems[0];
						// Deselecting raises SelectedIndexChanged, which disables Delete, so the
						// next Add appends a new item again.
						lvItem.Selected = false;
					}
					else 
					{
						string message = "Already exists same address in address list";
						MessageBox.Show(this, message , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						m_tbAddress.Focus();

					}
				}
				else
				{
					string message = "Please enter new address number";
					MessageBox.Show(this, message , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					m_tbAddress.Focus();
				}
			}
		}
		

		private void m_btnDelete_Click(object sender, System.EventArgs e)
		{
			if (m_lvAddedAddress.SelectedItems.Count > 0)
			{
				// MultiSelect is off, so at most one item is selected. The text box is cleared so
				// the removed address is not re-added by accident.
				m_lvAddedAddress.SelectedItems[0].Remove();
				m_tbAddress.Text = "";
			}
			else 
			{
				string message = "Please select address that you want to delete";
				MessageBox.Show(this, message , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void m_lvAddedAddress_Click(object sender, System.EventArgs e)
		{
			if (m_lvAddedAddress.SelectedItems.Count > 0)
			{
				// Copies the selected address into the text box for editing. The resulting
				// TextChanged event enables Add, which then replaces this item.
				m_tbAddress.Text = m_lvAddedAddress.Items[m_lvAddedAddress.SelectedIndices[0]].Text;
				m_btnDelete.Enabled =true;
			} 
		}

		/// <summary>
		/// Delete stays enabled only while an item is selected.
		/// </summary>
		private void m_lvAddedAddress_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (m_lvAddedAddress.SelectedItems.Count > 0)
			{
				m_btnDelete.Enabled = true;
			} 
			else 
			{
				m_btnDelete.Enabled = false;
			}
		}


		/// <summary>
		/// Add is enabled only while the text box is non-empty, so the append path never runs with
		/// empty text.
		/// </summary>
		private void m_tbAddress_TextChanged(object sender, System.EventArgs e)
		{
			if (m_tbAddress.Text.Length > 0)
			{
				m_btnAdd.Enabled = true;
			}
			else
			{
				m_btnAdd.Enabled = false;
			}
		}
		private void SetEnableGroupBox(bool bEnable)
		{
			gbTerminal.Enabled = bEnable;
		}
		/// <summary>
		/// Terminal ID and password can be edited only while the checkbox is checked.
		/// </summary>
		private void ckUseAuth_CheckedChanged(object sender, System.EventArgs e)
		{
			SetEnableGroupBox(ckUseAuth.Checked);
		}
	}
}
