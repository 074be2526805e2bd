/*
 * Lists each host that Common.GetCallManagerAllHost returns for the server node, each with a
 * checkbox and an event log level read from an XML node in the event panel's document, and applies
 * the checked state when Apply is pressed. getEventSourceList builds the rows and creates any
 * missing XML nodes. Checkbox toggles write "enable" or "disable" straight into the XmlNode held
 * by each SourceItem, so the event panel's document is the state this form shares with the rest of
 * the program. apply then either sends CLI commands to each host through CSocketMgr or hands every
 * node to the event manager socket, depending on Common.EVENT_SOURCE_TYPE.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using static weltedex.debug.DebugView;
using weltedex.debug;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;
using weltedex.syslog;
using http;
using System.Xml;
using System.Collections.Generic;
using System.Resources;
using weltedex.ui.events.prop;

namespace weltedex.ui.events
{
	public class EventConfigurationFrm : System.Windows.Forms.Form
	{
		private bool m_bChecked = false;
		private MainFrm m_oFrame = null;
		private Button btnApply;
		private CListView lvEvent;
		private ColumnHeader chSourceHost;
		private ColumnHeader chEventLogLevel;
        /// <summary>
        /// Gates lvEvent_ItemChecked: a check change enables Apply only while this is true. It
        /// becomes true on any mouse-up in the list and can also be set through ApplyChecked.
        /// </summary>
        private bool bApplyCheck = false;

		/// <summary>
		/// Server node passed to GetCallManagerAllHost and on to each EventSourcePropertiesFrm.
		/// </summary>
		MenuNode m_oServerNode = null;
		private Button btnProperties;
		private Button btnClose;
		private Panel panel1;
		private ContextMenuStrip cmEventSource;
		private ToolStripMenuItem miProperties;
        private Button btnPreferences;
        private IContainer components;
    
		
		/// <summary>
		/// The frame and server node are stored before InitializeComponent and the list fill, since
		/// getEventSourceList reads both. A failure reaching the catch here is shown as a stack
		/// trace in a warning box, and the form still opens.
		/// </summary>
		public EventConfigurationFrm(MainFrm oFrame,MenuNode oServerNode)
		{
			m_oFrame=oFrame;
			m_oServerNode=oServerNode;
			InitializeComponent();

			try
			{
				this.getEventSourceList ();
			}
			catch(Exception e)
			{
				MessageBox.Show(
					this, 
					e.StackTrace.ToString(), 
					"Error",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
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

		/// <summary>
		/// The checkbox list with Host and Event Log Level columns fills a docked panel, with
		/// Properties, Apply, Preferences and Close along the bottom. The Properties button and the
		/// context menu item both use lvEvent_DoubleClick, Apply goes to btnSend_Click, and
		/// Properties and Apply start disabled. Close is the CancelButton, so Escape also closes
		/// the form.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnProperties = new Button();
            this.btnApply = new Button();
            this.lvEvent = new CListView();
            this.chSourceHost = new ColumnHeader();
            this.chEventLogLevel = new ColumnHeader();
            this.cmEventSource = new ContextMenuStrip(this.components);
            this.miProperties = new ToolStripMenuItem();
            this.btnClose = new Button();
            this.panel1 = new Panel();
            this.btnPreferences = new Button();
            this.cmEventSource.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnProperties
            // 
            this.btnProperties.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnProperties.Enabled = false;
            this.btnProperties.Location = new Point(12, 286);
            this.btnProperties.Name = "btnProperties";
            this.btnProperties.Size = new Size(75, 23);
            this.btnProperties.TabIndex = 2;
            this.btnProperties.Text = "Properties";
            this.btnProperties.Click += new System.EventHandler(this.lvEvent_DoubleClick);

            // 
            // btnApply
            // 
            this.btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnApply.Enabled = false;
            this.btnApply.Location = new Point(92, 286);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "Apply";
            this.btnApply.Click += new System.EventHandler(this.btnSend_Click);
            // 
            // lvEvent
            // 
            this.lvEvent.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right;
            this.lvEvent.BorderStyle = BorderStyle.FixedSingle;
            this.lvEvent.CheckBoxes = true;
            this.lvEvent.Columns.AddRange(new ColumnHeader[] {
            this.chSourceHost,
            this.chEventLogLevel});
            this.lvEvent.ContextMenuStrip = this.cmEventSource;
            this.lvEvent.FullRowSelect = true;
            this.lvEvent.GridLines = true;
            this.lvEvent.Location = new Point(12, 12);
            this.lvEvent.MultiSelect = false;
            this.lvEvent.Name = "lvEvent";
            this.lvEvent.Size = new Size(417, 268);
            this.lvEvent.TabIndex = 1;
            this.lvEvent.UseCompatibleStateImageBehavior = false;
            this.lvEvent.View = View.Details;
            this.lvEvent.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvEvent_ItemChecked);
            this.lvEvent.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvEvent_MouseUp);
            this.lvEvent.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.lvEvent_ItemCheck);
            this.lvEvent.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lvEvent_MouseDown);
            // 
            // chSourceHost
            // 
            this.chSourceHost.Text = "Host";
            this.chSourceHost.Width = 202;
            // 
            // chEventLogLevel
            // 
            this.chEventLogLevel.Text = "Event Log Level";
            this.chEventLogLevel.Width = 182;
            // 
            // cmEventSource
            // 
            this.cmEventSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cmEventSource.Items.AddRange(new ToolStripItem[] {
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
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(354, 286);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lvEvent);
            this.panel1.Controls.Add(this.btnPreferences);
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.btnProperties);
            this.panel1.Controls.Add(this.btnApply);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(441, 320);
            this.panel1.TabIndex = 5;
            // 
            // btnPreferences
            // 
            this.btnPreferences.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnPreferences.DialogResult = DialogResult.Cancel;
            this.btnPreferences.Location = new Point(250, 286);
            this.btnPreferences.Name = "btnPreferences";
            this.btnPreferences.Size = new Size(98, 23);
            this.btnPreferences.TabIndex = 4;
            this.btnPreferences.Text = "Preferences..";
            this.btnPreferences.Click += new System.EventHandler(this.btnPreferences_Click);
            // 
            // EventConfigurationFrm
            // 
            this.AutoScaleBaseSize = new Size(6, 14);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(441, 320);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "EventConfigurationFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Event Configuration";
            this.cmEventSource.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		
		/// <summary>
		/// Rebuilds the list from scratch on each call. Each host string is split on '&amp;'. The
		/// first field is the key used to look up the event-source node, and when no node is found
		/// one is created from the first five fields and looked up again. After the loop the whole
		/// event document is saved, so any nodes created here persist.
		/// </summary>
		public void getEventSourceList()
		{
			try
			{
				this.lvEvent.Items.Clear();

				ArrayList oReturnList=weltedex.comm.Common.GetCallManagerAllHost(m_oServerNode);
		
				for(int i=0;i<oReturnList.Count;i++)
				{
					string[] sp=((string)oReturnList[i]).Split('&');
					// Split always yields at least one element, so this test passes even for an
					// empty string. Creating a node reads five fields, so a string such as "a&b"
					// throws on sp[2]; the outer catch then logs it and no further hosts are
					// added.
					if (sp.Length>0)
					{
						XmlNode oXmlNode=m_oFrame.getEventPanel().GetEventSourceXmlNode(sp[0]);
						if (oXmlNode==null)
						{
							m_oFrame.getEventPanel().CreateXmlDeviceNode(
								m_oFrame.getEventPanel().GetEventDocument(),
								sp[0],sp[1],sp[2],sp[3],sp[4]);

							oXmlNode=m_oFrame.getEventPanel().GetEventSourceXmlNode(sp[0]);								
						}
							
						// Skips the host when the node still cannot be found after creation.
						if (oXmlNode!=null)
						{
							XmlAttribute attrIp=(XmlAttribute)oXmlNode.Attributes.GetNamedItem("ip");
							XmlAttribute attrPort=(XmlAttribute)oXmlNode.Attributes.GetNamedItem("port");
							XmlAttribute attrChecked=(XmlAttribute)oXmlNode.Attributes.GetNamedItem("checked");
							bool bIsChecked=false;
							// Any value other than exactly "enable" leaves the row unchecked.
							if (attrChecked.Value.CompareTo("enable")==0)
								bIsChecked=true;

							int iEventLogLevel=0;
							
							if (oXmlNode.HasChildNodes)
							{
								for (int j=0;j<oXmlNode.ChildNodes.Count;j++)
								{
									XmlNode oChildNode=oXmlNode.ChildNodes[j];

									if (oChildNode.Name.CompareTo("eventloglevel")==0)
									{
										// Only the first eventloglevel child counts, and a node
										// without one shows level 0. Non-numeric text throws and
										// ends the fill through the outer catch.
										iEventLogLevel=int.Parse(oChildNode.InnerText);
										break;
									}
								}
							}

							string[] listViewItem={
													attrIp.Value,
													CSyslog.GetEventLogLevelString(iEventLogLevel)
												 };

							// The ip value becomes the item key that IsCmHost matches against. The
							// node itself is kept as ObjectItem, so later edits go into the shared
							// document.
							SourceItem item=new SourceItem(
												listViewItem,attrIp.Value,oXmlNode);
							item.Checked=bIsChecked;
							
							this.lvEvent.Items.Add(item);
						}  //if (oXmlNode!=null)
					}
				}  //for(int i=0;i<oReturnList.Count;i++)

				m_oFrame.getEventPanel().GetEventDocument().Save(Common.EVENT_SOURCE_FILENAME);
			}
			catch(Exception xe)
			{                
				// Failures are only logged; rows added before the failure stay in the list and the
				// document is not saved.
				DebugView.Debug.println(xe.StackTrace.ToString());
			}
		}  //public void getEventSourceList()

		/// <summary>
		/// Returns true at the first row whose Key compares equal to sHost; an empty list gives
		/// false.
		/// </summary>
		public bool IsCmHost(string sHost)
		{
			for(int i=0;i<this.lvEvent.Items.Count;i++)
			{
				SourceItem item=(SourceItem)this.lvEvent.Items[i];
				
				if (item.Key.CompareTo(sHost)==0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Shared handler for the Properties button and the context menu item. It opens the
		/// properties dialog modally on the selected row's node, with this form as owner, and does
		/// nothing when no row is selected.
		/// </summary>
		private void lvEvent_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.lvEvent.SelectedItems.Count>0)
			{
				SourceItem oSourceItem=(SourceItem)this.lvEvent.SelectedItems[0];

				EventSourcePropertiesFrm frm=new EventSourcePropertiesFrm(this,(XmlNode)oSourceItem.ObjectItem,m_oServerNode);
				frm.ShowDialog(this);
			}
		}

		private void lvEvent_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			SourceItem item=(SourceItem)this.lvEvent.Items[e.Index];

			// the silly GetItemCheck doesn't work here, because at this
			// point the item hasn't been checked or unchecked yet.
			XmlNode oXmlNode=(XmlNode)item.ObjectItem;
			// Relies on every row's node carrying a checked attribute, the same one
			// getEventSourceList reads.
			XmlAttribute attrChecked=(XmlAttribute)oXmlNode.Attributes.GetNamedItem("checked");
			// The new state is the inverse of e.CurrentValue: a row that is Checked now becomes
			// "disable", anything else becomes "enable". The shared node changes at once, before
			// Apply is pressed.
			if (e.CurrentValue==CheckState.Checked)
				attrChecked.Value="disable";
			else
				attrChecked.Value="enable";
		}

		/// <summary>
		/// Properties is enabled only when the press lands on a row. A right press sets the context
		/// menu item the same way, so the menu's item matches whether a row was hit.
		/// </summary>
		private void lvEvent_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SourceItem item = (SourceItem)this.lvEvent.GetItemAt(e.X, e.Y);

			if (e.Button == MouseButtons.Right)
			{
				if (item != null)
					this.miProperties.Enabled = true;
				else
					this.miProperties.Enabled = false;
			}

			if (item != null)
				this.btnProperties.Enabled = true;
			else
				this.btnProperties.Enabled = false;
		}

		/// <summary>
		/// For each node in the event panel's selected-device list, opens a CSocketMgr to the
		/// node's ip and port. It sends a command removing this machine's local address and
		/// SMM_EVENT_PORT as a logging host, then a write command. Null entries are skipped. The
		/// first failing device ends the loop and its exception reaches the caller; otherwise the
		/// result is true.
		/// </summary>
		private bool sendCmRemoveEventLogging()
		{
			CSocketMgr oCmSocket=null;

			try
			{
				
				ArrayList oSelectCmDeviceList=m_oFrame.getEventPanel().GetSelectedDeviceList();

				for(int i=0;i<oSelectCmDeviceList.Count;i++)
				{
					XmlNode oDeviceInfoNode=(XmlNode)oSelectCmDeviceList[i];					
	
					if (oDeviceInfoNode!=null)
					{						
						XmlAttribute attrIp=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("ip");
						XmlAttribute attrPort=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("port");	
						XmlAttribute attrHttpId=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.id");
						XmlAttribute attrHttpPwd=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.pwd");
						XmlAttribute attrAuth=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.auth");

						// Built-in defaults are used when the node has no http.id or http.pwd
						// attribute.
						string sHttpId="root";
						string sHttpPwd="router";
						bool bHttpAuth=true;
						
						// Auth stays on unless http.auth is exactly "FALSE"; a missing attribute
						// keeps it on.
						if (attrAuth!=null)
						{
							if (attrAuth.Value.CompareTo("FALSE")==0)
								bHttpAuth=false;
						}


						if (attrHttpId!=null)
							sHttpId=attrHttpId.Value;
						if (attrHttpPwd!=null)
							sHttpPwd=attrHttpPwd.Value;
					
						try
						{					
							oCmSocket=new CSocketMgr(attrIp.Value,int.Parse(attrPort.Value),1024,3000,bHttpAuth,sHttpId,sHttpPwd);

							//Remove existing logging
							string sLocalHost=weltedex.comm.Common.GetLocalHost();

							// An IPv6 local address uses the ipv6 form of the command; every other
							// result uses the ip form.
							if (weltedex.comm.Common.IsValidIPAddress(sLocalHost)==Common.IP_IPv6)
								oCmSocket.SendTcpCli("/configure/no/logging/host/server/ipv6/"+sLocalHost+
									"/"+weltedex.comm.Common.SMM_EVENT_PORT);
							else
								oCmSocket.SendTcpCli("/configure/no/logging/host/server/ip/"+sLocalHost+
									"/"+weltedex.comm.Common.SMM_EVENT_PORT);

							oCmSocket.SendTcpCli("/configure/write/");
						}
						catch(Exception xe)
						{
							throw xe;
						}
						finally
						{
							// Disposes the socket after each device, whether or not its commands
							// succeeded.
							if(oCmSocket!=null)
							{
								oCmSocket.Dispose();
							}
						}
					}


				}  //for
			}
			catch(Exception xe)
			{
				throw xe;
			}	

			return true;
		}

		/// <summary>
		/// Pushes one node's settings to its host over a single CSocketMgr session, and the checked
		/// attribute picks the path. "enable" sets the event level, registers this machine's
		/// address and SMM_EVENT_PORT as a logging host, and turns logging and the logger on. It
		/// then clears all categories and re-adds one per eventprofile facility that has a value.
		/// Any other value only removes the logging host. Exceptions are logged and rethrown, and
		/// the socket is disposed either way.
		/// </summary>
		private bool sendCmEventLogging(XmlNode oDeviceInfoNode)
		{			
			int iLogLevel=0;
			string asFacility="";
			ArrayList oArrayCmFacility=new ArrayList ();			

			CSocketMgr oCmSocket=null;

			try
			{
				XmlAttribute attrIp=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("ip");
				XmlAttribute attrPort=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("port");	
				XmlAttribute attrHttpId=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.id");
				XmlAttribute attrHttpPwd=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.pwd");
				XmlAttribute attrAuth=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("http.auth");
				XmlAttribute attrChecked=(XmlAttribute)oDeviceInfoNode.Attributes.GetNamedItem("checked");

				string sHttpId="root";
				string sHttpPwd="router";
				bool bHttpAuth=false;

				// Despite its name, bHttpAuth holds whether the source is checked and only chooses
				// the branch below; connection auth comes from bIsUserEnd.
				if (attrChecked.Value.CompareTo("enable")==0)
					bHttpAuth=true;

				if (attrHttpId!=null)
					sHttpId=attrHttpId.Value;
				if (attrHttpPwd!=null)
					sHttpPwd=attrHttpPwd.Value;

				if (oDeviceInfoNode.HasChildNodes)
				{
					for(int i=0;i<oDeviceInfoNode.ChildNodes.Count;i++)
					{
						XmlNode oChildNode=oDeviceInfoNode.ChildNodes[i];

						if (oChildNode.Name.CompareTo("eventprofile")==0)
						{
							string sEventProfile=oChildNode.InnerText;

							// The profile text is parsed as '&'-separated pairs, and each fixed
							// facility code is looked up with '=' as the separator. The result is
							// stored with its code in this fixed order even when empty, and the
							// sending loop later skips entries whose text is empty. A second
							// eventprofile child would append another full set.
							CAttributeTokenizer attrTokenizer=new CAttributeTokenizer(sEventProfile,"&");

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("sscp", "=");
							oArrayCmFacility.Add(new ListObject("sscp", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("ldap", "=");
							oArrayCmFacility.Add(new ListObject("ldap", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("medi", "=");
							oArrayCmFacility.Add(new ListObject("medi", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("xapp", "=");
							oArrayCmFacility.Add(new ListObject("xapp", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("apsr", "=");
							oArrayCmFacility.Add(new ListObject("apsr", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("cctl", "=");
							oArrayCmFacility.Add(new ListObject("cctl", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("comn", "=");
							oArrayCmFacility.Add(new ListObject("comn", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("prot", "=");
							oArrayCmFacility.Add(new ListObject("prot", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("sdpm", "=");
							oArrayCmFacility.Add(new ListObject("sdpm", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("srvc", "=");
							oArrayCmFacility.Add(new ListObject("srvc", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("test", "=");
							oArrayCmFacility.Add(new ListObject("test", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("tefr", "=");
							oArrayCmFacility.Add(new ListObject("tefr", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("user", "=");
							oArrayCmFacility.Add(new ListObject("user", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("util", "=");
							oArrayCmFacility.Add(new ListObject("util", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("xmlp", "=");
							oArrayCmFacility.Add(new ListObject("xmlp", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("xivr", "=");
							oArrayCmFacility.Add(new ListObject("xivr", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("clog", "=");
							oArrayCmFacility.Add(new ListObject("clog", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("pres", "=");
							oArrayCmFacility.Add(new ListObject("pres", asFacility));

							asFacility = "";
							asFacility = attrTokenizer.GetKeyByValue("xcdr", "=");
							oArrayCmFacility.Add(new ListObject("xcdr", asFacility));
						}
						else if (oChildNode.Name.CompareTo("eventloglevel")==0)
						{
							// The last eventloglevel child wins here, because the loop does not
							// stop; getEventSourceList stops at the first.
							iLogLevel=int.Parse(oChildNode.InnerText);
						}
					}
				}

				bool bIsUserEnd = true;

				// Same rule as in sendCmRemoveEventLogging: connection auth is on unless http.auth
				// is exactly "FALSE".
				if (attrAuth != null && attrAuth.Value.CompareTo("FALSE") == 0)
					bIsUserEnd = false;

				oCmSocket = new CSocketMgr(attrIp.Value, int.Parse(attrPort.Value), 1024, 3000,
					bIsUserEnd, sHttpId, sHttpPwd);

				ArrayList oReturnArray=null;

					
				// Unchecked sources only get their logging host removed; no level, category or
				// write commands are sent.
				if (!bHttpAuth)
				{
					string sLocalHost=weltedex.comm.Common.GetLocalHost();

					if (weltedex.comm.Common.IsValidIPAddress(sLocalHost)==weltedex.comm.Common.IP_IPv6)
						oReturnArray=oCmSocket.SendTcpCli(
							"/configure/no/logging/host/server/ipv6/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);
					else
						oReturnArray=oCmSocket.SendTcpCli(
							"/configure/no/logging/host/server/ip/"+sLocalHost+"/"+Common.SMM_EVENT_PORT);								
						
				}
				else
				{
					oReturnArray=oCmSocket.SendTcpCli("/configure/logging/event/"+CSyslog.GetEventLogLevelString(iLogLevel));
					string sLocalHost=weltedex.comm.Common.GetLocalHost();

					if (weltedex.comm.Common.IsValidIPAddress(sLocalHost)==Common.IP_IPv6)
						oReturnArray=oCmSocket.SendTcpCli("/configure/logging/host/server/ipv6/"+sLocalHost+
							"/"+Common.SMM_EVENT_PORT);
					else
						oReturnArray=oCmSocket.SendTcpCli("/configure/logging/host/server/ip/"+
						sLocalHost+"/"+Common.SMM_EVENT_PORT);
					
					oReturnArray=oCmSocket.SendTcpCli("/configure/logging/on");
					oReturnArray=oCmSocket.SendTcpCli("/configure/call-manager/logger/enable");

					// All categories are cleared first, so only facilities with a value in the
					// profile are turned back on. For example, a profile giving values for two
					// facilities leaves every other category off.
					oReturnArray=oCmSocket.SendTcpCli("/configure/no/call-manager/logger/category/all");

					int iSeverity=0;

					for(int j=0;j<oArrayCmFacility.Count;j++)
					{
						ListObject oListObject=(ListObject)oArrayCmFacility[j];

						if (oListObject.ToString().CompareTo("")!=0)
						{
							// A facility value must parse as an integer; "3" sends the category
							// command with GetCmSeverityString(3). Non-numeric text throws, so the
							// remaining commands, including the write, are not sent.
							iSeverity=int.Parse(oListObject.ToString());

							oReturnArray=oCmSocket.SendTcpCli("/configure/call-manager/logger/category/"+oListObject.GetKey()+
								"/"+CSyslog.GetCmSeverityString(iSeverity));

							System.Threading.Thread.Sleep(5);
						}
					}
					
					// A failing write command is ignored, so the earlier configuration commands
					// still end with a true result.
					try
					{
						oCmSocket.SendTcpCli("/configure/write/");
					}
					catch(Exception)
					{
					}
				}
			}
			catch(Exception xe)
			{
				DebugView.Debug.println(xe.ToString());
				throw xe;
			}finally{
				if(oCmSocket!=null){
					oCmSocket.Dispose();
				}
			}

			return true;
		} 
		
		/// <summary>
		/// When the configured source type differs from the one last applied, the old path is torn
		/// down first. For MANAGER the event manager socket is closed; otherwise logging is removed
		/// from the selected devices, with errors only logged. For MANAGER each row's node is then
		/// sent to its own host in turn; for any other type all nodes go in one EventConfMessage to
		/// the event manager socket.
		/// </summary>
		public void apply()
		{
            // Both branches below restore the default cursor in their finally blocks.
            this.Cursor = Cursors.WaitCursor;
			if (Common.EVENT_SOURCE_TYPE!=Common.EVENT_APPLY_SOURCE_TYPE)
			{
				if(Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_TYPE_VALUE.MANAGER)
					this.m_oFrame.getEventPanel().EmSocketClose();
				else
				{
					try
					{
						this.sendCmRemoveEventLogging();
					}
					catch(Exception xe)
					{
						DebugView.Debug.println(xe.ToString());
					}
				}
			}

			// True when any row is checked; it only chooses the wording of the final message.
			bool bToAllChecked=false;

			for(int i=0;i<this.lvEvent.Items.Count;i++)
			{
				SourceItem item=(SourceItem)this.lvEvent.Items[i];
				if (item.Checked)
				{
					bToAllChecked=true;
					break;
				}
			}

			if(Common.EVENT_SOURCE_TYPE == Common.EVENT_SOURCE_TYPE_VALUE.MANAGER)
			{
				string sMgrIp="";
				string sMgrPort="";
				
				try
				{
					for(int i=0;i<this.lvEvent.Items.Count;i++)
					{
						SourceItem item=(SourceItem)this.lvEvent.Items[i];
						
						if (item.ObjectItem!=null)
						{
							XmlAttribute attrIp=(XmlAttribute)((XmlNode)item.ObjectItem).Attributes.GetNamedItem("ip");
							XmlAttribute attrPort=(XmlAttribute)((XmlNode)item.ObjectItem).Attributes.GetNamedItem("port");

							sMgrIp=attrIp.Value;
							sMgrPort=attrPort.Value;

							try
							{
								// A host that throws is reported with its ip and port, and the
								// loop moves on to the next row. The final message appears after
								// the loop whether or not any host failed.
								bool bRet = this.sendCmEventLogging((XmlNode)item.ObjectItem);
								if (!bRet)
									return;
							}
							catch(Exception xe)
							{
								DebugView.Debug.println(xe.StackTrace.ToString());

								MessageBox.Show(
									this, 
									"Can't connect to call-manager on '" + sMgrIp + ":" + sMgrPort + "'\r\n" + xe.Message,
									"Error",
									MessageBoxButtons.OK,
									MessageBoxIcon.Hand);

							}
						}
					}  //for

					if (bToAllChecked)
                        MessageBox.Show(
                            this,
                            "Event configuration set successful!",
                            "Success",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
					else
                        MessageBox.Show(
                            this,
                            "Event configuration set disabled!",
                            "Success",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);

				}
				catch(Exception xe)
				{
					DebugView.Debug.println(xe.StackTrace.ToString());
				}
				finally
				{
					this.Cursor=Cursors.Default;
				}
			}
			else
			{
				try
				{
					// Every row's node is collected, checked or not, so the event manager receives
					// disabled sources too.
					ArrayList oList=new ArrayList ();
					
					for(int i=0;i<this.lvEvent.Items.Count;i++)
					{
						SourceItem item=(SourceItem)this.lvEvent.Items[i];

						if (item.ObjectItem != null)
						{
							oList.Add((XmlNode)item.ObjectItem);
						}
					}

					// The flag is cleared before GetEmSocket(true). If it reads true afterwards,
					// that call is taken to have done the configuration, and only the success
					// message is shown.
					this.m_oFrame.getEventPanel().m_bIsEventConfigRun = false;
					
					CSocketMgr mgrSocket=this.m_oFrame.getEventPanel().GetEmSocket(true);

					if (mgrSocket != null && !this.m_oFrame.getEventPanel().m_bIsEventConfigRun)
					{
                        // The first reply element is a status. "0" means failure, with an optional
                        // second element as the error text. Any other value saves the event
                        // document and reports success. An empty reply shows an error.
                        ArrayList sReturnArray = mgrSocket.EventConfMessage(Common.SMM_EVENT_PORT.ToString(), oList);
                        if (sReturnArray.Count > 0)
                        {
                            if (((string)sReturnArray[0]).CompareTo("0") == 0)
                            {
                                if (sReturnArray.Count > 1)
                                    MessageBox.Show(this, (string)sReturnArray[1], "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            else
                            {
                                XmlDocument xmlDoc = this.m_oFrame.getEventPanel().GetEventDocument();
                                xmlDoc.Save(Common.EVENT_SOURCE_FILENAME);

                                if (bToAllChecked)
                                    MessageBox.Show(
                                        this,
                                        "Event configuration set successful!",
                                        "Success",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(
                                        this,
                                        "Event configuration set disabled!",
                                        "Success",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                            }
                        }
                        else
                            MessageBox.Show(
                                this,
                                "Array index is zero!",
                                "Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Hand);
					}
					if (this.m_oFrame.getEventPanel().m_bIsEventConfigRun)
					{
                        MessageBox.Show(
                            this,
                            "Event configuration set successful!",
                            "Success",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
					}

				}
				catch(System.Net.Sockets.SocketException xe)
				{
					DebugView.Debug.println("Code: " + xe.ErrorCode.ToString() + " " + xe.StackTrace.ToString());

					// 10048 is the Winsock address-in-use error, which is reported here as the
					// listen port being taken.
					if(xe.ErrorCode == 10048)
                        MessageBox.Show(
                            this,
                            "Data listen Port[" + Common.SMM_EVENT_PORT + "] already in use!",
                            "Error",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
					else
						MessageBox.Show(
							this, 
                            "Can't connect to Event manager on '" + Common.EM_HOST + ":" + Common.EM_CTRL_PORT + "'\r\n" + xe.Message,
                            "Error", 
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand);
				}
				catch(Exception xe)
				{
					DebugView.Debug.println(xe.StackTrace.ToString());

					// The inner exception's message is preferred when there is one.
					string sMsg="";
					if(xe.InnerException != null)
						sMsg=xe.InnerException.Message;
					else
						sMsg=xe.Message;

					// Yes clears the flag and asks GetEmSocket(true) for a socket again. The
					// configuration itself is not resent here, so reaching the event manager needs
					// another Apply.
					if (MessageBox.Show(
							this, 
							sMsg+"\r\n\r\nDo you want to re-connection the Event manager?",
                            "Re-connection", 
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Hand)==DialogResult.Yes)
					{
						try
						{
							this.Cursor=Cursors.WaitCursor;

							this.m_oFrame.getEventPanel().m_bIsEventConfigRun = false;

							this.m_oFrame.getEventPanel().GetEmSocket(true);
                            MessageBox.Show(
                                this,
                                "Re-connection ok!",
                                "Success",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
						}
						catch(Exception xe2)
						{
							MessageBox.Show(
								this, 
                                "Can't connect to Event manager on '" + Common.EM_HOST + ":" + Common.EM_CTRL_PORT + "'\r\n" + xe2.Message,
								"Error",
								MessageBoxButtons.OK,
								MessageBoxIcon.Hand);
						}
					}
					
				}
				finally
				{
					this.Cursor=Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Apply button handler; apply is public, so other code can run the same steps directly.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			apply();
		}

		/// <summary>
		/// Enables Apply whenever the list has at least one row, regardless of bApplyCheck, and
		/// disables it for an empty list.
		/// </summary>
		public void SetSourceTypeEnable()
		{
			if (this.lvEvent.Items.Count>0)
				this.btnApply.Enabled=true;
			else
				this.btnApply.Enabled=false;
		}
		
		/// <summary>
		/// Check changes enable Apply only after bApplyCheck is set; this handler never disables
		/// it.
		/// </summary>
		private void lvEvent_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			if (bApplyCheck)
				this.btnApply.Enabled = true;
		}

		/// <summary>
		/// Any mouse-up in the list, even outside a row, sets bApplyCheck. Only ApplyChecked can
		/// clear it again.
		/// </summary>
		private void lvEvent_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bApplyCheck = true;
		}
        
		/// <summary>
		/// Lets callers turn on or off the check-to-enable-Apply behaviour of lvEvent_ItemChecked.
		/// </summary>
		public bool ApplyChecked
		{
			set
			{
				bApplyCheck = value;
			}
			get
			{
				return bApplyCheck;
			}
		}

		/// <summary>
		/// Opens the configuration dialog built on Common.Main, switched to its event tab, as a
		/// modal child of this form. The button's DialogResult is Cancel, so when this form is
		/// itself shown modally, clicking it also closes this form.
		/// </summary>
		private void btnPreferences_Click(object sender, System.EventArgs e)
		{
			weltedex.ui.config.ConfigurationFrm oConfigFrm=new weltedex.ui.config.ConfigurationFrm(weltedex.comm.Common.Main);

			oConfigFrm.changeFocusEventTabPage();
			oConfigFrm.ShowDialog(this);
		}

		/// <summary>
		/// Also reached through Escape, since btnClose is the form's CancelButton.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

	}	


}
