/*
 * Displays the active calls of the call managers that belong to one server node. The constructor
 * turns the node's connection settings into a list of host entries, then builds one tab with an
 * ActiveCallPanel and one status bar panel per entry, next to a shared "All Active Call" table.
 * Public methods let other code find, flag, prune and remove rows of that shared table by host,
 * and switch a status panel's icon. The table's context menu drops the selected call through an
 * HTTP socket manager that uses the row host's stored port and credentials, and removes the row
 * only when the drop succeeds.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Resources;

namespace weltedex.ui.tools
{
	/// <summary>
	/// frmActiveCall의 요약 설명입니다.
	/// </summary>
	public class ActiveCallFrm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu m_cmActiveCall;
        private System.Windows.Forms.MenuItem miDropActiveCall;
		public System.Windows.Forms.StatusBar sbActiveCall;
		private System.Windows.Forms.StatusBarPanel disconnect;
		private System.Windows.Forms.StatusBarPanel connect;
		private System.Windows.Forms.TabControl tcActiveCall;
		private System.Windows.Forms.TabPage tpAll;
		private XPTable.Models.TableModel tModel;
		private XPTable.Models.ColumnModel cModel;
		private XPTable.Models.ImageColumn icHost;
		private XPTable.Models.TextColumn tcCallId;
		private XPTable.Models.TextColumn tcTime;
		private XPTable.Models.TextColumn tcDuration;
		private XPTable.Models.TextColumn tcCallingPartyName;
		private weltedex.share.control.CTable taAllActiveCall;
		private XPTable.Models.ImageColumn icCallingNumber;
		private XPTable.Models.ImageColumn icCalledNumber;
		private XPTable.Models.TextColumn tcCalledPartyName;

		/// <summary>
		/// Server node whose call managers this form shows; the constructor takes the window title
		/// from it, and the Closed handler reports back to it.
		/// </summary>
		private weltedex.share.MenuNode m_oServerNode = null;

		/// <summary>
		/// One ListObject per call manager, in the order the factory returns them: the key is the
		/// host, the second argument is the HTTP port as text, and the data packs id, password and
		/// auth string joined by '&amp;'. Tab i and status panel i both come from entry i.
		/// </summary>
		private ArrayList m_oCmList = null;

        /// <summary>
        /// Used at run time to reload the connect and disconnect icons for the status bar panels
        /// built in code.
        /// </summary>
        private System.Resources.ResourceManager m_oResources = new System.Resources.ResourceManager(typeof(ActiveCallFrm));
		
		//************************************************************************************************************************
		// 생성자
		//************************************************************************************************************************
		public ActiveCallFrm(weltedex.share.MenuNode oServerNode)
		{
			// Stored before anything else because the title step at the end of the constructor
			// reads it.
			m_oServerNode = oServerNode;

			// Must run before the renderer and font lines, which use taAllActiveCall created here.
			InitializeComponent();

			XPTable.Renderers.GradientHeaderRenderer oRenderer = new XPTable.Renderers.GradientHeaderRenderer();
			taAllActiveCall.HeaderRenderer = oRenderer;
			oRenderer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);
			taAllActiveCall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8);

			// The list must be filled before InitCmTabPanel and InitCmStatusBar, which both
			// iterate it.
			m_oCmList = new ArrayList();
			foreach (weltedex.comm.ConnectInfo oCm in weltedex.comm.CmDataFactory.getDefCmConnectInfos(oServerNode))
				m_oCmList.Add(new weltedex.share.ListObject(oCm.Host, oCm.HttpPort.ToString(), oCm.HttpId + "&" + oCm.HttpPassword + "&" + oCm.HttpAuthString));
			
			InitCmTabPanel();
			InitCmStatusBar();

			// Appends the node text up to its last '(', so "Main (3)" gives the title "Active Call
			// - Main ".
			this.Text += " - " + m_oServerNode.Text.Substring(0, m_oServerNode.Text.LastIndexOf('('));
		}

		//************************************************************************************************************************
		// 소멸자
		//************************************************************************************************************************

		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases the designer's component container.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ActiveCallFrm));
            this.m_cmActiveCall = new System.Windows.Forms.ContextMenu();
            this.miDropActiveCall = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.sbActiveCall = new System.Windows.Forms.StatusBar();
            this.disconnect = new System.Windows.Forms.StatusBarPanel();
            this.connect = new System.Windows.Forms.StatusBarPanel();
            this.tcActiveCall = new System.Windows.Forms.TabControl();
            this.tpAll = new System.Windows.Forms.TabPage();
            this.taAllActiveCall = new weltedex.share.control.CTable();
            this.cModel = new XPTable.Models.ColumnModel();
            this.icHost = new XPTable.Models.ImageColumn();
            this.tcCallId = new XPTable.Models.TextColumn();
            this.tcTime = new XPTable.Models.TextColumn();
            this.tcDuration = new XPTable.Models.TextColumn();
            this.icCallingNumber = new XPTable.Models.ImageColumn();
            this.tcCallingPartyName = new XPTable.Models.TextColumn();
            this.icCalledNumber = new XPTable.Models.ImageColumn();
            this.tcCalledPartyName = new XPTable.Models.TextColumn();
            this.tModel = new XPTable.Models.TableModel();
            ((System.ComponentModel.ISupportInitialize)(this.disconnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.connect)).BeginInit();
            this.tcActiveCall.SuspendLayout();
            this.tpAll.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.taAllActiveCall)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cmActiveCall
            // 
            this.m_cmActiveCall.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miDropActiveCall});
            // 
            // miDropActiveCall
            // 
            this.miDropActiveCall.Index = 0;
            this.miDropActiveCall.Text = "Drop Active Call";
            this.miDropActiveCall.Click += new System.EventHandler(this.miDropActiveCall_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // sbActiveCall
            // 
            this.sbActiveCall.Location = new System.Drawing.Point(0, 349);
            this.sbActiveCall.Name = "sbActiveCall";
            this.sbActiveCall.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.disconnect,
            this.connect});
            this.sbActiveCall.ShowPanels = true;
            this.sbActiveCall.Size = new System.Drawing.Size(840, 24);
            this.sbActiveCall.TabIndex = 1;
            // 
            // disconnect
            // 
            this.disconnect.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
            this.disconnect.Icon = ((System.Drawing.Icon)(resources.GetObject("disconnect.Icon")));
            this.disconnect.Text = "disconnect";
            this.disconnect.Width = 99;
            // 
            // connect
            // 
            this.connect.Icon = ((System.Drawing.Icon)(resources.GetObject("connect.Icon")));
            this.connect.Text = "connect";
            // 
            // tcActiveCall
            // 
            this.tcActiveCall.Controls.Add(this.tpAll);
            this.tcActiveCall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcActiveCall.ImageList = this.imageList1;
            this.tcActiveCall.Location = new System.Drawing.Point(0, 0);
            this.tcActiveCall.Name = "tcActiveCall";
            this.tcActiveCall.SelectedIndex = 0;
            this.tcActiveCall.Size = new System.Drawing.Size(840, 349);
            this.tcActiveCall.TabIndex = 2;
            // 
            // tpAll
            // 
            this.tpAll.Controls.Add(this.taAllActiveCall);
            this.tpAll.ImageIndex = 2;
            this.tpAll.Location = new System.Drawing.Point(4, 23);
            this.tpAll.Name = "tpAll";
            this.tpAll.Size = new System.Drawing.Size(832, 322);
            this.tpAll.TabIndex = 0;
            this.tpAll.Text = "All Active Call";
            // 
            // taAllActiveCall
            // 
            this.taAllActiveCall.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.taAllActiveCall.ColumnModel = this.cModel;
            this.taAllActiveCall.ContextMenu = this.m_cmActiveCall;
            this.taAllActiveCall.Dock = System.Windows.Forms.DockStyle.Fill;
            this.taAllActiveCall.Font = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.taAllActiveCall.FullRowSelect = true;
            this.taAllActiveCall.GridLines = XPTable.Models.GridLines.Both;
            this.taAllActiveCall.GridLineStyle = XPTable.Models.GridLineStyle.Solid;
            this.taAllActiveCall.HeaderFont = new System.Drawing.Font("굴림", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.taAllActiveCall.Location = new System.Drawing.Point(0, 0);
            this.taAllActiveCall.Name = "taAllActiveCall";
            this.taAllActiveCall.NoItemsText = "";
            this.taAllActiveCall.SelectionBackColor = System.Drawing.Color.LightYellow;
            this.taAllActiveCall.SelectionForeColor = System.Drawing.Color.Black;
            this.taAllActiveCall.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.taAllActiveCall.Size = new System.Drawing.Size(832, 322);
            this.taAllActiveCall.TabIndex = 4;
            this.taAllActiveCall.TableModel = this.tModel;
            this.taAllActiveCall.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.taAllActiveCall_SelectionChanged);
            this.taAllActiveCall.MouseMove += new System.Windows.Forms.MouseEventHandler(this.taAllActiveCall_MouseMove);
            this.taAllActiveCall.MouseDown += new System.Windows.Forms.MouseEventHandler(this.taAllActiveCall_MouseDown);
            // 
            // cModel
            // 
            this.cModel.Columns.AddRange(new XPTable.Models.Column[] {
            this.icHost,
            this.tcCallId,
            this.tcTime,
            this.tcDuration,
            this.icCallingNumber,
            this.tcCallingPartyName,
            this.icCalledNumber,
            this.tcCalledPartyName});
            this.cModel.HeaderHeight = 18;
            // 
            // icHost
            // 
            this.icHost.Text = "Call Manager";
            this.icHost.Width = 120;
            // 
            // tcCallId
            // 
            this.tcCallId.Editable = false;
            this.tcCallId.Text = "Call ID";
            this.tcCallId.Width = 50;
            // 
            // tcTime
            // 
            this.tcTime.Editable = false;
            this.tcTime.Text = "Established Time";
            this.tcTime.Width = 100;
            // 
            // tcDuration
            // 
            this.tcDuration.Editable = false;
            this.tcDuration.Text = "Duration (sec)";
            this.tcDuration.Width = 80;
            // 
            // icCallingNumber
            // 
            this.icCallingNumber.Text = "Calling Party Number";
            this.icCallingNumber.Width = 100;
            // 
            // tcCallingPartyName
            // 
            this.tcCallingPartyName.Editable = false;
            this.tcCallingPartyName.Text = "Calling Party Name";
            this.tcCallingPartyName.Width = 120;
            // 
            // icCalledNumber
            // 
            this.icCalledNumber.Text = "Called Party Number";
            this.icCalledNumber.Width = 100;
            // 
            // tcCalledPartyName
            // 
            this.tcCalledPartyName.Editable = false;
            this.tcCalledPartyName.Text = "Called Party Name";
            this.tcCalledPartyName.Width = 120;
            // 
            // ActiveCallFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(840, 373);
            this.Controls.Add(this.tcActiveCall);
            this.Controls.Add(this.sbActiveCall);
            this.Name = "ActiveCallFrm";
            this.Text = "Active Call";
            this.Closed += new System.EventHandler(this.ActiveCallFrm_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.disconnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.connect)).EndInit();
            this.tcActiveCall.ResumeLayout(false);
            this.tpAll.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.taAllActiveCall)).EndInit();
            this.ResumeLayout(false);

		}

		//******************************************************************************************
		// 폼 닫기 이벤트 처리
		//******************************************************************************************
		private void ActiveCallFrm_Closed(object sender, System.EventArgs e)
		{
			// A form built without a server node skips the notification.
			if(m_oServerNode != null)
			{
				((weltedex.comm.DsForm)m_oServerNode.Forms).RemoveActiveCallFrm();
			}
		}

		//************************************************************************************************************************
		// 각 call manager별 tab 생성
		//************************************************************************************************************************
		private void InitCmTabPanel()
		{
			// Call Manager DTU별 Tab Panel 생성
			for(int i = 0; i < m_oCmList.Count; i++)
			{
				// Each pass builds one tab and one ActiveCallPanel for this call manager entry;
				// they are added after the designer's "All" tab, so that tab stays first.
				weltedex.share.ListObject o = (weltedex.share.ListObject)m_oCmList[i];
	
				// TabPage창을 만들고 각 DTU이름으로 된 tab 생성
				System.Windows.Forms.TabPage tpCm = new System.Windows.Forms.TabPage(o.GetKey());

				// The tab gets image 0 from imageList1, while the "All" tab uses image 2.
				tpCm.Location = new System.Drawing.Point(4, 21);
				tpCm.Name = "oTab" + i;
				tpCm.Size = new System.Drawing.Size(848, 348);
				tpCm.TabIndex = i;
				tpCm.ImageIndex = 0;

				// Splitting the packed data gives id, password and auth string; sArray[2] relies
				// on the three-field packing done in the constructor.
				string sData = o.GetData();
				string[] sArray = sData.Split('&');

				// The panel gets this form, the host, the port parsed from the entry's string
				// form, and the three credential fields.
				ActiveCallPanel oPanel = new ActiveCallPanel(
					this, o.GetKey(), int.Parse(o.ToString()), sArray[0], sArray[1], sArray[2]);
				// 
				// panel0
				// 
				oPanel.Dock = System.Windows.Forms.DockStyle.Fill;
				oPanel.Location = new System.Drawing.Point(0, 0);
				oPanel.Name = "oPanel" + i;
				oPanel.Size = new System.Drawing.Size(848, 348);
				// Offset by 20 so the panels' tab order starts after the designer's controls.
				oPanel.TabIndex = 20 + i;

				// panel을 tpPanel에 넣는다
				tpCm.Controls.Add(oPanel);

				// Active Call Tab창에 넣는다
				tcActiveCall.Controls.Add(tpCm);

				// Balances layout for the new tab page before the next iteration.
				tpCm.ResumeLayout(false);
			}//for
		}

		//****************************************************************************************************
		// Status Bar 구성
		//****************************************************************************************************
		private void InitCmStatusBar()
		{
			// Removes the designer's placeholder connect and disconnect panels so the bar holds
			// only one panel per call manager.
			sbActiveCall.Panels.Clear();
			for(int i = 0; i < m_oCmList.Count; i++)
			{
				weltedex.share.ListObject oCm = (weltedex.share.ListObject)m_oCmList[i];

				// Every panel starts with the connect icon and "(Ok)"; SetStatusBarIcon changes
				// the icon later. Panel index matches the m_oCmList index.
				System.Windows.Forms.StatusBarPanel oPanel = new System.Windows.Forms.StatusBarPanel();
				oPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
				oPanel.Icon = ((System.Drawing.Icon)(m_oResources.GetObject("connect.Icon")));
				oPanel.Text = oCm.GetKey() + " (Ok)";

				sbActiveCall.Panels.Add(oPanel);
			}
		}

		//****************************************************************************************************
		// 주어진 port의 접속상태 변경
		//****************************************************************************************************
		public void SetStatusBarIcon(System.Windows.Forms.StatusBarPanel oPanel, bool bStatus)
		{
			// The old icon is disposed before the new one is loaded. If the panel has no icon,
			// Dispose throws, the catch only traces, and the panel keeps no icon.
			try
			{
				oPanel.Icon.Dispose();
				oPanel.Icon = null;

				if(bStatus == true)
				{
					oPanel.Icon = ((System.Drawing.Icon)(m_oResources.GetObject("connect.Icon")));
				}else{
					oPanel.Icon = ((System.Drawing.Icon)(m_oResources.GetObject("disconnect.Icon")));
				}
			}
			catch(Exception e)
			{
				// Written only when the DEBUG_EXCEPTION switch is on.
				Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, e.ToString());
			}
		}
		

		//************************************************************************************************************************
		// 원하는 Host의 Control Port를 얻는다
		//************************************************************************************************************************
		private int GetCmCtrlPort(string sHost)
		{
			// Linear search by exact, case-sensitive host match; the first matching entry wins.
			for(int i = 0; i < m_oCmList.Count; i++)
			{
				weltedex.share.ListObject oCm = (weltedex.share.ListObject)m_oCmList[i];	
				if(oCm.GetKey().CompareTo(sHost) == 0)
				{
					// Parses the entry's string form, which the constructor built from the HTTP
					// port.
					return int.Parse(oCm.ToString());
				}
			}
			
			// A host not in the list falls back to port 80.
			return 80;
		}
		
		//************************************************************************************************************************
		// 원하는 Host의 HTTP_ID를 얻는다
		//************************************************************************************************************************
		private string GetCmHttpId(string sHost)
		{
			for(int i = 0; i < m_oCmList.Count; i++)
			{
				weltedex.share.ListObject oCm = (weltedex.share.ListObject)m_oCmList[i];	
				if(oCm.GetKey().CompareTo(sHost) == 0)
				{
					string sData = oCm.GetData();
					string[] sArray = sData.Split('&');
					// Split always returns at least one element, so a matched host returns its
					// first field, even if that field is empty.
					if(sArray.Length > 0)
					{
						return sArray[0];
					}else{
						return "root";
					}
				}
			}
			
			// A host not in the list gets a fixed default id.
			return "root";
		}
		
		//************************************************************************************************************************
		// 원하는 Host의 HTTP_PWD를 얻는다
		//************************************************************************************************************************
		private string GetCmHttpPwd(string sHost)
		{
			for(int i = 0; i < m_oCmList.Count; i++)
			{
				weltedex.share.ListObject oCm = (weltedex.share.ListObject)m_oCmList[i];	
				if(oCm.GetKey().CompareTo(sHost) == 0)
				{
					string sData = oCm.GetData();
					string[] sArray = sData.Split('&');
					// With the constructor's packing there are always three fields, so the else
					// branch is reached only by entries built some other way.
					if(sArray.Length > 1)
					{
						return sArray[1];
					}else{
						return "router";
					}
				}
			}

			// A host not in the list gets a fixed default password.
			return "router";
		}
		
		//************************************************************************************************************************
		// 원하는 Host의 HTTP_Authentication를 얻는다
		//************************************************************************************************************************
		private bool GetCmHttpAuth(string sHost)
		{
			for(int i = 0; i < m_oCmList.Count; i++)
			{
				weltedex.share.ListObject oCm = (weltedex.share.ListObject)m_oCmList[i];	
				if(oCm.GetKey().CompareTo(sHost) == 0)
				{
					string sData = oCm.GetData();
					string[] sArray = sData.Split('&');
					// Only an auth field exactly equal to "FALSE" turns authentication off;
					// "False", an empty field or an unknown host all yield true.
					if(sArray.Length > 2 && sArray[2].CompareTo("FALSE") == 0)
					{
						return false;
					}else{
						return true;
					}
				}
			}

			return true;
		}

		//************************************************************************************************************************
		// 원하는 ActiveCallLvControl을 반환한다
		//************************************************************************************************************************
		public weltedex.share.control.CTable GetActiveCallLvControl()
		{
			return taAllActiveCall;
		}

		//************************************************************************************************************************
		// 원하는 ActiveCallItem을 반환한다
		//************************************************************************************************************************
		public weltedex.comm.RowItem GetActiveCallItem(string sHost, int nCallId)
		{
            // Column 0 holds the host. The row's Id is parsed as an int, so a non-numeric Id
            // throws. The first row matching both host and call id is returned, or null if none
            // matches.
            for (int i = 0; i < taAllActiveCall.RowCount; i++)
			{
                weltedex.comm.RowItem item = (weltedex.comm.RowItem)taAllActiveCall.TableModel.Rows[i];

                if (item != null && item.Cells[0].Text.CompareTo(sHost) == 0 && int.Parse(item.Id) == nCallId)
				{
					return (weltedex.comm.RowItem)taAllActiveCall.TableModel.Rows[i];
                }
            }

			return null;
		}

		//************************************************************************************************************************
		// Host와 일치하는 active call 목록의 update상태를 초기화한다
		//************************************************************************************************************************
		public void ClearUpdateActiveCall(string sHost)
		{
			// Sets Updated to 0 on every row of this host. With RemoveNotUpdateActiveCall, a
			// caller can reset the flags, mark the rows that are still reported, then remove the
			// rows still at 0.
			for(int i = 0; i < taAllActiveCall.RowCount; i++)
			{
                weltedex.comm.RowItem item = (weltedex.comm.RowItem)taAllActiveCall.TableModel.Rows[i];
                if (item.Cells[0].Text.CompareTo(sHost) == 0)
				{
					item.Updated = 0;
				}
			}
		}

		//************************************************************************************************************************
		// Host와 일치하는 active call 목록중 update되지 않은 항목들을 삭제한다
		//************************************************************************************************************************
		public void RemoveNotUpdateActiveCall(string sHost)
		{
			// RowCount is read again on each pass, so the bound shrinks as rows are removed.
			for(int i = 0; i < taAllActiveCall.RowCount; i++)
			{
                weltedex.comm.RowItem item = (weltedex.comm.RowItem)taAllActiveCall.TableModel.Rows[i];

                if (item.Cells[0].Text.CompareTo(sHost) == 0 && item.Updated == 0)
				{
                    taAllActiveCall.TableModel.Rows.Remove(item);
                    // Removing row i shifts the next row into index i, so i steps back to examine
                    // it. With matching rows A,B: A is removed at 0, B moves to 0, i becomes -1,
                    // then 0 again.
                    i--;
				}
			}
		}

		//************************************************************************************************************************
		// Host와 일치하는 항목을 삭제한다
		//************************************************************************************************************************
		public void RemoveActiveCall(string sHost)
		{
			// Removes every row of the host regardless of its Updated flag, using the same
			// step-back indexing.
			for(int i = 0; i < taAllActiveCall.RowCount; i++)
			{
                weltedex.comm.RowItem item = (weltedex.comm.RowItem)taAllActiveCall.TableModel.Rows[i];

                if (item.Cells[0].Text.CompareTo(sHost) == 0)
				{
					taAllActiveCall.TableModel.Rows.Remove(item);
					i--;
                }
            }
        }

        //************************************************************************************************************************
        // Active call 항목을 삭제합니다.
        //************************************************************************************************************************
		private void miDropActiveCall_Click(object sender, System.EventArgs e)
		{
			// The drop happens only after the user confirms with Yes.
			if(MessageBox.Show(this, 
				"Do you want to drop active call?", 
				"Conference", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				try
				{
                    // With no selection, indexing SelectedItems throws, and the catch below
                    // reports it in a message box.
                    weltedex.comm.RowItem selectedItem = (weltedex.comm.RowItem)taAllActiveCall.SelectedItems[0];
					if(selectedItem != null)
					{
						// Host, port, auth flag, id and password are all looked up from the host
						// in column 0 of the selected row.
						http.CSocketMgr oMgr = new http.CSocketMgr(
								selectedItem.Cells[0].Text, GetCmCtrlPort(selectedItem.Cells[0].Text),
								GetCmHttpAuth(selectedItem.Cells[0].Text),
								GetCmHttpId(selectedItem.Cells[0].Text),
								GetCmHttpPwd(selectedItem.Cells[0].Text));

                        // A null result means success; any other string is the error text shown to
                        // the user.
                        string sErr = oMgr.DropActiveCall(selectedItem.Id.ToString());
						if(sErr == null)
						{
							taAllActiveCall.TableModel.Rows.Remove(selectedItem);
						}else{
							MessageBox.Show(this, 
								"Active call drop failed! : " + sErr, 
								"Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
                    }
                    else
                        MessageBox.Show(this,
                            "Selected item is null!",
                            "Drop", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch(Exception ex)
				{
					// Exceptions are traced when DEBUG_EXCEPTION is set and always shown to the
					// user.
					Trace.WriteLineIf(weltedex.comm.Common.DEBUG_EXCEPTION, ex.ToString());
					MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);}
			}
		}

		//************************************************************************************************************************
		// Table 이벤트 처리
		//************************************************************************************************************************

        private void taAllActiveCall_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A right click on an empty selection disables the drop item. Only SelectionChanged
            // enables it again.
            if (e.Button == MouseButtons.Right)
            {
                if (taAllActiveCall.SelectedItems.Length == 0)
                {
                    miDropActiveCall.Enabled = false;
                }
            }
        }


		/// <summary>
		/// Forces the default cursor whenever the pointer moves over the table.
		/// </summary>
		private void taAllActiveCall_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            if (taAllActiveCall.Cursor != Cursors.Default)
            {
				taAllActiveCall.Cursor = Cursors.Default;
            }
		}


        /// <summary>
        /// The drop item is enabled only while the new selection's first index maps to a row.
        /// </summary>
        private void taAllActiveCall_SelectionChanged(object sender, XPTable.Events.SelectionEventArgs e)
        {
            weltedex.comm.RowItem selectedItem = null;
            try
            {
                // An empty NewSelectedIndicies throws here; the empty catch leaves selectedItem
                // null, which disables the item below.
                selectedItem = (weltedex.comm.RowItem)taAllActiveCall.TableModel.Rows[e.NewSelectedIndicies[0]];
            }
            catch (Exception) {
            }

            if (selectedItem != null)
                miDropActiveCall.Enabled = true;
            else
                miDropActiveCall.Enabled = false;
        }
	}
}
