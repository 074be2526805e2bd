/*
 * A Windows Forms window that lists the IVR services of one server node and lets the user add,
 * edit, delete or reload them. On construction it searches the server's LDAP directory for address
 * entries with address type 4 whose cmatIvrServiceName is "interpreter" and shows one row for
 * each. It then downloads project.lst over FTP and parses its project elements into a scenario
 * list, which GetIvrScenario exposes. Context-menu actions open IvrServicePropertiesFrm in add or
 * update mode, or delete the selected entries from LDAP. When the window closes, it tells the
 * owning form to release it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Xml;

using weltedex.share;
using weltedex.comm;
using weltedex.ldap;
using weltedex.ui.services.cm.service.prop;

namespace weltedex.ui.services.cm.service
{
	public class IvrServiceFrm : Form
	{
		/// <summary>
		/// Local download target for the scenario list; LoadIvrScenarioList deletes it after
		/// parsing, so it exists only while that method runs.
		/// </summary>
		public static string PROJECT_FILE =  System.Windows.Forms.Application.StartupPath + "\\project.lst";

		#region Member Variables
		MenuNode	m_oServerNode = null;

		/// <summary>
		/// Holds one ListObject per project element, built from its path and name attributes.
		/// </summary>
		System.Collections.ArrayList m_oIvrScenarioList = new System.Collections.ArrayList();

		#endregion

		#region Controls
		/// <summary>
		/// Last sort direction applied; it starts as None, so the first header click sorts
		/// descending.
		/// </summary>
		private System.Windows.Forms.SortOrder m_oSorting;
		private weltedex.share.control.CListView lvIvrService;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chCodec;
		private System.Windows.Forms.ColumnHeader chDescription;
		private System.Windows.Forms.ColumnHeader chIsEnable;
		private System.Windows.Forms.ContextMenu cmIvrService;
		private System.Windows.Forms.MenuItem miAddIvrService;
		private System.Windows.Forms.MenuItem miDelete;
		private System.Windows.Forms.MenuItem miSplit;
		private System.Windows.Forms.MenuItem miProperties;
		private System.Windows.Forms.ColumnHeader chScenarioName;
		private System.Windows.Forms.ColumnHeader chPhoneNumber;
		private System.Windows.Forms.MenuItem miRefresh;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		public IvrServiceFrm(MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
			m_oServerNode = oServerNode;
			// InitializeComponent must run before LoadIvrServiceList, because the list view it
			// fills is created there.
			InitializeComponent();
			LoadIvrServiceList();
			LoadIvrScenarioList();
			this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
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

		private void InitializeComponent()
		{
			this.lvIvrService = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chScenarioName = new System.Windows.Forms.ColumnHeader();
			this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.chCodec = new System.Windows.Forms.ColumnHeader();
			this.chIsEnable = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.cmIvrService = new System.Windows.Forms.ContextMenu();
			this.miAddIvrService = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miSplit = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvIvrService
			// 
			this.lvIvrService.AllowDrop = true;
			this.lvIvrService.BackColor = System.Drawing.SystemColors.Window;
			this.lvIvrService.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvIvrService.Columns.AddRange(
				new System.Windows.Forms.ColumnHeader[]{this.chNo,
														this.chScenarioName,
														this.chPhoneNumber,
														this.chCodec,
														this.chIsEnable,
														this.chDescription});
			this.lvIvrService.ContextMenu = this.cmIvrService;
			this.lvIvrService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvIvrService.FullRowSelect = true;
			this.lvIvrService.GridLines = true;
			this.lvIvrService.Location = new System.Drawing.Point(0, 0);
			this.lvIvrService.Name = "lvIvrService";
			this.lvIvrService.Size = new System.Drawing.Size(712, 413);
			this.lvIvrService.TabIndex = 5;
			this.lvIvrService.View = System.Windows.Forms.View.Details;
			this.lvIvrService.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvIvrService_MouseDown);
			this.lvIvrService.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvIvrService.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvIvrService_ColumnClick);

			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chScenarioName
			// 
			this.chScenarioName.Text = "Scenario Name";
			this.chScenarioName.Width = 150;
			// 
			// chPhoneNumber
			// 
			this.chPhoneNumber.Text = "Phone Number";
			this.chPhoneNumber.Width = 120;
			// 
			// chCodec
			// 
			this.chCodec.Text = "Codec";
			this.chCodec.Width = 100;
			// 
			// chIsEnable
			// 
			this.chIsEnable.Text = "Enable/Disable";
			this.chIsEnable.Width = 100;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 170;
			 
			// 
			// cmIvrService
			// 
			this.cmIvrService.MenuItems.AddRange(
				new System.Windows.Forms.MenuItem[]{this.miAddIvrService,
														this.miDelete,
														this.miSplit,
														this.miRefresh,
														this.miProperties});
			// 
			// miAddIvrService
			// 
			this.miAddIvrService.Index = 0;
			this.miAddIvrService.Text = "Add IVR Service";
			this.miAddIvrService.Click += new System.EventHandler(this.miAddIvrService_Click);
			// 
			// miDelete
			// 
			this.miDelete.Index = 1;
			this.miDelete.Text = "Delete";
			this.miDelete.Click += new System.EventHandler(this.miDelete_Click);
			// 
			// miSplit
			// 
			this.miSplit.Index = 2;
			this.miSplit.Text = "-";
			// 
			// miProperties
			// 
			this.miProperties.Index = 4;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 3;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			 
			// 
			// IvrServiceFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(712, 413);
			this.Controls.Add(this.lvIvrService);
			this.Name = "IvrServiceFrm";
			this.Text = "IVR Service";
			this.Closed += new EventHandler(IvrServiceFrm_Closed);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// FTP errors are wrapped and rethrown to the middle catch, which only traces them. In that
		/// case the scenario list stays empty and the user sees no message.
		/// </summary>
		private void LoadIvrScenarioList()
		{
			FtpClient	oFtpClient = null;
			XmlDocument	xmlDoc = null;

			try
			{
				try
				{
					try
					{
						oFtpClient	= new FtpClient();
						oFtpClient.Host = ((weltedex.comm.DServer)m_oServerNode.DS).CM.Host;
						oFtpClient.Username = ((weltedex.comm.DServer)m_oServerNode.DS).CM.FtpId;
						oFtpClient.Password = ((weltedex.comm.DServer)m_oServerNode.DS).CM.FtpPassword;
						oFtpClient.Port = ((weltedex.comm.DServer)m_oServerNode.DS).CM.FtpCtrlPort;
						oFtpClient.Timeout = 3;
						oFtpClient.Passive = ((weltedex.comm.DServer)m_oServerNode.DS).CM.Passive;
						oFtpClient.Connect();
						oFtpClient.ChangeDir("/hd/scenario/");
						oFtpClient.Get("project.lst", IvrServiceFrm.PROJECT_FILE, true, false);
					}
					catch (Exception e)
					{
						Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.StackTrace.ToString());
						throw new Exception(e.ToString());
					}
					finally
					{
						// Runs even when Connect fails, as long as the client object was created.
						if (oFtpClient != null)
							oFtpClient.Disconnect();
					}

					// Parses only when the download actually produced a file.
					if(File.Exists(PROJECT_FILE))
					{
						xmlDoc = new XmlDocument();
						// With a null resolver, Load does not fetch external DTDs or entities.
						xmlDoc.XmlResolver = null;
						xmlDoc.Load(IvrServiceFrm.PROJECT_FILE);
						XmlNodeList projects = xmlDoc.GetElementsByTagName("project");

						foreach (XmlNode project in projects)
						{
							// If a project element lacks name or path, reading Value throws. The
							// catch below swallows it, and projects added before that point
							// remain.
							XmlAttribute name = (XmlAttribute) project.Attributes.GetNamedItem("name");
							XmlAttribute path = (XmlAttribute) project.Attributes.GetNamedItem("path");
							m_oIvrScenarioList.Add(new weltedex.share.ListObject(path.Value, name.Value));
						}
					};
				}
				catch (Exception e)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.ToString());
				}
			}
			finally
			{
				// The finally block deletes the local copy whether parsing succeeded or failed.
				if (xmlDoc != null) 
					xmlDoc = null;

				if(File.Exists(PROJECT_FILE))
				{
					File.Delete(PROJECT_FILE);
				}
			}
		}

		public ArrayList GetIvrScenario()
		{
			return m_oIvrScenarioList;
		}

		private void LoadIvrServiceList()
		{
			try
			{
				lvIvrService.Items.Clear();
				int nCount = 0;
				// Builds the filter "(&(cmatAddressT=4)(objectClass=cmocAddress))".
				string strFilter = "(&(cmatAddressT=" + 4 + ")(objectClass=cmocAddress))";

				ArrayList vEntries = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(strFilter, 
					Common.GetSearchBaseDnText(Common.PATH_ADDRESSES));

				for(int i = 0; i < vEntries.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry) vEntries[i];
					
					//check the address is qualified to IVR service
					if(oEntry.Attributes.ContainsKey("cmatIvrServiceName"))
					{
						String sServiceName = ((CAttribute)oEntry.Attributes["cmatIvrServiceName"]).Value;
						String sIsEnable = "disable";
						String sPhone = "";
						String sScenarioName = "";
						String sCodecName = "";
						String sDescription = "";

						// Entries with any other service name are skipped and do not use up a row
						// number.
						if(sServiceName.CompareTo("interpreter") == 0)
						{
							if(oEntry.Attributes.ContainsKey("cmatEnable"))
							{
								// The comparison is case-sensitive, so a value of "true" still
								// shows as disable.
								if(((CAttribute)oEntry.Attributes["cmatEnable"]).Value.CompareTo("TRUE".ToUpper()) == 0)
									sIsEnable = "enable";
							}

							if(oEntry.Attributes.ContainsKey("cmatAddressString"))
							{
								sPhone = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
							}

							if(oEntry.Attributes.ContainsKey("cmatProps"))
							{
								string sProps = ((CAttribute)oEntry.Attributes["cmatProps"]).Value;
								// Splits the props string into pairs on '&'; each lookup below
								// uses '=' as the key/value separator. A lookup that returns an
								// empty string leaves the column blank.
								CAttributeTokenizer oAttTokenizer = new CAttributeTokenizer(sProps, "&");
								
								String sValue = oAttTokenizer.GetKeyByValue("scen.name", "=");
								
								if(sValue.CompareTo("") != 0)
									sScenarioName = sValue;

								String sCodec = oAttTokenizer.GetKeyByValue("default.codec", "=");
								
								if(sCodec.CompareTo("") != 0)
									sCodecName = GetServiceCodecName(sCodec);
							}

							if(oEntry.Attributes.ContainsKey("description"))
							{
								sDescription = ((CAttribute)oEntry.Attributes["description"]).Value;
							}

							// Rows are numbered from 1, counting only the listed interpreter
							// entries.
							nCount++;
							MnmItem item = new MnmItem(new string[]{	nCount.ToString(), 
																		sScenarioName,
																		sPhone,
																		sCodecName, 
																		sIsEnable, 
																		sDescription}, 
								oEntry);
							lvIvrService.Items.Add(item);
						}
					}
				}
			}
			catch(Exception e)
			{
				// A failed search is traced only, and rows added before the failure stay in the
				// list.
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION, e.StackTrace.ToString());
			}
		}

		/// <summary>
		/// Codes must match exactly; any other value, including "PCM" in upper case, maps to
		/// "unknown".
		/// </summary>
		private string GetServiceCodecName(string sCodecCode)
		{
			if(sCodecCode.CompareTo("pcm") == 0)
				return "G.711 ulaw";
			else if(sCodecCode.CompareTo("alaw") == 0)
				return "G.711 alaw";
			else if(sCodecCode.CompareTo("g723") == 0)
				return "G.723";
			else if(sCodecCode.CompareTo("g729") == 0)
				return "G.729";
			else
				return "unknown";
		}

		private void lvIvrService_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Column 0 compares numerically, so "10" sorts after "9" rather than before "2".
			ListViewItemComparer oComparer = new ListViewItemComparer(e.Column);
			
			//first column for No. is numeric
			if(e.Column == 0)
				oComparer.bNumeric = true;

			// A single direction is shared by all columns, so moving to another column continues
			// the alternation instead of restarting it.
			switch (m_oSorting)
			{
				case SortOrder.None :
				case SortOrder.Ascending:
					oComparer.SortingType = SortOrder.Descending;
					this.lvIvrService.ListViewItemSorter = oComparer;
					lvIvrService.Sort();
					m_oSorting = SortOrder.Descending;
					break;
				case SortOrder.Descending:
					oComparer.SortingType = SortOrder.Ascending;
					this.lvIvrService.ListViewItemSorter = oComparer;
					lvIvrService.Sort();
					m_oSorting = SortOrder.Ascending;
					break;
			}
		}

		private void lvIvrService_MouseDown(object sender, MouseEventArgs e)
		{
			// Right-clicking a row enables every menu item. Right-clicking empty space disables
			// Delete and Properties, and they stay disabled until a later right-click lands on a
			// row.
			if(e.Button == MouseButtons.Right)
			{
				MnmItem item = (MnmItem)lvIvrService.GetItemAt(e.X, e.Y);

				if(item != null)
				{
					for (int i = 0; i < cmIvrService.MenuItems.Count; i++)
						cmIvrService.MenuItems[i].Enabled = true;
				}
				else
				{
					miDelete.Enabled = false;
					miProperties.Enabled = false;
				}
			}
		}

		private void IvrServiceFrm_Closed(object sender, EventArgs e)
		{
			// Notifies the owning form so it drops its reference to this window.
			if (m_oServerNode != null)
				((DsForm)m_oServerNode.Forms).RemoveIvrServiceFrm();	// Release the form in global variable
		}

		public ListView GetLvControl()
		{
			return this.lvIvrService;
		}

		private void miAddIvrService_Click(object sender, EventArgs e)
		{
			try
			{
				IvrServicePropertiesFrm oFrm = new IvrServicePropertiesFrm(this, m_oServerNode, (int)Common.EDIT_MODE.ADD);
				oFrm.ShowDialog(this);
			}
			catch(Exception exc)
			{
				MessageBox.Show(this, exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miDelete_Click(object sender, EventArgs e)
		{
			if (MessageBox.Show(this, "Do you want to delete IVR service?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
					// Index 0 is always taken because removing an item also drops it from
					// SelectedItems, which ends the loop. The LDAP delete runs before the row is
					// removed, so a failed delete leaves that row and any later ones in place.
					while(lvIvrService.SelectedItems.Count > 0)
					{
						MnmItem oItem = (MnmItem)lvIvrService.SelectedItems[0];
						((DServer)m_oServerNode.DS).Ldap.deleteEntry(oItem.Entry.getFullPath());
						lvIvrService.Items.Remove(oItem);
					}
				}
				catch(Exception oExc)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION, oExc.ToString());
					MessageBox.Show(this, oExc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					// On any failure, TimeoutRestart is given the server node and the error
					// message.
					Common.Main.TimeoutRestart(m_oServerNode, oExc.Message);
				}
			}
		}

		private void miProperties_Click(object sender, EventArgs e)
		{
			try
			{
				// Double-click also lands here. With nothing selected, index 0 throws, and the
				// catch shows the error and calls TimeoutRestart.
				MnmItem item = (MnmItem)lvIvrService.SelectedItems[0];
				IvrServicePropertiesFrm oFrm = new IvrServicePropertiesFrm(this, m_oServerNode, (int)Common.EDIT_MODE.UPDATE, item.Entry.getFullPath());
				oFrm.ShowDialog(this);
			}
			catch (Exception oExc)
			{
				MessageBox.Show(this, oExc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, oExc.Message);
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			// Reloads only the service rows; the scenario list loaded in the constructor is left
			// as it is.
			LoadIvrServiceList();
		}
	}
}
