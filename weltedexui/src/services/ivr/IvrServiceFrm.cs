/*
 * Lists IVR interpreter services read from LDAP in a list view and offers context-menu actions on
 * them. The constructor loads the list and then applies the user level, which removes the context
 * menus for monitor users. Each row is an MnmItem that carries its LDAP entry; Delete, Properties
 * and Schedule take the DN from that entry. A separate routine downloads project.lst over FTP and
 * parses its project elements into a scenario list, which GetIvrScenario returns.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using ListViewEmbeddedControls;

using weltedex.debug;
using weltedex.ui.services.ivr.prop;

namespace weltedex.ui.services.ivr
{
	public class IvrServiceFrm : ContentControl, IUserLevel
	{
		/// <summary>
		/// Local download target for project.lst; it is deleted after every load attempt, so each
		/// call fetches a fresh copy.
		/// </summary>
		public static string PROJECT_FILE = Common.SMM_FOLDER+@"\project.lst";

		MenuNode m_oServerNode;
		/// <summary>
		/// Holds ListObject(path, name) pairs. LoadIvrScenarioList appends to it and never clears
		/// it, so calling that method twice adds the entries twice.
		/// </summary>
		ArrayList m_oIvrScenarioList=new ArrayList();

		/// <summary>
		/// Last sort direction applied, starting at None. It is shared by all columns, so clicking
		/// a different column continues the toggle rather than restarting it.
		/// </summary>
		SortOrder	m_oSorting;

		private weltedex.share.control.CListView lvIvrService;
		private ColumnHeader chNo;
		private ColumnHeader chCodec;
		private ColumnHeader chDescription;
		private ColumnHeader chIsEnable;
		private ContextMenu cmIvrService;
		private MenuItem		miAddIvrService;
		private MenuItem		miDelete, miSplit, miProperties;
		private MenuItem		miRefresh;
		private MenuItem		menuItem1;
		private MenuItem		miSchedule;
		private ColumnHeader chServiceName;
		private ColumnHeader		chScenarioName;
		private ColumnHeader		chPhoneNumber;
		private ColumnHeader chSchedule;

		private Container components = null;

		public IvrServiceFrm(MenuNode oServerNode)
		{
			m_oServerNode=oServerNode;
			InitializeComponent();
			initComponent();

			LoadIvrServiceList();

			levelControl();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.cmIvrService = new System.Windows.Forms.ContextMenu();
			this.miAddIvrService = new System.Windows.Forms.MenuItem();
			this.miDelete = new System.Windows.Forms.MenuItem();
			this.miSplit = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miSchedule = new System.Windows.Forms.MenuItem();
			this.lvIvrService = new weltedex.share.control.CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chServiceName = new System.Windows.Forms.ColumnHeader();
			this.chPhoneNumber = new System.Windows.Forms.ColumnHeader();
			this.chCodec = new System.Windows.Forms.ColumnHeader();
			this.chIsEnable = new System.Windows.Forms.ColumnHeader();
			this.chScenarioName = new System.Windows.Forms.ColumnHeader();
			this.chDescription = new System.Windows.Forms.ColumnHeader();
			this.chSchedule = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// cmIvrService
			// 
			this.cmIvrService.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.miAddIvrService,
																						 this.miDelete,
																						 this.miSplit,
																						 this.miRefresh,
																						 this.miProperties,
																						 this.menuItem1,
																						 this.miSchedule});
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
			// miRefresh
			// 
			this.miRefresh.Index = 3;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 4;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 5;
			this.menuItem1.Text = "-";
			// 
			// miSchedule
			// 
			this.miSchedule.Index = 6;
			this.miSchedule.Text = "Schedule";
			this.miSchedule.Click += new System.EventHandler(this.miSchedule_Click);
			// 
			// lvIvrService
			// 
			this.lvIvrService.AllowDrop = true;
			this.lvIvrService.BackColor = System.Drawing.SystemColors.Window;
			this.lvIvrService.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvIvrService.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						   this.chNo,
																						   this.chServiceName,
																						   this.chPhoneNumber,
																						   this.chCodec,
																						   this.chIsEnable,
																						   this.chScenarioName,
																						   this.chSchedule,
																						   this.chDescription});
			this.lvIvrService.ContextMenu = this.cmIvrService;
			this.lvIvrService.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvIvrService.FullRowSelect = true;
			this.lvIvrService.GridLines = true;
			this.lvIvrService.IsSubItemNotChanged = false;
			this.lvIvrService.Location = new System.Drawing.Point(0, 26);
			this.lvIvrService.Name = "lvIvrService";
			this.lvIvrService.Size = new System.Drawing.Size(712, 387);
			this.lvIvrService.TabIndex = 5;
			this.lvIvrService.UseCompatibleStateImageBehavior = false;
			this.lvIvrService.View = System.Windows.Forms.View.Details;
			this.lvIvrService.DoubleClick += new System.EventHandler(this.miProperties_Click);
			this.lvIvrService.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvIvrService_ColumnClick);
			this.lvIvrService.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvIvrService_MouseDown);
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chServiceName
			// 
			this.chServiceName.Text = "Service Name";
			this.chServiceName.Width = 100;
			// 
			// chPhoneNumber
			// 
			this.chPhoneNumber.Text = "Phone Number";
			this.chPhoneNumber.Width = 120;
			// 
			// chCodec
			// 
			this.chCodec.Text = "Codec";
			this.chCodec.Width = 80;
			// 
			// chIsEnable
			// 
			this.chIsEnable.Text = "Enable";
			// 
			// chScenarioName
			// 
			this.chScenarioName.Text = "Scenario Name";
			this.chScenarioName.Width = 130;
			// 
			// chDescription
			// 
			this.chDescription.Text = "Description";
			this.chDescription.Width = 150;
			// 
			// chSchedule
			// 
			this.chSchedule.Text = "Schedule";
			// 
			// IvrServiceFrm
			// 
			this.Controls.Add(this.lvIvrService);
			this.Name = "IvrServiceFrm";
			this.Size = new System.Drawing.Size(712, 413);
			this.Controls.SetChildIndex(this.lvIvrService, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void initComponent()
		{
			Text = "IVR Service";
		}

		public void levelControl()
		{
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				lvIvrService.ContextMenu=null;
				lvIvrService.ContextMenuStrip=null;
			}
		}

		/// <summary>
		/// m_oServerNode의 서버에서 'project.lst'파일을 FTP로 받아와 읽는다.
		/// 이 파일에 있는 Scenario목록을 읽어 ArrayList에 추가한다.
		/// (XML파싱에 대해서 Try..Catch로 처리한다.)
		/// </summary>
		private void LoadIvrScenarioList()
		{
			weltedex.share.FtpClient ftpClient=null;
			System.Xml.XmlDocument oDom=null;
			try 
			{   
				// FTP errors are logged with the host and rethrown, so the outer catch skips
				// parsing. The finally block always disconnects and ignores any error raised while
				// disconnecting.
				try
				{
					ftpClient = new weltedex.share.FtpClient();
					ftpClient.Host = ((DServer)m_oServerNode.DS).CM.Host;;
					ftpClient.Username = ((DServer)m_oServerNode.DS).CM.FtpId;
					ftpClient.Password = ((DServer)m_oServerNode.DS).CM.FtpPassword;
					ftpClient.Port = ((DServer)m_oServerNode.DS).CM.FtpCtrlPort;
					ftpClient.Timeout = 3;
					ftpClient.Passive = ((DServer)m_oServerNode.DS).CM.Passive;
				
					DebugView.Debug.println("[ftp] ip: "+ftpClient.Host+", port: "+ftpClient.Port+", connecting..");
					ftpClient.Connect();
					DebugView.Debug.println("[ftp] connected..");
					ftpClient.ChangeDir("/hd/scenario/");
					ftpClient.Get("project.lst", PROJECT_FILE, true, false);
					DebugView.Debug.println("[ftp] project.lst downloaded..");
				}
				catch (Exception ex)
				{
					DebugView.Debug.println("["+((DServer)m_oServerNode.DS).CM.Host+"] : "+ex.ToString());
					throw new Exception(ex.ToString());
				}
				finally 
				{   
					if(ftpClient!=null)
					{
						try { ftpClient.Disconnect(); }
						catch(Exception) {}
					}
				}

				if (System.IO.File.Exists(PROJECT_FILE)) 
				{   
					oDom = new System.Xml.XmlDocument();     
					// With no resolver, external DTDs and entities are not fetched while the file
					// loads.
					oDom.XmlResolver = null;
					oDom.Load(PROJECT_FILE);     
       
					System.Xml.XmlNodeList ndlList = oDom.GetElementsByTagName("project");
					foreach (System.Xml.XmlNode ndPjt in ndlList) 
					{   
						// If a project element lacks name or path, GetNamedItem returns null and
						// reading Value throws. The outer catch then ends the loop, and scenarios
						// already added stay in the list.
						System.Xml.XmlAttribute svPjtName = (System.Xml.XmlAttribute)ndPjt.Attributes.GetNamedItem("name");
						System.Xml.XmlAttribute svPath = (System.Xml.XmlAttribute)ndPjt.Attributes.GetNamedItem("path");
						m_oIvrScenarioList.Add(new weltedex.share.ListObject(svPath.Value, svPjtName.Value));
						DebugView.Debug.println(" -> scenario add("+svPath.Value+", "+svPjtName.Value+")");
					}
				}
				else
					DebugView.Debug.println("'project.lst' file not found ("+PROJECT_FILE+")");
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.StackTrace.ToString());
			}
			finally
			{
				if(oDom != null) oDom=null;
				if(System.IO.File.Exists(PROJECT_FILE))
					System.IO.File.Delete(PROJECT_FILE);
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
				int nLeaf=0;
				// Selects address entries of objectClass cmocAddress whose cmatAddressT is 4.
				string sCondition = "(&(cmatAddressT=4)(objectClass=cmocAddress))";
				ArrayList s = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sCondition, Common.PATH_SERVICE);
				for(int i=0; i<s.Count; i++)
				{
					weltedex.ldap.CLdapEntry ldapEntry = (weltedex.ldap.CLdapEntry)s[i];
					if(ldapEntry.Attributes.ContainsKey("cmatIvrServiceName"))
					{
						string sService=((weltedex.ldap.CAttribute)ldapEntry.Attributes["cmatIvrServiceName"]).Value;
						string sEnable="disable";
						string sPhone="";
						string sScenarioName="";
						string sCodecName="";
						string sDescription="";

						// Only interpreter services become rows, and nLeaf counts only those rows.
						// For example, if 3 of 5 entries match, they are numbered 1, 2 and 3.
						if(sService.CompareTo("interpreter")==0)
						{
							if(ldapEntry.Attributes.ContainsKey("cmatEnable"))
							{	
								// "TRUE".ToUpper() is still "TRUE", so this is a case-sensitive
								// match; a value of "true" leaves the row showing disable.
								if(((CAttribute)ldapEntry.Attributes["cmatEnable"]).Value.CompareTo("TRUE".ToUpper())==0)
									sEnable="enable";
							}
							if(ldapEntry.Attributes.ContainsKey("cmatAddressString"))
								sPhone=((CAttribute)ldapEntry.Attributes["cmatAddressString"]).Value;
	
							// cmatProps안의 attribute를 파싱한다.
							string sServiceShortName="";
							if(ldapEntry.Attributes.ContainsKey("cmatProps"))
							{
								string sProps=((CAttribute)ldapEntry.Attributes["cmatProps"]).Value;
								// cmatProps holds &-separated key=value pairs. An empty lookup
								// result leaves the scenario and codec cells blank.
								CAttributeTokenizer tk = new CAttributeTokenizer(sProps, "&");
				
								// cmatProps: scen.name
								string sScenario=tk.GetKeyByValue("scen.name", "=");
								if(sScenario.CompareTo("")!=0)
									sScenarioName=sScenario;
								
								// cmatProps: default.codec
								string sCodec=tk.GetKeyByValue("default.codec", "=");
								if(sCodec.CompareTo("")!=0)
									sCodecName = GetServiceCodecName(sCodec);

								// The service.name value becomes the Service Name cell; it stays
								// empty when the entry has no cmatProps.
								sServiceShortName = tk.GetKeyByValue("service.name", "=");
							}
							if(ldapEntry.Attributes.ContainsKey("description"))
							{
								sDescription = ((CAttribute)ldapEntry.Attributes["description"]).Value;
							}
							
							// Schedule
							bool bHasSchedule=false;
							if(ldapEntry.Attributes.ContainsKey("cmatIvrSchedule"))
							{
								bHasSchedule=true;
							}

							nLeaf++;
						
							// Values follow the column header order. Index 6 (Schedule) is empty
							// text, because an icon is embedded there instead.
							string[] array={nLeaf.ToString(), sServiceShortName, sPhone, sCodecName, sEnable, sScenarioName, "", sDescription};
							MnmItem item = new MnmItem(array, ldapEntry);
							lvIvrService.Items.Add(item);

							if(bHasSchedule)
							{
								PictureBox picBox = new PictureBox();
								picBox.Image = Properties.Resources.time;
								// Items.Count-1 is the row just added; the clock icon goes into
								// its Schedule column.
								lvIvrService.AddEmbeddedControl(picBox, 6, lvIvrService.Items.Count-1);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure ends the load, but rows added before it remain in the view.
				DebugView.Debug.println(ex.StackTrace.ToString());
			}
		}

		private string GetServiceCodecName(string sCodecCode)
		{
			// Maps stored codec codes to display names. For example, "alaw" gives "G.711 alaw",
			// and any unlisted code gives "unknown".
			if(sCodecCode.CompareTo("pcm")==0)
				return "G.711 ulaw";
			else if(sCodecCode.CompareTo("alaw")==0)
				return "G.711 alaw";
			else if(sCodecCode.CompareTo("g723")==0)
				return "G.723";
			else if(sCodecCode.CompareTo("g729")==0)
				return "G.729";
			else
				return "unknown";
		}

		private void lvIvrService_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{

			weltedex.comm.ListViewItemComparer lvItemComparer = new ListViewItemComparer(e.Column);

			// Column 0 holds row numbers, so it compares numerically; this puts 10 after 9 rather
			// than before 2.
			if(e.Column == 0)
				lvItemComparer.bNumeric = true;

			switch(m_oSorting)
			{
				// None falls through to the Ascending case, so the first click sorts descending.
				// Each later click flips the direction.
				case SortOrder.None:
					 case SortOrder.Ascending:
						lvItemComparer.SortingType = SortOrder.Descending;
						lvIvrService.ListViewItemSorter = lvItemComparer;
						lvIvrService.Sort();
						m_oSorting = SortOrder.Descending;
						break;
				case SortOrder.Descending:
						lvItemComparer.SortingType = SortOrder.Ascending;
						lvIvrService.ListViewItemSorter = lvItemComparer;
						lvIvrService.Sort();
						m_oSorting = SortOrder.Ascending;
						break;
			}

		}

		private void lvIvrService_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				MnmItem item=(MnmItem)lvIvrService.GetItemAt(e.X, e.Y);
				if(item!=null)
				{
					// A right-click on a row enables every menu item. On empty space, only Delete
					// and Properties are disabled, and the other items keep their previous state.
					for(int i=0; i<cmIvrService.MenuItems.Count; i++)
						cmIvrService.MenuItems[i].Enabled=true;
				}
				else
				{
					miDelete.Enabled=false;
					miProperties.Enabled=false;
				}
			}
		}

		private void IvrServiceFrm_Closed(object sender, System.EventArgs e)
		{
			if(m_oServerNode!=null)
				((DsForm)m_oServerNode.Forms).RemoveIvrServiceFrm();
		}
	
		/// <summary>
		/// 리스트뷰의 컨트롤
		/// </summary>
		/// <returns>리스트뷰의 컨트롤</returns> 
		public ListView GetLvControl()
		{
			return this.lvIvrService;
		}


		private void miAddIvrService_Click(object sender, System.EventArgs e)
		{
			try
			{
				IvrServicePropertiesFrm ivrPropertiesFrm = new IvrServicePropertiesFrm(this, m_oServerNode);
				ivrPropertiesFrm.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miDelete_Click(object sender, System.EventArgs e)
		{
			if (MessageBox.Show(this, "Do you want to delete IVR service?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question)==DialogResult.Yes)
			{
				try 
				{
					// Removing an item from Items also drops it from SelectedItems, so index 0 is
					// taken until none remain. An LDAP error stops the loop, and entries deleted
					// before it stay deleted and removed.
					while(lvIvrService.SelectedItems.Count>0)
					{
						MnmItem item=(MnmItem)lvIvrService.SelectedItems[0];
						((DServer)m_oServerNode.DS).Ldap.deleteEntry(item.Entry.getDn());
						lvIvrService.Items.Remove(item);
					}
				} 
				catch(Exception ex) 
				{
					//debug
					DebugView.Debug.println(ex.ToString());
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
				}
			}
		}

		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Double-clicking the list also reaches this handler. With no selection, indexing
				// throws and the catch path runs.
				MnmItem item=(MnmItem)lvIvrService.SelectedItems[0];
				IvrServicePropertiesFrm ivrPropertiesFrm = new IvrServicePropertiesFrm(this, m_oServerNode, item.Entry.getDn());
				ivrPropertiesFrm.ShowDialog(this);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			// Rebuilds all rows from LDAP, which renumbers them from 1.
			LoadIvrServiceList();
		}

		private void miSchedule_Click(object sender, System.EventArgs e)
		{
			if(lvIvrService.SelectedItems.Count>0)
			{
				MnmItem item=(MnmItem)lvIvrService.SelectedItems[0];
				// Opens the schedule dialog for the first selected entry's DN only.
				IVRSchedulePropsFrm schPropsFrm = new IVRSchedulePropsFrm(m_oServerNode, item.Entry.getDn(), "");
				schPropsFrm.ShowDialog();
			}
		}
	}
}
