/*
 * Lists attendant queue address entries read from the server's LDAP directory and lets the user
 * add, edit, refresh, sort and delete them. Each list row holds its LDAP entry, so the property,
 * delete and renumber steps work from the row alone. Deleting a queue also removes its address
 * from any users bound to it. It also gathers the address ids per address pool name for mailbox
 * operations. A mailbox request goes to each UMS session, and the replies come back through
 * SSCPSessionEvent, which counts them and shows a failure dialog once every session has reported.
 */
#region Using Directives
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text;

using weltedex.share;
using weltedex.share.control;
using weltedex.ldap;
using weltedex.comm;
using weltedex.debug;
using weltedex.ui.services.cm.feature.prop;
using weltedex.ui.device;
using weltedex.ui.ums.service;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
#endregion

namespace weltedex.ui.services.cm.feature
{
	public class AttendantQueueFrm : weltedex.share.control.ContentControl, IUserLevel
	{
		#region # member variable
		MenuNode m_oServerNode = null;
		weltedex.share.control.CListView lvQueue;
		ColumnHeader chNo;
		ColumnHeader chName;
		ColumnHeader chNumber;
		ColumnHeader chPartition;
		ColumnHeader chAddressPool;
		ColumnHeader chDescription;

		/// <summary>
		/// Last sort direction applied to the list; one value shared by all columns, so clicking
		/// any column flips the direction left by the previous click.
		/// </summary>
		SortOrder m_oSorting;

		Hashtable m_oAddressHash = null;
		/// <summary>
		/// Address pool id to name map read once in the constructor; the delete path uses this
		/// cached copy, while loadAttendantQueue reads a fresh one on each load.
		/// </summary>
		Hashtable m_oAddressPoolHash = null;
		/// <summary>
		/// Address pool name to StringBuilder of comma-separated address ids, filled by the delete
		/// path and cleared once every UMS session reports success.
		/// </summary>
		Hashtable m_oAddressPoolList = new Hashtable();
		/// <summary>
		/// Session IP to ArrayList of address ids whose mailbox operation failed on that session.
		/// </summary>
		Hashtable m_oMessageBoxHash = new Hashtable();

		/// <summary>
		/// Provider sessions keyed by address pool name; its Count is the number of replies to wait
		/// for.
		/// </summary>
		Hashtable m_oUMSSessionHash = null;
		/// <summary>
		/// Number of sessions that have finished replying; shared by the success and failure paths
		/// and reset to zero when it reaches the session count.
		/// </summary>
		int m_nClusterSeq = 0;
		int m_nOperateCount = 0;
		ContextMenuStrip cmsAttendantQueue;
		ToolStripMenuItem miAdd;
		ToolStripMenuItem miDelete;
		ToolStripSeparator toolStripMenuItem1;
		ToolStripMenuItem miRefresh;
		ToolStripMenuItem miProperties;
		System.ComponentModel.IContainer components = null;
		#endregion

		#region # constructor
		/// <summary>
		/// Caches the address pool names before levelControl and the first load, so the delete path
		/// has them from the start.
		/// </summary>
		public AttendantQueueFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();
			initComponent();

			m_oAddressPoolHash = Common.GetAddressPoolList(((DServer)m_oServerNode.DS).Ldap);
			m_oSorting = SortOrder.None;

			levelControl();
			loadAttendantQueue();
		}


		#endregion

