/*
 * Lets the user choose which call-manager hosts send events to this console, and then applies that
 * choice. getEventSourceList fills the checkbox list with the server node's hosts. Any host
 * without a device node gets one in the event panel's shared XML document, and the document is
 * then saved to disk. Checking a row, or editing in the properties dialog, changes that same node.
 * Apply either sends logging CLI commands to each host through CSocketMgr or passes the whole node
 * list to the event manager socket, depending on Common.EVENT_SOURCE_TYPE.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using System.Diagnostics;
using Npgsql;

using weltedex;
using weltedex.comm;
using weltedex.share;
using weltedex.syslog;
using weltedex.ui.tools.prop;
using weltedex.share.control;
using http;

namespace weltedex.ui.tools
{
	public class EventConfigurationFrm : ComponentFactory.Krypton.Toolkit.KryptonForm
	{
		/// <summary>
		/// Server node whose call-manager hosts fill the list; it is also passed on to the
		/// properties dialog.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;
	
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnSend;
		private weltedex.share.control.CListView lvEvent;
		private System.Windows.Forms.ColumnHeader chSourceHost;
		private System.Windows.Forms.ColumnHeader chEventLogLevel;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnProperties;
		private ComponentFactory.Krypton.Toolkit.KryptonButton btnClose;
		private ComponentFactory.Krypton.Toolkit.KryptonPanel panel1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip cmEventSource;
		private ToolStripMenuItem miProperties;
		private bool m_bChecked = false;
		/// <summary>
		/// Event panel that owns the shared event XML document. Every device node read or changed
		/// here belongs to that document, so the panel sees these edits without any copying.
		/// </summary>
		private weltedex.ui.events.EventMonitoringPanel m_oFrame = null;

		public EventConfigurationFrm(MainFrm oFrame, MenuNode oServerNode)
		{
			// The panel is fetched before InitializeComponent and the list fill, because
			// getEventSourceList looks up and creates nodes through it.
			m_oFrame = oFrame.getEventPanel();
			m_oServerNode= oServerNode;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			try
			{
				getEventSourceList();
			}
			catch(Exception ex)
			{
				MessageBox.Show( this, ex.StackTrace.ToString(),"Error", MessageBoxButtons.OK, MessageBoxIcon.Warning );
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnProperties = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.btnSend = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.lvEvent = new weltedex.share.control.CListView();
			this.chSourceHost = new System.Windows.Forms.ColumnHeader();
			this.chEventLogLevel = new System.Windows.Forms.ColumnHeader();
			this.btnClose = new ComponentFactory.Krypton.Toolkit.KryptonButton();
			this.panel1 = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
			this.cmEventSource = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miProperties = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this.btnProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSend)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnClose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
			this.panel1.SuspendLayout();
			this.cmEventSource.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnProperties
			// 
			this.btnProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnProperties.Enabled = false;
			this.btnProperties.Location = new System.Drawing.Point(12, 305);
			this.btnProperties.Name = "btnProperties";
			this.btnProperties.Size = new System.Drawing.Size(75, 23);
			this.btnProperties.TabIndex = 2;
			this.btnProperties.Values.Text = "Properties";
			this.btnProperties.Click += new System.EventHandler(this.lvEvent_DoubleClick);
			// 
			// btnSend
			// 
			this.btnSend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSend.Enabled = false;
			this.btnSend.Location = new System.Drawing.Point(92, 305);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(75, 23);
			this.btnSend.TabIndex = 3;
			this.btnSend.Values.Text = "Apply";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// lvEvent
			// 
			this.lvEvent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvEvent.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lvEvent.CheckBoxes = true;
			this.lvEvent.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chSourceHost,
            this.chEventLogLevel});
			this.lvEvent.ContextMenuStrip = this.cmEventSource;
			this.lvEvent.FullRowSelect = true;
			this.lvEvent.GridLines = true;
			this.lvEvent.Location = new System.Drawing.Point(12, 12);
			this.lvEvent.MultiSelect = false;
			this.lvEvent.Name = "lvEvent";
			this.lvEvent.Size = new System.Drawing.Size(361, 287);
			this.lvEvent.TabIndex = 1;
			this.lvEvent.UseCompatibleStateImageBehavior = false;
			this.lvEvent.View = System.Windows.Forms.View.Details;
			this.lvEvent.DoubleClick += new System.EventHandler(this.lvEvent_DoubleClick);
			this.lvEvent.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvEvent_ItemCheck);
			this.lvEvent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvEvent_MouseDown);
			// 
			// chSourceHost
			// 
			this.chSourceHost.Text = "Host";
			this.chSourceHost.Width = 150;
			// 
			// chEventLogLevel
			// 
			this.chEventLogLevel.Text = "Event Log Level";
			this.chEventLogLevel.Width = 182;
			// 
			// btnClose
			// 
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(298, 305);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 4;
			this.btnClose.Values.Text = "Close";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lvEvent);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnProperties);
			this.panel1.Controls.Add(this.btnSend);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(385, 339);
			this.panel1.TabIndex = 5;
			// 
			// cmEventSource
			// 
			this.cmEventSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
			this.cmEventSource.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miProperties});
			this.cmEventSource.Name = "cmEventSource";
			this.cmEventSource.Size = new System.Drawing.Size(131, 26);
			// 
			// miProperties
			// 
			this.miProperties.Name = "miProperties";
			this.miProperties.Size = new System.Drawing.Size(130, 22);
			this.miProperties.Text = "Properties";
			this.miProperties.Click += new System.EventHandler(this.lvEvent_DoubleClick);
			// 
			// EventConfigurationFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(385, 339);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "EventConfigurationFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Event Configuration";
			((System.ComponentModel.ISupportInitialize)(this.btnProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSend)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnClose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.cmEventSource.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Rebuilds the list from scratch, one row per host line, and keeps the XML document in
		/// step with the host list.
		/// </summary>
		public void getEventSourceList()
		{
			try
			{
				lvEvent.Items.Clear();

				// Each entry is a string of '&'-separated fields; field 0 is the key used to find
				// the device node.
				ArrayList alDevice = Common.GetCallManagerAllHost(m_oServerNode);
				for(int i=0;i<alDevice.Count;i++)
				{
					String sLine = (String)alDevice[i];
					String[] sToken = sLine.Split('&');
					if(sToken.Length>0)
					{
						XmlNode oDeviceInfoNode = m_oFrame.GetEventSourceXmlNode(sToken[0]);
						// A host with no node yet gets one built from fields 0 to 4, and is then
						// looked up again so the row binds to the node now stored in the document.
						// A line with fewer than five fields throws here; the outer catch then
						// ends the loop, so later hosts are not listed and the save below does not
						// run.
						if(oDeviceInfoNode==null)
						{
							m_oFrame.CreateXmlDeviceNode(m_oFrame.GetEventDocument(),sToken[0],sToken[1],sToken[2],sToken[3],sToken[4]);
							oDeviceInfoNode = m_oFrame.GetEventSourceXmlNode(sToken[0]);
						}
						if(oDeviceInfoNode!=null)
						{
							XmlAttribute oIP   = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("ip");
							XmlAttribute oPort = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("port");
							XmlAttribute oChecked = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("checked");
							bool bEnable = false;
							// Only the exact value "enable" checks the row; any other value leaves
							// it unchecked.
							if(oChecked.Value.CompareTo("enable")==0)bEnable = true;
							
							// Level 0 is used when the node has no eventloglevel child; only the
							// first such child is read.
							int nEventLogLevel = 0;
							if(oDeviceInfoNode.HasChildNodes)
							{
								for(int j=0;j<oDeviceInfoNode.ChildNodes.Count;j++)
								{
									XmlNode oChildNode = oDeviceInfoNode.ChildNodes[j];
									if(oChildNode.Name.CompareTo("eventloglevel")==0)
									{
										nEventLogLevel = int.Parse(oChildNode.InnerText);
										break;
									}
								}
							}
							String[] sListViewItems = new String[2];
							sListViewItems[0] = oIP.Value;
							sListViewItems[1] = CSyslog.GetEventLogLevelString(nEventLogLevel);
							// The row keeps the XML node itself, so later handlers read and write
							// the document directly through ObjectItem.
							SourceItem sourceItem	= new SourceItem(sListViewItems, oIP.Value, oDeviceInfoNode);
							// Checked is set before the item joins the list, so lvEvent_ItemCheck
							// does not run and rewrite the checked attribute while loading.
							sourceItem.Checked		= bEnable;
							lvEvent.Items.Add(sourceItem);
						}
					}
				}
				// Saving here keeps any nodes created above, even if Apply is never pressed.
				m_oFrame.GetEventDocument().Save(Application.StartupPath+Common.EVENT_SOURCE_FILENAME);
			}
			catch(Exception ex)
			{
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION,ex.StackTrace.ToString());
			}
		}
		/// <summary>
		/// Linear search of the rows by key, which is the node's ip value. A match needs
		/// String.CompareTo to return 0.
		/// </summary>
		public bool IsCmHost(String sHost)
		{
			for(int i = 0;i<lvEvent.Items.Count;i++)
			{
				SourceItem sourceItem = (SourceItem)lvEvent.Items[i];
				if(sourceItem.Key.CompareTo(sHost)==0)return true;
			}
			return false;
		}
		#region User Event handling
		/// <summary>
		/// Shared by the Properties button, the context-menu item and double-click. MultiSelect is
		/// off, so the first selected item is the only one. The dialog is modal and edits the row's
		/// XML node in place.
		/// </summary>
		private void lvEvent_DoubleClick(object sender, System.EventArgs e)
		{
			if(lvEvent.SelectedItems.Count>0)
			{
				SourceItem si = (SourceItem)lvEvent.SelectedItems[0];
				EventSourcePropertiesFrm properties = new EventSourcePropertiesFrm(this,(XmlNode)si.ObjectItem,m_oServerNode);
				properties.ShowDialog(this);
			}
		}
		/// <summary>
		/// ItemCheck fires before the box changes, so CurrentValue is the old state. For example, a
		/// row that is Checked is being unchecked, so the attribute becomes "disable".
		/// </summary>
		private void lvEvent_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			SourceItem sourceItem = (SourceItem)lvEvent.Items[e.Index];
			XmlNode oDeviceInfoNode = (XmlNode)sourceItem.ObjectItem;
			XmlAttribute oChecked = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("checked");
			if(e.CurrentValue==CheckState.Checked)
			{
				oChecked.Value = "disable";
			}
			else
			{
				oChecked.Value = "enable";
			}
		}
		/// <summary>
		/// Hit-tests the click point, so the Properties button and menu item are only usable while
		/// the pointer was over a row.
		/// </summary>
		private void lvEvent_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SourceItem sourceItem = (SourceItem)lvEvent.GetItemAt(e.X,e.Y);
			// The context-menu item is only updated on right-click, since that is the only button
			// that opens the menu.
			if(e.Button == MouseButtons.Right)
			{
				if(sourceItem!=null)
					miProperties.Enabled = true;
				else
					miProperties.Enabled = false;;
			}
			// Every mouse button updates the Properties button, so clicking empty space disables
			// it again.
			if(sourceItem!=null)
				btnProperties.Enabled = true; 
			else
				btnProperties.Enabled = false;

		}
		/// <summary>
		/// Removes this console as a logging host from each device returned by the panel's
		/// GetSelectedDeviceList, then writes the configuration. Null entries are skipped. The
		/// first failure ends the loop and propagates to the caller; devices after it are not
		/// contacted.
		/// </summary>
		private bool sendCmRemoveEventLogging()
		{
			CSocketMgr oSockMgr = null;
			try
			{
				ArrayList alAllXmlNode = m_oFrame.GetSelectedDeviceList();
				for(int i=0;i<alAllXmlNode.Count;i++)
				{
					XmlNode oDeviceInfoNode = (XmlNode )alAllXmlNode[i];
					if(oDeviceInfoNode!=null)
					{
						XmlAttribute oIP   = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("ip");
						XmlAttribute oPort = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("port");
						XmlAttribute oHttpId = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.id");
						XmlAttribute oHttpPwd = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.pwd");
						XmlAttribute oHttpAuth = (XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.auth");            
						String sId="root";
						String sPwd = "router";
						bool bAuth = true;
						// Authentication is only turned off when http.auth is exactly "FALSE". If
						// the attribute is missing or holds any other value, it stays on.
						if(oHttpAuth != null && oHttpAuth.Value.CompareTo("FALSE")==0)bAuth = false;

						// Missing http.id or http.pwd attributes fall back to the built-in
						// defaults above.
						if(oHttpId!=null)sId = oHttpId.Value;
						if(oHttpPwd!=null)sPwd=oHttpPwd.Value;
						try
						{
							// Each device gets its own connection, which the inner finally
							// disposes before the next device is reached.
							oSockMgr = new CSocketMgr(oIP.Value,int.Parse(oPort.Value),1024,3000,bAuth,sId,sPwd);
							
							String sLocalHost = Common.GetLocalHost();
							// The command path is chosen by the local address family: an IPv6
							// local host uses the ipv6 form, anything else the ip form.
							if(Common.IsValidIPAddress(sLocalHost)==Common.IP_IPv6)
								oSockMgr.SendTcpCli("/configure/no/logging/host/server/ipv6/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);
							else
								oSockMgr.SendTcpCli("/configure/no/logging/host/server/ip/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);							
							
							oSockMgr.SendTcpCli("/configure/write/");
						}
						catch(Exception ex)
						{
							throw ex;
						}
						finally
						{
							if(oSockMgr!=null)oSockMgr.Dispose();
						}
					}
				}
            }
			catch(Exception ex)
			{
				throw ex;
			}
			return true;
		}
		/// <summary>
		/// Pushes one device's event settings to that device. Disabled nodes only drop this console
		/// as a logging host. Enabled nodes get a level, a logging host, logging on, and the
		/// call-manager logger reset and rebuilt per category. Returns true or throws; the
		/// connection is always disposed.
		/// </summary>
		private bool sendCmEventLogging(XmlNode oDeviceInfoNode)
		{
			int nLogLevel = 0;
			String sEventProfile="";
			ArrayList oCmCategorys = new ArrayList();
			CSocketMgr oSockMgr = null;

			try
			{
				XmlNode oDeviceNode = oDeviceInfoNode;
				{
					XmlAttribute oIP   = (XmlAttribute)oDeviceNode.Attributes.GetNamedItem("ip");
					XmlAttribute oPort = (XmlAttribute)oDeviceNode.Attributes.GetNamedItem("port");
					XmlAttribute oHttpId = (XmlAttribute)oDeviceNode.Attributes.GetNamedItem("http.id");
					XmlAttribute oHttpPwd = (XmlAttribute)oDeviceNode.Attributes.GetNamedItem("http.pwd");
					XmlAttribute oHttpAuth = (XmlAttribute)oDeviceNode.Attributes.GetNamedItem("http.auth");            
					XmlAttribute oChecked = (XmlAttribute)oDeviceNode.Attributes.GetNamedItem("checked");
					String sId="root";
					String sPwd = "router";
					bool bEnable = false;
					// The checked attribute must exist; a missing one throws and is logged and
					// rethrown by the catch below.
					if(oChecked.Value.CompareTo("enable")==0)bEnable = true;
					if(oHttpId!=null)sId = oHttpId.Value;
					if(oHttpPwd!=null)sPwd=oHttpPwd.Value;

					if(oDeviceNode.HasChildNodes)
					{
						for(int i=0;i<oDeviceNode.ChildNodes.Count;i++)
						{
							XmlNode oChildNode = oDeviceNode.ChildNodes[i];
							// The eventprofile text is split on "&". Each named category is then
							// looked up, and its value, which may be empty, is stored with the
							// category name in oCmCategorys in a fixed order.
							if(oChildNode.Name.CompareTo("eventprofile")==0)
							{
								sEventProfile = oChildNode.InnerText;
								CAttributeTokenizer tokenizer = new CAttributeTokenizer(sEventProfile,"&");
								sEventProfile = tokenizer.GetKeyByValue("sscp","=");
								oCmCategorys.Add(new ListObject("sscp",sEventProfile));
								sEventProfile = "";
	
								sEventProfile = tokenizer.GetKeyByValue("ldap","=");
								oCmCategorys.Add(new ListObject("ldap",sEventProfile));
								sEventProfile = "";
							
								sEventProfile = tokenizer.GetKeyByValue("medi","=");
								oCmCategorys.Add(new ListObject("medi",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("xapp","=");
								oCmCategorys.Add(new ListObject("xapp",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("apsr","=");
								oCmCategorys.Add(new ListObject("apsr",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("cctl","=");
								oCmCategorys.Add(new ListObject("cctl",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("comn","=");
								oCmCategorys.Add(new ListObject("comn",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("prot","=");
								oCmCategorys.Add(new ListObject("prot",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("sdpm","=");
								oCmCategorys.Add(new ListObject("sdpm",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("srvc","=");
								oCmCategorys.Add(new ListObject("srvc",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("test","=");
								oCmCategorys.Add(new ListObject("test",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("tefr","=");
								oCmCategorys.Add(new ListObject("tefr",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("user","=");
								oCmCategorys.Add(new ListObject("user",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("util","=");
								oCmCategorys.Add(new ListObject("util",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("xmlp","=");
								oCmCategorys.Add(new ListObject("xmlp",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("xivr","=");
								oCmCategorys.Add(new ListObject("xivr",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("clog","=");
								oCmCategorys.Add(new ListObject("clog",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("pres","=");
								oCmCategorys.Add(new ListObject("pres",sEventProfile));
								sEventProfile = "";

								sEventProfile = tokenizer.GetKeyByValue("xcdr","=");
								oCmCategorys.Add(new ListObject("xcdr",sEventProfile));
							}
							else if (oChildNode.Name.CompareTo("eventloglevel")==0) 
							{
								// Without an eventloglevel child, nLogLevel stays 0 and is sent as
								// CSyslog.GetEventLogLevelString(0).
								nLogLevel = int.Parse(oChildNode.InnerText);
							}
						}
					}

					bool bAuth = true;
					if(oHttpAuth != null && oHttpAuth.Value.CompareTo("FALSE")==0)bAuth = false;
					oSockMgr = new CSocketMgr(oIP.Value,int.Parse(oPort.Value),1024,3000,bAuth,sId,sPwd);
					ArrayList alResult = null;

					// A disabled source only removes the logging host and does not write the
					// configuration.
					if(!bEnable)
					{
						String sLocalHost = Common.GetLocalHost();
						if(Common.IsValidIPAddress(sLocalHost)==Common.IP_IPv6)
							alResult = oSockMgr.SendTcpCli("/configure/no/logging/host/server/ipv6/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);
						else
							alResult = oSockMgr.SendTcpCli("/configure/no/logging/host/server/ip/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);
					
					}
					else 
					{
						// Order matters: the level and host are set before logging is switched on,
						// and all categories are cleared before any category is set again.
						alResult = oSockMgr.SendTcpCli("/configure/logging/event/"+CSyslog.GetEventLogLevelString(nLogLevel));
						String sLocalHost = Common.GetLocalHost();
						if(Common.IsValidIPAddress(sLocalHost)==Common.IP_IPv6)
							alResult = oSockMgr.SendTcpCli("/configure/logging/host/server/ipv6/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);
						else
							alResult = oSockMgr.SendTcpCli("/configure/logging/host/server/ip/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);
						
						alResult = oSockMgr.SendTcpCli("/configure/logging/on");
						alResult = oSockMgr.SendTcpCli("/configure/call-manager/logger/enable"	);
						alResult = oSockMgr.SendTcpCli("/configure/no/call-manager/logger/category/all");
						int nCmLogLevel = 0;
						// Categories with an empty value are skipped, so they stay off after the
						// clear-all. For example, if the sscp entry holds "3", the command sent is
						// category/sscp/ followed by CSyslog.GetCmSeverityString(3). The short
						// sleep spaces out consecutive commands.
						for(int i=0;i<oCmCategorys.Count;i++)
						{
							ListObject lst = (ListObject)oCmCategorys[i];
							if(lst.ToString().CompareTo("")!=0)
							{
								nCmLogLevel  = int.Parse(lst.ToString());
								alResult = oSockMgr.SendTcpCli("/configure/call-manager/logger/category/"+lst.GetKey()+"/"+CSyslog.GetCmSeverityString(nCmLogLevel));
								System.Threading.Thread.Sleep(5);
							}
						}
						// A failed write is ignored, so the settings already sent still count as
						// applied.
						try{
							oSockMgr.SendTcpCli("/configure/write/");
						}
						catch(Exception){}
					}
				}
			}
			catch(Exception ex)
			{
				Trace.WriteLineIf(Common.DEBUG_EXCEPTION,ex.ToString());
				throw ex;
			}
			finally
			{
				if(oSockMgr!=null)oSockMgr.Dispose();
			}
			return true;
		}
		#endregion
		private bool IsEventSourceTypeChanged()
		{
			return false;
		}
		private void SetEventSourceType()
		{
		}
		/// <summary>
		/// Apply handler. It first clears the previous source type if it differs from the one being
		/// applied, then records whether any row is checked, which picks the success message. After
		/// that it configures either each host directly (call-manager type) or the event manager in
		/// one request.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			this.Cursor = Cursors.WaitCursor;
			if(Common.EVENT_SOURCE_TYPE != Common.EVENT_APPLY_SOURCE_TYPE)
			{
				// If the current type is call-manager, the event manager socket is closed.
				// Otherwise logging is removed from the panel's selected devices; a failure there
				// is logged and Apply carries on.
				if(Common.EVENT_SOURCE_TYPE==Common.EVENT_SOURCE_T_CM)
				{
					m_oFrame.EmSocketClose();
				}
				else
				{
					try
					{
						sendCmRemoveEventLogging();
					}
					catch(Exception ex)
					{
						Trace.WriteLineIf(Common.DEBUG_EXCEPTION,ex.ToString());
					}
				}
			}
			
			bool bEnableConf = false;
			for(int i=0;i<lvEvent.Items.Count;i++)
			{
				SourceItem si = (SourceItem)lvEvent.Items[i];
				if(si.Checked)
				{
					bEnableConf = true;
					break;
				}
			}            

			if(Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_T_CM)
			{                         
				String sHost = "";
				String sPort = "";
				try
				{
					// Each host is configured separately. A connection error shows a message box
					// for that host and the loop continues, so the summary message still appears
					// afterwards.
					for(int i=0;i<lvEvent.Items.Count;i++)
					{
						SourceItem si = (SourceItem)lvEvent.Items[i];
						if(si.ObjectItem!=null)
						{
							XmlAttribute oIP   = (XmlAttribute)((XmlNode)si.ObjectItem).Attributes.GetNamedItem("ip");
							XmlAttribute oPort = (XmlAttribute)((XmlNode)si.ObjectItem).Attributes.GetNamedItem("port");
						
							sHost = oIP.Value;
							sPort = oPort.Value;
						
							try
							{
								bool bOk = sendCmEventLogging((XmlNode)si.ObjectItem);
								if(!bOk)
								{
									this.Cursor = Cursors.Default;
									return;
								}
							}
							catch(Exception ex)
							{
								Trace.WriteLineIf(Common.DEBUG_EXCEPTION,ex.StackTrace.ToString());
								MessageBox.Show( this, "Can't connect to call-manager on '"+sHost+":"+sPort+"'\r\n"+ex.Message,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
							}
						}
					}
					if(bEnableConf) MessageBox.Show( this, "Event configuration set successful!","Success", MessageBoxButtons.OK, MessageBoxIcon.Information );
					else MessageBox.Show( this, "Event configuration set disabled!","Success", MessageBoxButtons.OK, MessageBoxIcon.Information );
				}
				catch(Exception ex)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION,ex.StackTrace.ToString());					
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
			else
			{
				try
				{
					ArrayList alEventSoruceList = new ArrayList();
					for(int i=0;i<lvEvent.Items.Count;i++)
					{
						SourceItem si = (SourceItem)lvEvent.Items[i];
						if(si.ObjectItem!=null)
						{
							alEventSoruceList.Add((XmlNode)si.ObjectItem);
						}
					}
					// The flag is cleared before GetEmSocket(true). The message is only sent if
					// the flag is still false afterwards; if it turned true during that call,
					// success is reported without sending.
					m_oFrame.m_bIsEventConfigRun = false;
					CSocketMgr oEmSocket = m_oFrame.GetEmSocket(true);
					if( oEmSocket!=null && !m_oFrame.m_bIsEventConfigRun)
					{
						ArrayList alEventConfResult = oEmSocket.EventConfMessage(Common.SMM_EVENT_PORT.ToString(),alEventSoruceList);
						if( alEventConfResult.Count > 0 )
						{
							// A first result of "0" marks a failure, with any error text in the
							// second element. Any other first value counts as success, and only
							// then is the document saved.
							if(((String)alEventConfResult[0]).CompareTo("0")==0)
							{
								if(alEventConfResult.Count>1)
								{
									MessageBox.Show( this, (String)alEventConfResult[1],"Error", MessageBoxButtons.OK, MessageBoxIcon.Error );	
								}
							}
							else
							{
								XmlDocument oEventDoc = m_oFrame.GetEventDocument();
								oEventDoc.Save(Application.StartupPath+Common.EVENT_SOURCE_FILENAME);
								if(bEnableConf) MessageBox.Show( this, "Event configuration set successful!","Success", MessageBoxButtons.OK, MessageBoxIcon.Information );
								else MessageBox.Show( this, "Event configuration set disabled!","Success", MessageBoxButtons.OK, MessageBoxIcon.Information );
							}
						}
						else MessageBox.Show( this, "Array index is zero!","Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
					if(m_oFrame.m_bIsEventConfigRun)
					{
						MessageBox.Show( this, "Event configuration set successful!","Success", MessageBoxButtons.OK, MessageBoxIcon.Information );
					}
				}
				catch(System.Net.Sockets.SocketException se)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION,"Code: "+se.ErrorCode.ToString()+" "+se.StackTrace.ToString());					
					// 10048 is the socket error for an address already in use, reported here as
					// the listening port being taken.
					if(se.ErrorCode == 10048)
					{
						MessageBox.Show( this,"Data listen Port["+Common.SMM_EVENT_PORT+"] already in use!","Error", MessageBoxButtons.OK, MessageBoxIcon.Warning );

					}
					else
					{
						MessageBox.Show( this, "Can't connect to Event manager on '"+Common.EM_HOST+":"+Common.EM_CTRL_PORT+"'\r\n"+se.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
					}
				}
				catch(Exception ex)
				{
					Trace.WriteLineIf(Common.DEBUG_EXCEPTION,ex.StackTrace.ToString());	
					String sErrorMsg="";
					// The inner exception's message is shown when there is one, since it usually
					// names the real cause.
					if(ex.InnerException!=null)
					{
						sErrorMsg = ex.InnerException.Message;
					}
					else
					{
						sErrorMsg = ex.Message;
					}

					// Answering Yes reconnects only. The configuration is not sent again, so the
					// user must press Apply once more.
					if(MessageBox.Show( this,sErrorMsg+"\r\n\r\nDo you want to re-connection the Event manager?", "Re-connection", MessageBoxButtons.YesNo, MessageBoxIcon.Error ) == DialogResult.Yes)
					{

						try
						{
							this.Cursor = Cursors.WaitCursor;
							m_oFrame.m_bIsEventConfigRun = false;
							m_oFrame.GetEmSocket(true);
							MessageBox.Show( this, "Re-connection ok!","Success", MessageBoxButtons.OK, MessageBoxIcon.Information );							
						}
						catch(Exception eex)
						{
							MessageBox.Show( this, "Can't connect to Event manager on '"+Common.EM_HOST+":"+Common.EM_CTRL_PORT+"'\r\n"+eex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
						finally
						{
							this.Cursor = Cursors.Default;
						}
					}
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}
		/// <summary>
		/// Apply is only enabled when the list has rows; it starts disabled, so it stays unusable
		/// until this is called.
		/// </summary>
		public void SetSourceTypeEnable()
		{
			if(lvEvent.Items.Count > 0)
			{
				btnSend.Enabled = true;
			}
			else
			{
				btnSend.Enabled = false;
			}
		}
	}
}
