/*
 * Lists the directory servers registered under one server node in a table and keeps a background
 * keep-alive thread running for each listed address. LoadSmartDirectoryList reads matching LDAP
 * entries from the connected server, turns each usable one into a row that carries its entry, and
 * then calls CreateDirMonitoringProcess, which starts threads for rows that have none yet. The
 * threads live in a hashtable shared with Dispose and RemoveDirectoryEntry, which abort them.
 * SetDirectoryStatus and GetSmartDirectoryList both lock on the table object while walking its
 * rows. The context menu handlers read the port, host and login values from the selected row's
 * entry and pass them to dialogs for add, remove, synchronize, LDIF export/import and properties.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using XPTable.Events;
using XPTable.Models;
using XPTable.Renderers;

using weltedex;
using weltedex.share;
using weltedex.share.control;
using weltedex.comm;
using weltedex.ldap;

using static weltedex.debug.DebugView;
using weltedex.debug;

namespace weltedex.ui.directory
{
	/// <summary>
	/// SmartDirectoryClusterFrm에 대한 요약 설명입니다.
	/// </summary>
	public class SmartDirectoryClusterFrm : ContentControl, IUserLevel
	{
		#region Private Properties

		/// <summary>
		/// Source of everything server-specific: its DS is cast to DServer for LDAP access, host,
		/// IP version and user level, and its Forms is cast to DsForm on close.
		/// </summary>
		private MenuNode m_oServerNode;
		private CTable tCluster;
		private XPTable.Models.ColumnModel m_oColumnModel;
		private XPTable.Models.TableModel m_oTableModel;
		private XPTable.Models.TextColumn tcSmartDirectoryIp;
		private XPTable.Models.TextColumn tcPort;
		private XPTable.Models.TextColumn tcDescription;
		private XPTable.Models.ImageColumn tcStatus;
		private System.Windows.Forms.ContextMenu cmCluster;
		private System.Windows.Forms.MenuItem miAdd;
		private System.Windows.Forms.MenuItem miRemove;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miInitialize;
		private System.Windows.Forms.MenuItem miReset;
		private System.Windows.Forms.MenuItem miSynchronize;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem miProperties;
		/// <summary>
		/// Keep-alive threads: the key is the string from ListObject.ToString in
		/// CreateDirMonitoringProcess, and RemoveDirectoryEntry looks the key up by the row's IP
		/// cell text. A key that is present stops a second thread from starting for that row on
		/// reload.
		/// </summary>
		private System.Collections.Hashtable m_oDirProcess = new System.Collections.Hashtable();
		private XPTable.Models.TextColumn tcSmm;
		private XPTable.Models.TextColumn tcName;
		private System.Windows.Forms.MenuItem miLdif;
		private System.Windows.Forms.MenuItem miExport;
		private System.Windows.Forms.MenuItem miImport;
		private System.Windows.Forms.ImageList imageList;
		private System.Windows.Forms.MenuItem miRefresh;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors/Destructor/Initailization

		/// <summary>
		/// SmartDirectoryClusterFrm 생성자입니다.
		/// </summary>
		public SmartDirectoryClusterFrm(MenuNode oServerNode)
		{
			this.m_oServerNode = oServerNode;
			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// Runs after InitializeComponent because levelControl clears the context menu that
			// InitializeComponent attaches, and after m_oServerNode is set because levelControl
			// reads its user level.
			initComponent();
			levelControl();

			// The header renderer and the table share one font object, so header and rows render
			// at the same 8-point size.
			XPTable.Renderers.GradientHeaderRenderer r = new XPTable.Renderers.GradientHeaderRenderer ();
			tCluster.HeaderRenderer = r;
			Font font = new Font("Microsoft Sans Serif", 8);
			r.Font = font;
			tCluster.Font = font;
		}

		/// <summary>
		/// 사용중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Every stored thread is aborted whatever the value of disposing, so keep-alive
			// threads stop along with the control. The hashtable itself is not emptied.
			IDictionaryEnumerator e = m_oDirProcess.GetEnumerator();
			while(e.MoveNext())
			{
				System.Threading.Thread t = (System.Threading.Thread)e.Value;
				if(t != null)
				{
					t.Abort();
					t = null;
				}
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SmartDirectoryClusterFrm));
			this.tCluster = new weltedex.share.control.CTable();
			this.m_oColumnModel = new XPTable.Models.ColumnModel();
			this.tcName = new XPTable.Models.TextColumn();
			this.tcSmartDirectoryIp = new XPTable.Models.TextColumn();
			this.tcPort = new XPTable.Models.TextColumn();
			this.tcStatus = new XPTable.Models.ImageColumn();
			this.tcSmm = new XPTable.Models.TextColumn();
			this.tcDescription = new XPTable.Models.TextColumn();
			this.cmCluster = new System.Windows.Forms.ContextMenu();
			this.miAdd = new System.Windows.Forms.MenuItem();
			this.miRemove = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miInitialize = new System.Windows.Forms.MenuItem();
			this.miReset = new System.Windows.Forms.MenuItem();
			this.miSynchronize = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.miLdif = new System.Windows.Forms.MenuItem();
			this.miExport = new System.Windows.Forms.MenuItem();
			this.miImport = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.miProperties = new System.Windows.Forms.MenuItem();
			this.m_oTableModel = new XPTable.Models.TableModel();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			((System.ComponentModel.ISupportInitialize)(this.tCluster)).BeginInit();
			this.SuspendLayout();
			// 
			// tCluster
			// 
			this.tCluster.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tCluster.ColumnModel = this.m_oColumnModel;
			this.tCluster.ContextMenu = this.cmCluster;
			this.tCluster.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tCluster.FullRowSelect = true;
			this.tCluster.GridLines = XPTable.Models.GridLines.Horizontal;
			this.tCluster.GridLineStyle = XPTable.Models.GridLineStyle.Solid;
			this.tCluster.Location = new System.Drawing.Point(0, 0);
			this.tCluster.Name = "tCluster";
			this.tCluster.NoItemsText = "";
			this.tCluster.Size = new System.Drawing.Size(680, 565);
			this.tCluster.TabIndex = 10;
			this.tCluster.TableModel = this.m_oTableModel;
			this.tCluster.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tCluster_MouseDown);
			this.tCluster.DoubleClick += new System.EventHandler(this.miProperties_Click);
			// 
			// m_oColumnModel
			// 
			this.m_oColumnModel.Columns.AddRange(new XPTable.Models.Column[] {
																				 this.tcName,
																				 this.tcSmartDirectoryIp,
																				 this.tcPort,
																				 this.tcStatus,
																				 this.tcSmm,
																				 this.tcDescription});
			// 
			// tcName
			// 
			this.tcName.Editable = false;
			this.tcName.Text = "Name";
			this.tcName.Width = 100;
			// 
			// tcSmartDirectoryIp
			// 
			this.tcSmartDirectoryIp.Editable = false;
			this.tcSmartDirectoryIp.Text = "IP Address";
			this.tcSmartDirectoryIp.Width = 100;
			// 
			// tcPort
			// 
			this.tcPort.Editable = false;
			this.tcPort.Text = "Port";
			this.tcPort.Width = 60;
			// 
			// tcStatus
			// 
			this.tcStatus.Text = "Status";
			// 
			// tcSmm
			// 
			this.tcSmm.Editable = false;
			this.tcSmm.Text = "SMM";
			// 
			// tcDescription
			// 
			this.tcDescription.Editable = false;
			this.tcDescription.Text = "Description";
			this.tcDescription.Width = 150;
			// 
			// cmCluster
			// 
			this.cmCluster.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miAdd,
																					  this.miRemove,
																					  this.menuItem3,
																					  this.miInitialize,
																					  this.miReset,
																					  this.miSynchronize,
																					  this.menuItem7,
																					  this.miLdif,
																					  this.menuItem9,
																					  this.miRefresh,
																					  this.miProperties});
			// 
			// miAdd
			// 
			this.miAdd.Index = 0;
			this.miAdd.Text = "Add Smart Directory";
			this.miAdd.Click += new System.EventHandler(this.miAdd_Click);
			// 
			// miRemove
			// 
			this.miRemove.Index = 1;
			this.miRemove.Text = "Remove";
			this.miRemove.Click += new System.EventHandler(this.miRemove_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-";
			// 
			// miInitialize
			// 
			this.miInitialize.Index = 3;
			this.miInitialize.Text = "Initialize";
			this.miInitialize.Visible = false;
			this.miInitialize.Click += new System.EventHandler(this.miInitialize_Click);
			// 
			// miReset
			// 
			this.miReset.Index = 4;
			this.miReset.Text = "Reset";
			this.miReset.Visible = false;
			this.miReset.Click += new System.EventHandler(this.miReset_Click);
			// 
			// miSynchronize
			// 
			this.miSynchronize.Index = 5;
			this.miSynchronize.Text = "Synchronize";
			this.miSynchronize.Click += new System.EventHandler(this.miSynchronize_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 6;
			this.menuItem7.Text = "-";
			// 
			// miLdif
			// 
			this.miLdif.Index = 7;
			this.miLdif.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miExport,
																				   this.miImport});
			this.miLdif.Text = "LDIF";
			// 
			// miExport
			// 
			this.miExport.Index = 0;
			this.miExport.Text = "Export";
			this.miExport.Click += new System.EventHandler(this.miExport_Click);
			// 
			// miImport
			// 
			this.miImport.Index = 1;
			this.miImport.Text = "Import";
			this.miImport.Click += new System.EventHandler(this.miImport_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 8;
			this.menuItem9.Text = "-";
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 9;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// miProperties
			// 
			this.miProperties.Index = 10;
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.miProperties_Click);
			// 
			// imageList
			// 
			this.imageList.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// SmartDirectoryClusterFrm
			// 
			this.ClientSize = new System.Drawing.Size(680, 565);
			this.Controls.Add(this.tCluster);
			this.Name = "SmartDirectoryClusterFrm";
			this.Text = "Smart Directory Cluster";
			this.Controls.SetChildIndex(this.tCluster, 0);
			((System.ComponentModel.ISupportInitialize)(this.tCluster)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		#region Private Methods

		private void initComponent()
		{
			this.Text = "Smart Directory Cluster";
		}

		/// <summary>
		/// For monitor-level users both kinds of context menu are removed, so no menu action can be
		/// reached from the table. The DoubleClick handler that opens Properties stays wired.
		/// </summary>
		public void levelControl()
		{
			if(((DServer)m_oServerNode.DS).Level == UserLevel.ulMonitor)
			{
				tCluster.ContextMenu = null; // context menu 삭제
				tCluster.ContextMenuStrip = null;  // context menu 삭제
			}
		}

		private void SmartDirectoryClusterFrm_Closed(object sender, System.EventArgs e)
		{
			if(m_oServerNode != null)
			{
				((DsForm)m_oServerNode.Forms).RemoveSmartDirectoryClusterFrm();
			}
		}

		#endregion


		#region Public Methods

		/// <summary>
		/// Rebuilds the whole table. An entry gets a row only if it has apatProps and its parsed
		/// address matches the server's IP version; a missing cn, port or description leaves an
		/// empty cell. Cells go in the order name, IP, port, an always-empty value, status text,
		/// description, so index 3 starts empty. Each row keeps its LDAP entry for later menu
		/// handlers.
		/// </summary>
		public void LoadSmartDirectoryList()
		{
			try
			{
				// Clearing first keeps a refresh from duplicating rows. Threads already in
				// m_oDirProcess are not touched by the clear.
				tCluster.TableModel.Rows.Clear();
				System.Collections.ArrayList al = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory( "(objectClass=apocDirectory)", Common.PATH_GLOBAL);

				for(int i=0; i<al.Count; i++ )
				{
					CLdapEntry entry = (CLdapEntry)al[i];

					string sName = "";
					string sLdapHost = "";
					string sPort = "";
					string sSmm = "";
					string sStatus = "";
					string sDescription = "";

					//name
					if(entry.Attributes.ContainsKey("cn"))
						sName = ((CAttribute)entry.Attributes["cn"]).Value;

					if(entry.Attributes.ContainsKey("apatDirPort"))
						sPort = ((CAttribute)entry.Attributes["apatDirPort"]).Value;

					if(entry.Attributes.ContainsKey("description"))
						sDescription = ((CAttribute)entry.Attributes["description"]).Value;

					//ldaphost
					if(entry.Attributes.ContainsKey("apatProps"))
					{
						string sProps = ((CAttribute)entry.Attributes["apatProps"]).Value;
						CAttributeTokenizer ct = new CAttributeTokenizer(sProps, "&");
						// apatProps holds &-separated key=value pairs, and the user.input.ip value
						// becomes the IP column and the key that the status code matches on.
						sLdapHost = ct.GetKeyByValue("user.input.ip", "=");
						//첫번째에 Connected라고 적혀 있어서 같은 서버로 연결된 것을 구별 할수 있다.
						if( Common.expandIpv6Addr(sLdapHost).CompareTo(Common.expandIpv6Addr(((DServer)m_oServerNode.DS).Host)) == 0 ) 
						{
							// The text is set only on an exact match after both this host and the
							// connected server's host pass through Common.expandIpv6Addr.
							sStatus = "Connected";
						}

						// The row is added only when IsValidIPAddress's result for the host equals
						// the server's IpVersion. Entries for other versions are dropped silently.
						if(Common.IsValidIPAddress(sLdapHost)==((DServer)m_oServerNode.DS).IpVersion)
						{
							CRow row = new CRow(new string[] {sName, sLdapHost, sPort, sSmm, sStatus, sDescription});
							row.Entry = entry;
							tCluster.TableModel.Rows.Add(row);
						}
					}
				}

				// Called after the rows exist because it reads the table, not the LDAP result.
				CreateDirMonitoringProcess();

			}
			catch(NullReferenceException nre) {
				// A null reference is only logged. Any other failure is shown to the user and then
				// handed to Common.Main.TimeoutRestart with its message.
				DebugView.Debug.println(nre.ToString());
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}

		/// <summary>
		/// Works from a snapshot of the rows and starts a thread only for a key that has no entry
		/// yet. Each thread gets this form, the key, the port, a bind DN built as "cn=" + dir.id +
		/// "," + Common.DN_BASE, and dir.pwd. With no apatProps, dir.id stays empty, so the DN
		/// becomes "cn=," followed by the base.
		/// </summary>
		public void CreateDirMonitoringProcess()
		{
			ArrayList arl = null;
			string sPort = "";
			string sDirId = "";
			string sDirPwd = "";
			try
			{
				arl = GetSmartDirectoryList();
				for(int i=0; i<arl.Count; i++)
				{
					ListObject lo = (ListObject)arl[i];
					// Reset on each pass so an entry without these attributes does not inherit the
					// previous entry's values.
					sPort = ""; 
					sDirId = ""; 
					sDirPwd = "";

					if(lo.Entry.Attributes.ContainsKey("apatDirPort"))
						sPort = ((CAttribute)lo.Entry.Attributes["apatDirPort"]).Value;
					//props에서 아이디, 패스워드 추출
					if(lo.Entry.Attributes.ContainsKey("apatProps"))
					{
						string sProps = ((CAttribute)lo.Entry.Attributes["apatProps"]).Value;
						CAttributeTokenizer ct = new CAttributeTokenizer(sProps, "&");
						sDirId = ct.GetKeyByValue("dir.id", "=");
						sDirPwd = ct.GetKeyByValue("dir.pwd", "=");
					}

					try
					{
						// Makes repeated loads (such as F5 refresh) harmless: a row that is
						// already monitored keeps its existing thread.
						if(!m_oDirProcess.ContainsKey(lo.ToString()))
						{
							DirectoryMonitoringProcess p = new DirectoryMonitoringProcess(this, lo.ToString(), sPort, "cn=" + sDirId + "," + Common.DN_BASE, sDirPwd);
							System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(p.Execute));
							t.Name = "Directory Keep Alive [" + lo.ToString() + "]";
							// Background threads do not keep the process alive after the main
							// window exits.
							t.IsBackground = true; 
							t.Start();
							// The key is stored only after Start returns. If creating or starting
							// the thread throws, the row is marked out of service with no key
							// stored, so the next load tries again.
							m_oDirProcess.Add(lo.ToString(), t);
						}
					}
					catch(Exception)
					{
						SetDirectoryStatus(lo.ToString(), false);
					}
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
			}
		}

		#endregion


		#region Event Methods

		/// <summary>
		/// Opens the properties dialog without a DN, unlike miProperties_Click, which passes the
		/// selected entry's DN.
		/// </summary>
		private void miAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				weltedex.ui.directory.prop.SmartDirectoryClusterPropertiesFrm dlg = new weltedex.ui.directory.prop.SmartDirectoryClusterPropertiesFrm(this, m_oServerNode);
				dlg.ShowDialog(this);
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Acts only when more than one row exists, so the last listed directory cannot be removed
		/// here. Values missing from apatProps keep the local defaults before being passed to
		/// ProgressDialog with the constant 3.
		/// </summary>
		private void miRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tCluster.TableModel.Rows.Count>1 && tCluster.SelectedItems.Length>0)
				{
					if(MessageBox.Show(this, "Do you want to remove directory?", "Remove", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
					{
						CRow row = (CRow)tCluster.SelectedItems[0];
						if(row != null)
						{
							string sLdapHost = "";
							string sLdapDirPort = "389";
							string sCtrPort = "80";
							string sFtpId = "root";
							string sFtpPwd = "router";

							if(row.Entry.Attributes.ContainsKey("apatDirPort"))
								sLdapDirPort = ((CAttribute)row.Entry.Attributes["apatDirPort"]).Value;

							//ldaphost
							if(row.Entry.Attributes.ContainsKey("apatProps"))
							{
								string props = ((CAttribute)row.Entry.Attributes["apatProps"]).Value;
								// CAttributeToken exposes the parsed pairs through Name, and each
								// value replaces its default only when its key is present.
								CAttributeToken ct = new CAttributeToken(props);

								if(ct.Name.ContainsKey("ctrl.port"))
									sCtrPort = ct.Name["ctrl.port"].ToString();
								if(ct.Name.ContainsKey("user.input.ip"))
									sLdapHost = ct.Name["user.input.ip"].ToString();
								if(ct.Name.ContainsKey("ftp.id"))
									sFtpId = ct.Name["ftp.id"].ToString();
								if(ct.Name.ContainsKey("ftp.pwd"))
									sFtpPwd = ct.Name["ftp.pwd"].ToString();
							}

							weltedex.ui.directory.prop.ProgressDialog dlg = new weltedex.ui.directory.prop.ProgressDialog(this, m_oServerNode, sLdapHost, sLdapDirPort, sCtrPort, sFtpId, sFtpPwd, 3);
							dlg.ShowDialog(this);

						}
					}
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Uses the same guard as miRemove_Click. Deletes the LDAP entry by DN first, then aborts
		/// the thread keyed by the row's IP cell, then drops the row. If deleteEntry throws,
		/// nothing local changes and the exception goes back to the caller.
		/// </summary>
		public void RemoveDirectoryEntry()
		{
			try
			{
				if(tCluster.TableModel.Rows.Count>1 && tCluster.SelectedItems.Length>0)
				{
					CRow row = (CRow)tCluster.SelectedItems[0];
					if(row != null)
					{
						((DServer)m_oServerNode.DS).Ldap.deleteEntry(row.Entry.getDn());

						string sIp = row.Cells[1].Text;
						if(m_oDirProcess.ContainsKey(sIp))
						{
							System.Threading.Thread t1 = (System.Threading.Thread)m_oDirProcess[sIp];
							if(t1 != null)
							{
								t1.Abort();
								t1 = null;
								// The key is removed only when a non-null thread was stored under
								// it.
								m_oDirProcess.Remove(sIp);
							}
						}
						tCluster.TableModel.Rows.Remove(row);
					}
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		private void miInitialize_Click(object sender, System.EventArgs e)
		{
			try
			{
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		private void miReset_Click(object sender, System.EventArgs e)
		{
			try
			{
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Unlike remove, this needs only a selection. Each value read from apatProps overrides its
		/// default, and the defaults are used for keys that are absent.
		/// </summary>
		private void miSynchronize_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tCluster.SelectedItems.Length>0)
				{
					CRow row = (CRow)tCluster.SelectedItems[0];
					if(row != null)
					{
						string sLdapHost = "";
						string sLdapDirPort = "389";
						string sDirId = "Manager";
						string sDirPwd = "secret";
						string sCtrPort = "80";
						string sFtpId = "root";
						string sFtpPwd = "router";

						if(row.Entry.Attributes.ContainsKey("apatDirPort"))
							sLdapDirPort = ((CAttribute)row.Entry.Attributes["apatDirPort"]).Value;

						//ldaphost
						if(row.Entry.Attributes.ContainsKey("apatProps"))
						{
							string props = ((CAttribute)row.Entry.Attributes["apatProps"]).Value;
							CAttributeToken ct = new CAttributeToken(props);
							if(ct.Name.ContainsKey("dir.id")) sDirId = ct.Name["dir.id"].ToString();
							if(ct.Name.ContainsKey("dir.pwd")) sDirPwd = ct.Name["dir.pwd"].ToString();
							if(ct.Name.ContainsKey("user.input.ip")) sLdapHost = ct.Name["user.input.ip"].ToString();
							if(ct.Name.ContainsKey("ctrl.port")) sCtrPort = ct.Name["ctrl.port"].ToString();
							if(ct.Name.ContainsKey("ftp.id")) sFtpId = ct.Name["ftp.id"].ToString();
							if(ct.Name.ContainsKey("ftp.pwd")) sFtpPwd = ct.Name["ftp.pwd"].ToString();
						}
						weltedex.ui.directory.prop.SynchronizeFrm dlg = new weltedex.ui.directory.prop.SynchronizeFrm(this, m_oServerNode
							, sLdapHost, sLdapDirPort, sDirId, sDirPwd, sCtrPort, sFtpId, sFtpPwd);
						dlg.ShowDialog(this);
					}
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miExport_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tCluster.SelectedItems.Length>0)
				{
					CRow row = (CRow)tCluster.SelectedItems[0];
					if(row != null)
					{
						string sLdapHost = "";
						string sLdapDirPort = "389";
						string sDirId = "Manager";
						string sDirPwd = "secret";
						string sFtpId = "root";
						string sFtpPwd = "router";
						int sCtrPort = 80; 

						if(row.Entry.Attributes.ContainsKey("apatDirPort"))
							sLdapDirPort = ((CAttribute)row.Entry.Attributes["apatDirPort"]).Value;

						//ldaphost
						if(row.Entry.Attributes.ContainsKey("apatProps"))
						{
							string props = ((CAttribute)row.Entry.Attributes["apatProps"]).Value;
							CAttributeToken ct = new CAttributeToken(props);
							if(ct.Name.ContainsKey("dir.id")) sDirId = ct.Name["dir.id"].ToString();
							if(ct.Name.ContainsKey("dir.pwd")) sDirPwd = ct.Name["dir.pwd"].ToString();
							if(ct.Name.ContainsKey("user.input.ip")) sLdapHost = ct.Name["user.input.ip"].ToString();
							// The control port is parsed as an integer, so a non-numeric ctrl.port
							// throws here. The catch below shows that error, and no file dialog
							// appears.
							if(ct.Name.ContainsKey("ctrl.port")) sCtrPort = int.Parse(ct.Name["ctrl.port"].ToString());
							if(ct.Name.ContainsKey("ftp.id")) sFtpId = ct.Name["ftp.id"].ToString();
							if(ct.Name.ContainsKey("ftp.pwd")) sFtpPwd = ct.Name["ftp.pwd"].ToString();
						}

						SaveFileDialog objSFD = new SaveFileDialog();
						objSFD.Filter = "Ldif files (*.ldif)|*.ldif";
						objSFD.FilterIndex = 0;
						objSFD.RestoreDirectory = true;

						// Cancelling the save dialog does nothing. On OK the chosen path goes to
						// ProgressDialog along with the constants 1 and 0.
						if(objSFD.ShowDialog() == DialogResult.OK)
						{
							weltedex.ui.directory.prop.ProgressDialog dlg = new weltedex.ui.directory.prop.ProgressDialog(this, m_oServerNode, sLdapHost, sLdapDirPort, sDirId, sDirPwd, objSFD.FileName, 1, 0, sCtrPort.ToString(), sFtpId, sFtpPwd);
							dlg.ShowDialog(this);
						}
					}
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void miImport_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tCluster.SelectedItems.Length>0)
				{
					CRow row = (CRow)tCluster.SelectedItems[0];
					if(row != null)
					{
						string sLdapHost = "";
						string sLdapDirPort = "389";
						string sDirId = "Manager";
						string sDirPwd = "secret";

						if(row.Entry.Attributes.ContainsKey("apatDirPort"))
							sLdapDirPort = ((CAttribute)row.Entry.Attributes["apatDirPort"]).Value;

						//ldaphost
						if(row.Entry.Attributes.ContainsKey("apatProps"))
						{
							string props = ((CAttribute)row.Entry.Attributes["apatProps"]).Value;
							// This handler uses CAttributeTokenizer, not CAttributeToken: once
							// apatProps exists, all three values come from GetKeyByValue and
							// replace the defaults even for absent keys.
							CAttributeTokenizer ct = new CAttributeTokenizer(props, "&");
							sDirId = ct.GetKeyByValue("dir.id", "=");
							sDirPwd = ct.GetKeyByValue("dir.pwd", "=");
							sLdapHost = ct.GetKeyByValue("user.input.ip", "=");
						}

						weltedex.ui.util.LdifImportOpenDialog dlg = new weltedex.ui.util.LdifImportOpenDialog(this, m_oServerNode, sLdapHost, sLdapDirPort, sDirId, sDirPwd);
						dlg.ShowDialog(this);
					}
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}


		/// <summary>
		/// Also wired to the table's DoubleClick, so double-clicking a row opens its properties for
		/// that entry's DN.
		/// </summary>
		private void miProperties_Click(object sender, System.EventArgs e)
		{
			try
			{
				if(tCluster.SelectedItems.Length>0)
				{
					CRow row = (CRow)tCluster.SelectedItems[0];
					if(row != null)
					{
                        weltedex.ui.directory.prop.SmartDirectoryClusterPropertiesFrm dlg 
                            = new weltedex.ui.directory.prop.SmartDirectoryClusterPropertiesFrm(this, m_oServerNode, row.Entry.getDn());
						dlg.ShowDialog(this);
					}
				}
			}
			catch(Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public CTable GetLvControl()
		{
			return tCluster;
		}

		/// <summary>
		/// Builds, under the same lock SetDirectoryStatus takes, a list of (row index, IP cell
		/// text, entry) so that callers can loop without holding the lock. Errors are rethrown.
		/// </summary>
		public ArrayList GetSmartDirectoryList()
		{
			ArrayList arl = new ArrayList();
			try
			{
				lock(tCluster)
				{
					for(int i=0; i<tCluster.TableModel.Rows.Count; i++)
					{
						CRow row = (CRow)tCluster.TableModel.Rows[i];
						arl.Add(new ListObject(i, row.Cells[1].Text, row.Entry));
					}                    
				}
			}
			catch(Exception e)
			{
				throw e;
			}
			return arl;
		}

		/// <summary>
		/// Updates only the first row whose IP cell text equals sLdapHost exactly; no match means
		/// no change. The cell is redrawn when the status flips or when its text is still empty.
		/// For example, a new row with empty text is painted on its first call even if bStatus
		/// equals the row's initial Status.
		/// </summary>
		public void SetDirectoryStatus(string sLdapHost, bool bStatus)
		{
			lock(tCluster)
			{
				try
				{
					for(int i=0; i<tCluster.TableModel.Rows.Count; i++)
					{
						CRow row = (CRow)tCluster.TableModel.Rows[i];
						if(row.Cells[1].Text.CompareTo(sLdapHost) == 0)
						{
							if(row.Status!=bStatus || row.Cells[3].Text.CompareTo("")==0)
							{ 
								row.Status = bStatus;
								if(bStatus)
								{
									// Image index 1 marks in service and index 0 marks out of
									// service.
									row.Cells[3].Image = this.imageList.Images[1];
									row.Cells[3].Text = "In service";
								}
								else
								{
									row.Cells[3].Image = this.imageList.Images[0];
									row.Cells[3].Text = "Out of service";
								}
							}
							break;
						}
					}
				}catch(Exception e){
					// Errors are only logged, so a failed update leaves the previous status
					// showing.
					DebugView.Debug.println("SmartDirectoryClusterFrm.SetDirectoryStatus(): " + e.Message);
				}
			}
		}
		#endregion

		/// <summary>
		/// Runs before the context menu opens. When a row is under the pointer, every item is
		/// enabled. Otherwise the row-dependent items are disabled, and Add and Refresh stay as
		/// they were.
		/// </summary>
		private void tCluster_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			CRow row = (CRow)tCluster.TableModel.Rows[tCluster.RowIndexAt(e.X, e.Y)];
			if(row != null)
			{ 
				for(int i=0; i<this.cmCluster.MenuItems.Count; i++)
				{
					this.cmCluster.MenuItems[i].Enabled = true;
				}
			}
			else 
			{
				miRemove.Enabled = false;
				miProperties.Enabled = false;
				miLdif.Enabled = false;
				miSynchronize.Enabled = false;
				miReset.Enabled = false;
				miInitialize.Enabled = false;
			}
		}

		/// <summary>
		/// Also reached with F5. Rows are rebuilt, but addresses that already have a thread keep it
		/// because of the key check in CreateDirMonitoringProcess.
		/// </summary>
		private void miRefresh_Click(object sender, System.EventArgs e)
		{
			LoadSmartDirectoryList();
		}

	 }
}
