/*
 * Shows syslog messages at or above a configured severity in a five-column list, receiving them
 * through the parent panel's syslog manager event. Each message is split on carriage returns into
 * rows, and only the first row carries time, host, severity and tag. While the form is visible,
 * rows go straight into the list and it scrolls to the bottom. While hidden, rows collect in a
 * capped buffer and the parent's fault timer status is set; LoadHiddenFaultList later moves them
 * into the list and clears that status.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using weltedex.syslog;
using static weltedex.debug.DebugView;
using System.Runtime.InteropServices;

namespace weltedex.ui.events
{
	public class FaultMonitoringFrm : System.Windows.Forms.Form, ISysLogReceiver
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd,  uint msg, IntPtr wParam, IntPtr lParam);
		    
		public const int WM_VSCROLL = 0x115;
		public const int SB_BOTTOM = 7;

		private EventMonitoringPanel			m_oParent = null;
		private SyslogEventHandler				m_oDefeat = null;
		/// <summary>
		/// Rows received while the form is hidden, oldest first, capped near FAULT_BUFFER_SIZE.
		/// </summary>
		private ArrayList						m_oFaultList = new ArrayList();
		private ReceivedAsyncDelegate			m_oReceivedAsyncDelegate=null;


		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;

		private weltedex.share.control.CListView lvFault;

		/// <summary>
		/// 필수적인 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FaultMonitoringFrm(EventMonitoringPanel oParent)
		{
			m_oParent = oParent;

			//
			// Windows Form 디자이너 지원에 필요합니다.
			//
			InitializeComponent();

			// Subscribing here means messages arrive even before the form is first shown.
			if (m_oParent.GetSyslogManager() != null)
			{
				m_oParent.GetSyslogManager().SyslogReceived += new SyslogEventHandler(ReceivedLogMessage);
			}
		}

		/// <summary>
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form 디자이너에서 생성한 코드
		/// <summary>
		/// 디자이너 지원에 필요한 메서드입니다. 
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvFault = new weltedex.share.control.CListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvFault
			// 
			this.lvFault.BackColor = System.Drawing.Color.Black;
			this.lvFault.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvFault.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																					  this.columnHeader1,
																					  this.columnHeader5,
																					  this.columnHeader2,
																					  this.columnHeader3,
																					  this.columnHeader4});
			this.lvFault.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvFault.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvFault.ForeColor = System.Drawing.Color.White;
			this.lvFault.FullRowSelect = true;
			this.lvFault.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvFault.Location = new System.Drawing.Point(0, 0);
			this.lvFault.MultiSelect = false;
			this.lvFault.Name = "lvFault";
			this.lvFault.Size = new System.Drawing.Size(808, 429);
			this.lvFault.TabIndex = 3;
			this.lvFault.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Datetime";
			this.columnHeader1.Width = 121;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Host";
			this.columnHeader5.Width = 70;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Severity";
			this.columnHeader2.Width = 77;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Module";
			this.columnHeader3.Width = 77;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Description";
			this.columnHeader4.Width = 430;
			// 
			// FaultMonitoringFrm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(808, 429);
			this.Controls.Add(this.lvFault);
			this.Name = "FaultMonitoringFrm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fault Monitoring";
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FaultMonitoringFrm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		
		public void				RemoveFrm()
		{
			if (m_oParent.GetSyslogManager() != null)
			{
				// Removing a new delegate works because delegates compare equal by target and
				// method.
				m_oParent.GetSyslogManager().SyslogReceived -= new SyslogEventHandler(ReceivedLogMessage);
			}
			m_oParent.RemoveFaultMonitoringFrm();
		}

		public void ReceivedLogMessage(CSyslog oSyslog)
		{
			if (m_oParent == null || this.lvFault == null) return;

			try
			{
				bool	bSaveFault = false;
				// The value mod 8 is the syslog severity, where lower is more severe, so a message
				// is kept when its severity is at most the configured one; with a level of 3, PRI
				// 131 (severity 3) is kept and PRI 134 (severity 6) is dropped.
				if ( ! (weltedex.comm.Common.FAULT_LEVEL % 8 < oSyslog.PRI % 8) )
				{
					bSaveFault = true;
				}

				if ( bSaveFault == true )
				{
					
					String			szDiv = "\r";
					String			szContent = "";
					// When "\r\n" appears anywhere in the content, the last two characters are
					// cut.
					if (oSyslog.Content.IndexOf("\r\n") != -1)
						szContent = oSyslog.Content.Substring(0,oSyslog.Content.Length-2);
					else
						szContent = oSyslog.Content;
					String[]		arrStr = szContent.Split (szDiv.ToCharArray() );

					// Concurrent calls of this method are serialized on the list control.
					lock(this.lvFault)
					{
						String[]	arrItem = new String[5];
						ListViewItem	oItem = null;
						for (int i=0;i<arrStr.Length ;i++)
						{
							if (i == 0)
							{
								arrItem[0] = oSyslog.TimeStamp;
								arrItem[1] = oSyslog.Hostname;
								arrItem[2] = CSyslog.GetPRIString(oSyslog.PRI);
								arrItem[3] = oSyslog.Tag;
								arrItem[4] = arrStr[i].Replace ("\n","");
							}
							else
							{
								arrItem[0] = " ";
								arrItem[1] = " ";
								arrItem[2] = " ";
								arrItem[3] = " ";
								arrItem[4] = arrStr[i].Replace ("\n","") ;
							}

							oItem = new ListViewItem (arrItem);
							// Tag 1 marks the first row of a message and 0 a continuation row.
							if (i== 0)
								oItem.Tag = 1;
							else
								oItem.Tag = 0;
							if (this.Visible)
							{
								lvFault.Items.Add (oItem);
							}
							else
							{
								if (m_oFaultList.Count >= weltedex.comm.Common.FAULT_BUFFER_SIZE)
								{
									// The loop removes Count - FAULT_BUFFER_SIZE + 1 items; with a
									// size of 100 and 100 buffered, one is removed, so the buffer
									// holds 100 after the add below.
									for (int j = m_oFaultList.Count; j>=weltedex.comm.Common.FAULT_BUFFER_SIZE;j--)
									{
										m_oFaultList.RemoveAt(0);
									}
								}

								m_oFaultList.Add(oItem);

							}
							if (weltedex.comm.Common.EVENT_COLOR_DISPLAY == true)
							{
								// Colors match whole PRI values, so the same severity with another
								// facility falls to white.
								switch (oSyslog.PRI)
								{
									case 128:
										oItem.ForeColor = System.Drawing.Color.Orange;
										break;
									case 131:
										oItem.ForeColor = System.Drawing.Color.Red;
										break;
									case 132:
										oItem.ForeColor = System.Drawing.Color.Yellow;
										break;
									default:
										oItem.ForeColor = System.Drawing.Color.White;
										break;
								}
							}
						}
			
						arrStr = null;
						if (this.Visible)
						{
							try
							{
								if (lvFault.Items.Count >= weltedex.comm.Common.FAULT_BUFFER_SIZE)
								{
									// Trimming runs after adding, so with a size of 100 and 101
									// rows, two are removed and 99 remain.
									for (int j=lvFault.Items.Count; j>=weltedex.comm.Common.FAULT_BUFFER_SIZE;j--)
									{
										lvFault.Items.RemoveAt(0);
									}
								}
							}
							catch(Exception e)
							{
								Debug.println(e.ToString());
							}
							
							try
							{
								// Scrolls to the bottom so the newest row is in view; the result
								// is ignored.
								int ResultValue = SendMessage(lvFault.Handle, WM_VSCROLL, (IntPtr) SB_BOTTOM, IntPtr.Zero);				
							}
							catch(Exception e)
							{
								Debug.println(e.ToString());
							}
						}
						else
						{
							// Tells the parent that rows are waiting in the hidden buffer.
							m_oParent.SetFaultTimerStatus (true);
						}
					}
				}
			}
			catch(Exception e)
			{
				Debug.println(e.ToString());
			}

		}

		private void FaultMonitoringFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancelling keeps the form and its buffer alive; only RemoveFrm detaches it.
			e.Cancel = true;
			this.Hide();

		}

		public void LoadHiddenFaultList()
		{
			for (int i = 0; i<m_oFaultList.Count; i++)
			{
				ListViewItem		oItem = (ListViewItem)m_oFaultList[i];
				lvFault.Items.Add (oItem);
			}
			m_oFaultList.Clear ();
			// Same trim as in ReceivedLogMessage, applied after the whole buffer is moved in.
			if (lvFault.Items.Count >= weltedex.comm.Common.FAULT_BUFFER_SIZE)
				{
					for (int j=lvFault.Items.Count; j>=weltedex.comm.Common.FAULT_BUFFER_SIZE;j--)
					{
						lvFault.Items.RemoveAt(0);
					}
				}
			try
			{
				int ResultValue = SendMessage(lvFault.Handle, WM_VSCROLL, (IntPtr) SB_BOTTOM, IntPtr.Zero);				
			}
			catch(Exception e)
			{
				Debug.println(e.ToString());
			}
			m_oParent.SetFaultTimerStatus (false);
		}
	}
}
