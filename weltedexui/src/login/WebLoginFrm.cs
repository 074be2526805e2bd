/*
 * Shows a login panel for a web-launched session. The host comes from the caller, and the username
 * and port are prefilled from the first ldap-server entry of the LDAP servers XML file. The
 * constructor first builds a hidden MainFrm inside the parent, so a later successful connect only
 * has to swap the two controls. On OK or Enter, btnOk_Click writes host, id, password and port
 * back into the in-memory m_oDsDocument, saves it, builds a MenuNode holding a DServer and asks
 * MainFrm to connect. m_oDsDocument is the state shared by loading and saving, so loadConnectInfo
 * must run before any login.
 */
using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.share;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace weltedex.ui.login
{
	/// <summary>
	/// 網頁模式登入
	/// </summary>
	public partial class WebLoginFrm : UserControl
	{
		/// <summary>
		/// 網頁傳來的 SIP Server IP
		/// </summary>
		private string m_sHost = "";
		
		/// <summary>
		/// 網頁傳來的 SIP Server Port 
		/// </summary>
		private string m_sPort = "389";
		
		/// <summary>
		/// 登入SIP Server後的DsNode
		/// </summary>
		private MenuNode m_oDsNode = null;
		
		/// <summary>
		/// 內含MainMenu, ContextMenu, MdiForm, StatusForm的主要UI
		/// </summary>
		private MainFrm frmMainFrm=null;
		
		/// <summary>
		/// 視窗執行檔本體， Main 時傳入
		/// </summary>
		private Control m_oParent=null;
		
		/// <summary>
		/// 暫用，紀錄最後修改的 Ldap info
		/// </summary>
		private XmlDocument m_oDsDocument = new XmlDocument();

		public WebLoginFrm(Control oParent,string sHost)
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			//所有的image 載入
			initImage();
			
			// m_oParent has to be set before initSmmPage, because that method adds the hidden
			// MainFrm to this parent's controls.
			m_oParent = oParent;
			m_sHost = sHost;
			
			initSmmPage();//初始化 SMM
			
			//載入登入資訊
			loadConnectInfo();
			
			// Centres the panel once at start; later size changes go through WebLoginFrm_Resize.
			updateLoginPos();
			
			tbPwd.Focus();
		}

		/// <summary>
		/// 初始化 SMM
		/// </summary>
		private void initSmmPage()
		{
			//先載入 DierectroyIni 給聯絡人群組功能用
			LocalLoginFrm.LoadDirectoryIniData();
			
			frmMainFrm = new MainFrm();
			frmMainFrm.BackColor = System.Drawing.SystemColors.Control;
			frmMainFrm.Cursor = System.Windows.Forms.Cursors.Default;
			frmMainFrm.Dock = System.Windows.Forms.DockStyle.None;
			frmMainFrm.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			frmMainFrm.Location = new System.Drawing.Point(0, 0);
			frmMainFrm.Name = "mainFrm";
			frmMainFrm.Size = new System.Drawing.Size(868, 547);
			frmMainFrm.TabIndex = 0;
			// MainFrm stays hidden until btnOk_Click sees a connected DServer.
			frmMainFrm.Visible = false;
			
			frmMainFrm.enableLogout();
			m_oParent.Controls.Add(frmMainFrm);
		}

		/// <summary>
		/// 載入預設值
		/// </summary>
		private void loadConnectInfo()
		{
			// When the file is missing the document stays empty, so nothing is prefilled and the
			// port keeps its default of 389.
			if (System.IO.File.Exists(Common.LDAP_SERVERS_FILENAME))
			{
				m_oDsDocument.XmlResolver = null;
				m_oDsDocument.Load(Common.LDAP_SERVERS_FILENAME);
			}
			XmlNodeList nodes = m_oDsDocument.GetElementsByTagName("ldap-server");
			// Only the first ldap-server element is read, and only its username and port; the host
			// always comes from the constructor argument instead.
			if (nodes.Count>0) 
			{
				XmlNode node = nodes[0];
				System.Collections.IEnumerator ienum = node.ChildNodes.GetEnumerator();
				while(ienum.MoveNext())
				{
					XmlNode subNode = (XmlNode) ienum.Current;
					
					switch(subNode.Name)
					{
						case "username":
							tbId.Text =  subNode.InnerText;
							tbPwd.Focus();
							break;
						case "port":
							m_sPort = subNode.InnerText;
							break;
						default:
							break;
					}
				}
			}
			
			
		}

		/// <summary>
		/// 讓使用者看的登入畫面保持置中
		/// </summary>
		private void updateLoginPos()
		{
			int w = pnlLogin.Width /2;
			int h = pnlLogin.Height/2;
			
			// With the designer sizes, a 1012x661 panel in a 1050x691 control gives w=506, h=330,
			// x=525-506=19, y=345-330=15; a control smaller than the panel gives negative offsets.
			int x = this.Width/2 - w;
			int y = this.Height/2 - h;
			pnlLogin.Top = y;
			pnlLogin.Left = x;
		}
		
		public MenuNode ServerNode
		{
			get{ return m_oDsNode; }
		}

		public string LdapPort{
			get { return m_sPort;}
			set { m_sPort = value;}
		}
		
		public void login(string sId, string sPwd, string sPort)
		{
			tbId.Text = sId;
			tbPwd.Text = sPwd;
			m_sPort = sPort;
			// Goes down the same path as the OK button and returns nothing; the outcome shows only
			// through ServerNode and whether MainFrm becomes visible.
			btnOk_Click(btnOk, null);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			XmlNodeList nodes = m_oDsDocument.GetElementsByTagName("ldap-server");
			// Only child elements that already exist are overwritten; a missing ip or password
			// element is not added.
			if (nodes.Count>0) 
			{
				XmlNode node = nodes[0];
				System.Collections.IEnumerator ienum = node.ChildNodes.GetEnumerator();
				while(ienum.MoveNext())
				{
					XmlNode subNode = (XmlNode) ienum.Current;
					
					switch(subNode.Name)
					{
						case "ip":
							subNode.InnerText = m_sHost;
							break;
						case "username":
							subNode.InnerText = tbId.Text;
							break;
						case "password":
							subNode.InnerText = tbPwd.Text;
							break;
						case "port":
							subNode.InnerText = m_sPort;
							break;
						default:
							break;
					}
				}
			}
			else
			{
				XmlNode node =m_oDsDocument.CreateElement("ldap-server");
				XmlAttribute attr = m_oDsDocument.CreateAttribute("id");
				attr.Value ="1";
				node.Attributes.Append(attr);
				
				XmlNode nameNode = m_oDsDocument.CreateElement("name");
				XmlNode ipNode = m_oDsDocument.CreateElement("ip");
				XmlNode portNode = m_oDsDocument.CreateElement("port");
				XmlNode userIdNode = m_oDsDocument.CreateElement("username");
				XmlNode passwordNode = m_oDsDocument.CreateElement("password");
				XmlNode timeoutNode = m_oDsDocument.CreateElement("timeout");
				
				nameNode.InnerText ="PBX";
				ipNode.InnerText= m_sHost;
				portNode.InnerText = m_sPort;
				userIdNode.InnerText =tbId.Text;
				passwordNode.InnerText = tbPwd.Text;
				timeoutNode.InnerText ="30";
				
				node.AppendChild(nameNode);
				node.AppendChild(ipNode);
				node.AppendChild(portNode);
				node.AppendChild(userIdNode);
				node.AppendChild(passwordNode);
				node.AppendChild(timeoutNode);
				
				XmlNode smmNode = null;
				// A new empty document gets an smm root; otherwise the new entry is appended under
				// the document's first child.
				if (m_oDsDocument.ChildNodes.Count == 0)
				{
					smmNode = m_oDsDocument.CreateElement("smm");
					m_oDsDocument.AppendChild(smmNode);
				}
				else
				{
					smmNode = m_oDsDocument.FirstChild;
				}
				smmNode.AppendChild(node);
			}
				
			try
			{
				// Saving comes before connecting, so the entered values reach the file even when
				// the connection fails.
				m_oDsDocument.Save(Common.LDAP_SERVERS_FILENAME);
				
				//連線 LDAP Server
				m_oDsNode = new MenuNode();
				m_oDsNode.Id ="1";
				m_oDsNode.SelectedImageIndex = 79;
				m_oDsNode.ImageIndex = 79;
				m_oDsNode.ForeColor = System.Drawing.Color.Brown;
				m_oDsNode.SetNodeType(11);
				m_oDsNode.DS = new DServer();
				m_oDsNode.Forms = new DsForm();
				// ServerNode returns this node from here on, even if the connect below fails;
				// int.Parse throws on a non-numeric port, which the catch shows in an error box.
				m_oDsNode.NodeText = "PBX (" + m_sHost + ":" + m_sPort + ")";
				((DServer) m_oDsNode.DS).Host = m_sHost;
				((DServer) m_oDsNode.DS).Port = int.Parse(m_sPort);
				((DServer) m_oDsNode.DS).UserId = tbId.Text;
				((DServer) m_oDsNode.DS).Password = tbPwd.Text;
				((DServer) m_oDsNode.DS).Timeout = 30;
				
				// If the DServer does not report itself connected afterwards, the login panel
				// stays and no message is shown.
				frmMainFrm.connectDS(m_oDsNode);
				
				//如果成功連上 LDAP
				if(((DServer) m_oDsNode.DS).IsConnected())
				{
					frmMainFrm.setDsMenuNode(m_oDsNode);
					// Removing this control and docking MainFrm to fill the parent replaces the
					// login screen with the main UI.
					m_oParent.Controls.Remove(this);
                    frmMainFrm.Dock = DockStyle.Fill;
					frmMainFrm.Visible = true;
					
				}
			}
			catch(Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this,ex.Message,"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally{
				// Restores the cursor on every path, including a thrown exception.
				this.Cursor = System.Windows.Forms.Cursors.Default;
			}
			
			
		}

		private void WebLoginFrm_Resize(object sender, EventArgs e)
		{
		   updateLoginPos();
		}

		private void btnSetting_Click(object sender, EventArgs e)
		{
			WebLoginSettingFrm frm = new WebLoginSettingFrm(this);
			frm.ShowDialog(this);
		}

		private void tbId_KeyDown(object sender, KeyEventArgs e)
		{
			// Both text boxes use this handler, so Enter in either field submits the login.
			if (e.KeyData == Keys.Return)
			{
				btnOk_Click(btnOk,null);
			}
		}
	}
}