		/// <summary>
		/// Monitor-level users get no context menu, so they cannot add, delete or open properties
		/// from the list.
		/// </summary>
		public void levelControl()
		{
			if (((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvQueue.ContextMenu = null;
				lvQueue.ContextMenuStrip = null;
                
			}
		}

		/// <summary>
		/// Queries entries of objectClass cmocAddress with cmatAddressT=10 and builds one row per
		/// entry, numbered from 1 in search order. Partition and pool ids are shown by name only
		/// when the id is found in the freshly read maps; otherwise the cell stays empty. Any
		/// failure is logged and shown, and the cursor is reset either way.
		/// </summary>
		public void loadAttendantQueue()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				lvQueue.Items.Clear();

				Hashtable oParitionList = Common.GetPartitionList(((DServer)m_oServerNode.DS).Ldap);
				Hashtable oAddressPoolList = Common.GetAddressPoolList(((DServer)m_oServerNode.DS).Ldap);

				ArrayList oQueueList = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(objectClass=cmocAddress)(cmatAddressT=10))", Common.PATH_ATTENDANT_QUEUE);

				for (int i = 0; i < oQueueList.Count; i++)
				{
					CLdapEntry oldeQueue = (CLdapEntry)oQueueList[i];

					string sNumber = "";
					string sName = "";
					string sPartition = "";
					string sAddressPool = "";
					string sDescription = "";

					if (oldeQueue.Attributes.ContainsKey("cmatAddressString"))
					{
						sNumber = ((weltedex.ldap.CAttribute)oldeQueue.Attributes["cmatAddressString"]).Value;
					}

					if (oldeQueue.Attributes.ContainsKey("description"))
					{
						sDescription = ((weltedex.ldap.CAttribute)oldeQueue.Attributes["description"]).Value;
					}

					if (oldeQueue.Attributes.ContainsKey("cmatPartitionId"))
					{
						string partitionId = ((weltedex.ldap.CAttribute)oldeQueue.Attributes["cmatPartitionId"]).Value;

						if (oParitionList.ContainsKey(partitionId))
						{
							sPartition = oParitionList[partitionId].ToString();								
						}
					}

					if (oldeQueue.Attributes.ContainsKey("cmatAddrPoolId"))
					{
						string addrPoolId = ((weltedex.ldap.CAttribute)oldeQueue.Attributes["cmatAddrPoolId"]).Value;

						if (oAddressPoolList.ContainsKey(addrPoolId))
						{
							sAddressPool = oAddressPoolList[addrPoolId].ToString();
						}
					}

					if (oldeQueue.Attributes.ContainsKey("cmatProps"))
					{
						string propString = ((weltedex.ldap.CAttribute)oldeQueue.Attributes["cmatProps"]).Value;
						// The display name is the "name" key of the token parsed from cmatProps;
						// with no such key the name cell stays empty.
						CAttributeToken token = new CAttributeToken(propString);

						if (token.Name.ContainsKey("name"))
						{
							sName = token.Name["name"].ToString();
						}
						
					}
					string[] itemValues = new string[] 
								{
									(i+1).ToString(),
									sName,
									sNumber,
									sPartition,
									sAddressPool,
									sDescription
								};

					MnmItem item = new MnmItem(itemValues, oldeQueue);
					lvQueue.Items.Add(item);
				}
			}

			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		#region # 컬럼 클릭 이벤트
		/// <summary>
		/// The first click after load sorts descending, and later clicks alternate. Column 0
		/// compares numerically, so "10" sorts after "9".
		/// </summary>
		private void lvQueue_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);

			if (e.Column == 0)
				oComparer.bNumeric = true;

			switch (m_oSorting)
			{
				case System.Windows.Forms.SortOrder.None:
				case System.Windows.Forms.SortOrder.Ascending:
					oComparer.SortingType = System.Windows.Forms.SortOrder.Descending;
					lvQueue.ListViewItemSorter = oComparer;
					lvQueue.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case System.Windows.Forms.SortOrder.Descending:
					oComparer.SortingType = System.Windows.Forms.SortOrder.Ascending;
					lvQueue.ListViewItemSorter = oComparer;
					lvQueue.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}
		#endregion

		/// <summary>
		/// A right-click on a row enables every menu item; on empty space Delete and Properties are
		/// disabled so they cannot act on nothing.
		/// </summary>
		private void lvQueue_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				MnmItem item = (MnmItem)lvQueue.GetItemAt(e.X, e.Y);

				if (item != null)
				{
					for (int i = 0; i < cmsAttendantQueue.Items.Count; i++)
					{
						cmsAttendantQueue.Items[i].Enabled = true;
					}
				}
				else
				{
					miDelete.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		public ListView GetLvControl()
		{
			return lvQueue;
		}

		/// <summary>
		/// Tells the owning form holder to drop its reference to this view when it closes.
		/// </summary>
		private void AttendantQueueFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveAttendantQueueFrm();
			}
		}

		/// <summary>
		/// Opens the properties dialog in add mode, which receives this view so it can act on the
		/// list.
		/// </summary>
		private void miAdd_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				weltedex.ui.services.cm.feature.prop.AttendantQueuePropertiesFrm oQueueFrm = new AttendantQueuePropertiesFrm(this, m_oServerNode);

				oQueueFrm.ShowDialog(this);

				
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Works on the selected rows after one confirmation. Each pass reads the queue's cmatTag
		/// as the address id and its number column as the address string. A queue bound to users is
		/// deleted only after a further prompt, and then its address is removed from those users
		/// first. The list is renumbered at the end, also after a Cancel break.
		/// </summary>
		private void miDelete_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Do you want to delete attendant queue?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					bool bForceProcess = false;
					int nSelectedItemCount = lvQueue.SelectedItems.Count;

					// Loops once per row that was selected when the handler started. A "No" answer
					// skips the removal below and unselects the row, so the next selected row
					// moves to index 0 for the next pass.
					for (int selectedItemIndex = nSelectedItemCount - 1; selectedItemIndex >= 0; selectedItemIndex--)
					{
						MnmItem item = (MnmItem)this.lvQueue.SelectedItems[0];
						string addrId = ((weltedex.ldap.CAttribute)item.Entry.Attributes["cmatTag"]).Value;
                        
						// Sub-item 2 is the "Attendant Queue Number" column, the same value that
						// is removed from bound users as cmatAqAddressString.
						string addrString = item.SubItems[2].Text;

						Hashtable queueProps = ((DServer)m_oServerNode.DS).Ldap.getProperty(item.Entry.getDn());

						// Only queues with a mail path add their id to the per-pool list. For
						// example, ids "A" then "B" in the same pool give "A,B".
						if (queueProps.ContainsKey("umatMailPath"))
						{
							string addrPoolId = ((weltedex.ldap.CAttribute)item.Entry.Attributes["cmatAddrPoolId"]).Value;

							if (m_oAddressPoolHash.ContainsKey(addrPoolId))
							{
								string addrpoolName = m_oAddressPoolHash[addrPoolId].ToString();
                                
								if (!m_oAddressPoolList.ContainsKey(addrpoolName))
								{
									StringBuilder sb = new StringBuilder();

									if (sb.Length == 0)
									{
										sb.Append(addrId);
									}
									else
									{
										sb.Append("," + addrId);
									}

									m_oAddressPoolList.Add(addrpoolName, sb);
								}
								else
								{
									StringBuilder sb = (StringBuilder)m_oAddressPoolList[addrpoolName];

									if (sb.Length == 0)
									{
										sb.Append(addrId);
									}
									else
									{
										sb.Append("," + addrId);
									}
								}
							}
						}

						if (IsBindAttendantQueue(addrId))
						{
							DialogResult dlgResult;
							if (!bForceProcess)
							{
								// With several rows selected, AddressRemoveFrm is used, and its OK
								// means yes for every remaining bound row. A single row gets a
								// plain Yes/No box.
								if (nSelectedItemCount > 1)
								{
									AddressRemoveFrm oForm = new AddressRemoveFrm();
									oForm.Message = "User already included. Do you want to delete attendant queue?";

									dlgResult = oForm.ShowDialog(this);
								}
								else
								{
									dlgResult = MessageBox.Show(this,
										"User already included. Do you want to delete attendant queue?",
										"Confirm",
										MessageBoxButtons.YesNo,
										MessageBoxIcon.Question);
								}
								
								if (dlgResult == DialogResult.OK)
								{
									bForceProcess = true;
									dlgResult = DialogResult.Yes;
								}
								else if (dlgResult == DialogResult.No)
								{
									item.Selected = false;
									continue;
								}
								else if (dlgResult == DialogResult.Cancel)
								{
									// Cancel stops the loop; rows not yet processed stay in the
									// list and in the directory.
									break;
								}
							}
							else
							{
								dlgResult = DialogResult.Yes;
							}

							if (dlgResult == DialogResult.Yes)
							{
								if (item != null)
								{
									string filter = "(&(cmatAddressId=" + EscapeLdapFilterValue(addrId) + ")(objectClass=cmocUser))";
									ArrayList userList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_USERS);

									for (int i = 0; i < userList.Count; i++)
									{
										CLdapEntry entry = (CLdapEntry)userList[i];

										// A failure on one user is only logged, so the remaining
										// users and the entry deletion still go ahead.
										try
										{
											((DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "cmatAddressId", addrId);
											((DServer)m_oServerNode.DS).Ldap.removeOneProperty(entry.getDn(), "cmatAqAddressString", addrString);
										}
										catch (Exception ex)
										{
											DebugView.Debug.println(ex.Message);
										}
									}

									((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
								}
								else
								{
									return;
								}
							}
							else
							{
								return;
							}
						}
						else
						{
							if (item != null)
							{
								((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());

							}
							else
							{
								return;
							}
						}
						
						// Removes the processed row; the next selected row then becomes
						// SelectedItems[0] for the next pass.
						this.lvQueue.SelectedItems[0].Remove();
						
					}

					UpdateOrderNumber(0);				
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

				}
			}

		}

		/// <summary>
		/// Acts only for message type 4. For each UMS session whose pool name has collected ids, it
		/// subscribes SSCPSessionEvent and then sends the comma-separated id list with target 0.
		/// The subscription must happen before the send, or the reply could come back with no
		/// handler.
		/// </summary>
		private void SSCPDeleteMessageBox(int nMsgType)
		{
			try
			{
				if (nMsgType == 4)
				{
					m_oUMSSessionHash = Common.GetUMSSessionForAddressPoolName(m_oServerNode, m_oAddressPoolList);

					if (m_oUMSSessionHash.Count > 0)
					{
						foreach (DictionaryEntry de in m_oUMSSessionHash)
						{
							string sKey = de.Key.ToString();
							SscpUmsProvider sp = (SscpUmsProvider)de.Value;

							if (m_oAddressPoolList.ContainsKey(sKey))
							{
								ArrayList oParamsList = new ArrayList();
								oParamsList.Add((StringBuilder)m_oAddressPoolList[sKey]);

								sp.OnSscpReceived += new SscpReceivedHandler(SSCPSessionEvent);
								sp.SscpReqOperateMailBox(4, oParamsList, 0);
							}
						}
					}					
				}
			}
			catch (System.Exception exp)
			{
				throw exp;
			}
		}

		/// <summary>
		/// Drops replies whose target is not 0 or that carry no request message; only
		/// SSCP_OperateMailBox replies are handled further.
		/// </summary>
		public void SSCPSessionEvent(int cmd, int cmdType, uint target, object requestMsg, object arg, string sSessionIp)
		{
			try
			{
				Cmds eCmd = (Cmds)cmd;

				Trace.WriteLine("===========================================================================================");
				Trace.WriteLine("===== Session Event cmd[" + cmd + "][" + eCmd.ToString() + "] cmdType[" + cmdType + "] target[" + target + "]");
				Trace.WriteLine("===========================================================================================");

				if (target != 0)
				{
					Trace.WriteLine("===== Not matched target message! cmd[" + cmd + "] target[" + target + "]");
					return;
				}

				if (requestMsg == null)
					return;

				switch (cmd)
				{
					case (int)Cmds.SSCP_OperateMailBox:
						Event_SSCP_OperateMailBox(arg, sSessionIp);
						break;
					default:
						break;
				}

			}
			catch (System.Exception apex)
			{
				Trace.WriteLine(apex.StackTrace);
				throw apex;
			}
		}

		/// <summary>
		/// A success counts one session. When the count equals the session count, the handler is
		/// unsubscribed from every session and the pool list is cleared. A failure records the
		/// address id under the session IP, but counts the session only on its last page. Example
		/// with 3 sessions: two successes bring the count to 2; a failure on its last page makes it
		/// 3 and opens the failure dialog.
		/// </summary>
		public void Event_SSCP_OperateMailBox(object argument, string sSessionIp)
		{
			SSCPOperateMailBox oSSCPOperateMailBox = argument as SSCPOperateMailBox;

			// The argument must be an SSCPOperateMailBox; anything else is traced and ignored.
			if (oSSCPOperateMailBox == null)
			{
				Trace.WriteLine("인자값없음! 이벤트 무시");
				return;
			}

			if (oSSCPOperateMailBox.ResultId == 0)
			{
				m_nClusterSeq++;

				if (m_nClusterSeq == m_oUMSSessionHash.Count)
				{
					foreach (DictionaryEntry de in m_oUMSSessionHash)
					{
						SscpUmsProvider sp = (SscpUmsProvider)de.Value;
						sp.OnSscpReceived -= new SscpReceivedHandler(SSCPSessionEvent);
					}

					m_nClusterSeq = 0;
					m_oAddressPoolList.Clear();
				}

				Trace.WriteLine("SSCP Operate MessageBox 성공! resultCode[" + oSSCPOperateMailBox.ResultId + "]");
			}
			else
			{
				if (oSSCPOperateMailBox.CurrentPage == oSSCPOperateMailBox.TotalPage)
				{
					if (!m_oMessageBoxHash.ContainsKey(sSessionIp))
					{
						ArrayList oMessageBoxList = new ArrayList();
						oMessageBoxList.Add(oSSCPOperateMailBox.AddressId.ToString());

						m_oMessageBoxHash.Add(sSessionIp, oMessageBoxList);
					}
					else
					{
						ArrayList oMessageBoxList = (ArrayList)m_oMessageBoxHash[sSessionIp];
						oMessageBoxList.Add(oSSCPOperateMailBox.AddressId.ToString());
					}


					m_nClusterSeq++;

					if (m_nClusterSeq == m_oUMSSessionHash.Count)
					{
						m_nClusterSeq = 0;
						LoadFailMessageBox(oSSCPOperateMailBox);
					}
				}
				else
				{
					if (!m_oMessageBoxHash.ContainsKey(sSessionIp))
					{
						ArrayList oMessageBoxList = new ArrayList();
						oMessageBoxList.Add(oSSCPOperateMailBox.AddressId.ToString());

						m_oMessageBoxHash.Add(sSessionIp, oMessageBoxList);
					}
					else
					{
						ArrayList oMessageBoxList = (ArrayList)m_oMessageBoxHash[sSessionIp];
						oMessageBoxList.Add(oSSCPOperateMailBox.AddressId.ToString());
					}
				}

				Trace.WriteLine("SSCP Operate MessageBox 실패! resultCode[" + oSSCPOperateMailBox.ResultId + "]");
			}

			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Shows the collected failures modally, then resets the operate count to zero.
		/// </summary>
		private void LoadFailMessageBox(SSCPOperateMailBox oSSCPOperateMailBox)
		{
			FailMessageBoxFrm oFrm = new FailMessageBoxFrm(m_oServerNode, m_oMessageBoxHash, m_oAddressHash, oSSCPOperateMailBox, m_nOperateCount);
			oFrm.ShowDialog();

			m_nOperateCount = 0;
		}

		/// <summary>
		/// Rewrites the No. column as 1-based positions from nIndex on; for example, after rows 1
		/// to 4 lose row 2, the rows read 1, 2, 3.
		/// </summary>
		private void UpdateOrderNumber(int nIndex)
		{
			for (int i = nIndex; i < lvQueue.Items.Count; i++)
			{
				int j = i + 1;
				lvQueue.Items[i].Text = j.ToString();
			}
		}

        private void miRefresh_Click(object sender, EventArgs e)
        {
            loadAttendantQueue();
        }

		/// <summary>
		/// Also bound to double-click. It opens the first selected row's entry by DN; with no row
		/// selected, the index access throws and the catch shows the message.
		/// </summary>
		private void miProperties_Click(object sender, EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				MnmItem item = (MnmItem)this.lvQueue.SelectedItems[0];
				AttendantQueuePropertiesFrm oFrm = new AttendantQueuePropertiesFrm(this, m_oServerNode, item.Entry.getDn());
				oFrm.ShowDialog(this);
			}
			catch (System.Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// True when at least one cmocUser under the users path has this address id in
		/// cmatAddressId.
		/// </summary>
		private bool IsBindAttendantQueue(string sId)
		{
			try
			{
				string filter = "(&(cmatAddressId=" + EscapeLdapFilterValue(sId) + ")(objectClass=cmocUser))";
				ArrayList userList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_USERS);
				
				if (userList.Count > 0)
				{
					return true;
				}

				return false;
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Escapes backslash, asterisk, parentheses and NUL as backslash plus hex code so the value
		/// is matched literally inside an LDAP filter; for example "a*(b)" becomes "a\2a\28b\29".
		/// Null is returned as null.
		/// </summary>
		private static string EscapeLdapFilterValue(string sValue)
		{
			if (sValue == null)
			{
				return sValue;
			}

			StringBuilder sb = new StringBuilder();

			foreach (char c in sValue)
			{
				switch (c)
				{
					case '\\':
						sb.Append("\\5c");
						break;
					case '*':
						sb.Append("\\2a");
						break;
					case '(':
						sb.Append("\\28");
						break;
					case ')':
						sb.Append("\\29");
						break;
					case '\0':
						sb.Append("\\00");
						break;
					default:
						sb.Append(c);
						break;
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Disposes the designer container, which owns the context menu.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the context menu and list columns and wires the click, double-click, column-click
		/// and mouse-down handlers. The menu order is Add, Delete, separator, Refresh, Properties.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cmsAttendantQueue = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.miDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.miRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			this.lvQueue = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chNumber = new System.Windows.Forms.ColumnHeader();
			this.chPartition = new System.Windows.Forms.ColumnHeader();
			this.chAddressPool = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmsAttendantQueue.SuspendLayout();
			this.SuspendLayout();
			//
			// cmsAttendantQueue
			//
			this.cmsAttendantQueue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.cmsAttendantQueue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdd,
            this.miDelete,
            this.toolStripMenuItem1,
            this.miRefresh,
            this.miProperties});
			this.cmsAttendantQueue.Name = "cmsPsPreference";
			this.cmsAttendantQueue.Size = new System.Drawing.Size(190, 120);
			//
			// miAdd
			//
			this.miAdd.Name = "miAdd";
			this.miAdd.Size = new System.Drawing.Size(189, 22);
			this.miAdd.Text = "Add Attendant Queue";
			this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
			//
			// miDelete
			//
			this.miDelete.Name = "miDelete";
			this.miDelete.Size = new System.Drawing.Size(189, 22);
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			//
			// toolStripMenuItem1
			//
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(186, 6);
			//
			// miRefresh
			//
			this.miRefresh.Name = "miRefresh";
			this.miRefresh.Size = new System.Drawing.Size(189, 22);
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			//
			// miProperties
			//
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(189, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			//
			// lvQueue
			//
			this.lvQueue.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvQueue.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chNo,
            this.chName,
            this.chNumber,
            this.chPartition,
            this.chAddressPool,
            this.chDescription});
			this.lvQueue.ContextMenuStrip = this.cmsAttendantQueue;
			this.lvQueue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvQueue.FullRowSelect = true;
			this.lvQueue.GridLines = true;
			this.lvQueue.IsSubItemNotChanged = false;
			this.lvQueue.Location = new System.Drawing.Point(0, 26);
			this.lvQueue.Name = "lvQueue";
			this.lvQueue.Size = new System.Drawing.Size(591, 463);
			this.lvQueue.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.lvQueue.TabIndex = 12;
			this.lvQueue.UseCompatibleStateImageBehavior = false;
			this.lvQueue.View = System.Windows.Forms.View.Details;
			this.lvQueue.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvQueue.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvQueue_ColumnClick);
			this.lvQueue.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvQueue_MouseDown);
			//
			// chNo
			//
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			//
			// chName
			//
			this.chName.Text = "Attendant Queue Name";
			this.chName.Width = 140;
			//
			// chNumber
			//
			this.chNumber.Text = "Attendant Queue Number";
			this.chNumber.Width = 158;
			//
			// chPartition
			//
			this.chPartition.Text = "Partition";
			this.chPartition.Width = 127;
			//
			// chAddressPool
			//
			this.chAddressPool.Text = "Address Pool";
			this.chAddressPool.Width = 129;
			//
			// chDescription
			//
			this.chDescription.Text = "Description";
			this.chDescription.Width = 195;
			//
			// AttendantQueueFrm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lvQueue);
			this.Name = "AttendantQueueFrm";
			this.Size = new System.Drawing.Size(591, 489);
			this.Controls.SetChildIndex(this.lvQueue, 0);
			this.cmsAttendantQueue.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Sets the view title, after the designer layout is built.
		/// </summary>
		public void initComponent()
		{
			this.Text = "Attendant Queue";
		}
	}
}
