/*
 * Fills one list view with a row per attendant-queue entry found in the server's directory. The
 * constructor builds the controls, then runs levelControl and LoadQueueList, and the Refresh menu
 * item calls LoadQueueList again to rebuild every row. LoadQueueList reads each queue's number and
 * cmatProps itself. It hands the agent column to GetAgentNames, which looks up every referenced
 * user and orders the users with SeqComparer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using weltedex.ldap;
using weltedex.comm;
using weltedex.share;
using weltedex.share.control;

namespace weltedex.ui.services.cm.monitoring
{
	/// <summary>
	/// Overview of the attendant queues (cmocAddress with cmatAddressT=10 under
	/// Common.PATH_ATTENDANT_QUEUE): queue name, number, size and hold time from cmatProps, and the
	/// agents (apatUserRef, in apatUserSeq order when present) by name. Read from the directory on
	/// open and on Refresh (F5); nothing in the code base reports live queue state.
	/// </summary>
	public class AttendantQueueMonitoringFrm : ContentControl, IUserLevel
	{
		private MenuNode m_oServerNode;
		private CListView lvQueue;
		private ColumnHeader chNo;
		private ColumnHeader chName;
		private ColumnHeader chNumber;
		private ColumnHeader chSize;
		private ColumnHeader chHoldTime;
		private ColumnHeader chAgents;
		private ContextMenu cmQueue;
		private MenuItem miRefresh;
		private System.ComponentModel.Container components = null;

		public AttendantQueueMonitoringFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "Attendant Queue Monitoring";
			levelControl();
			// LoadQueueList needs lvQueue, which exists only after InitializeComponent, so this
			// call must stay after it.
			LoadQueueList();
		}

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
		private void InitializeComponent()
		{
			this.lvQueue = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chName = new System.Windows.Forms.ColumnHeader();
			this.chNumber = new System.Windows.Forms.ColumnHeader();
			this.chSize = new System.Windows.Forms.ColumnHeader();
			this.chHoldTime = new System.Windows.Forms.ColumnHeader();
			this.chAgents = new System.Windows.Forms.ColumnHeader();
			this.cmQueue = new System.Windows.Forms.ContextMenu();
			this.miRefresh = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// lvQueue
			// 
			this.lvQueue.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvQueue.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chNo,
			this.chName,
			this.chNumber,
			this.chSize,
			this.chHoldTime,
			this.chAgents});
			this.lvQueue.ContextMenu = this.cmQueue;
			this.lvQueue.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvQueue.FullRowSelect = true;
			this.lvQueue.GridLines = true;
			this.lvQueue.Name = "lvQueue";
			this.lvQueue.Size = new System.Drawing.Size(632, 437);
			this.lvQueue.TabIndex = 7;
			this.lvQueue.View = System.Windows.Forms.View.Details;
			// 
			// chNo
			// 
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			// 
			// chName
			// 
			this.chName.Text = "Queue Name";
			this.chName.Width = 120;
			// 
			// chNumber
			// 
			this.chNumber.Text = "Queue Number";
			this.chNumber.Width = 100;
			// 
			// chSize
			// 
			this.chSize.Text = "Queue Size";
			this.chSize.Width = 70;
			// 
			// chHoldTime
			// 
			this.chHoldTime.Text = "Max Hold Time";
			this.chHoldTime.Width = 90;
			// 
			// chAgents
			// 
			this.chAgents.Text = "Agents";
			this.chAgents.Width = 300;
			// 
			// cmQueue
			// 
			this.cmQueue.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
			this.miRefresh});
			// 
			// miRefresh
			// 
			this.miRefresh.Index = 0;
			this.miRefresh.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.miRefresh.Text = "Refresh";
			this.miRefresh.Click += new System.EventHandler(this.miRefresh_Click);
			// 
			// AttendantQueueMonitoringFrm
			// 
			this.ClientSize = new System.Drawing.Size(632, 437);
			this.Controls.Add(this.lvQueue);
			this.Controls.SetChildIndex(this.lvQueue, 0);
			this.Name = "AttendantQueueMonitoringFrm";
			this.ResumeLayout(false);

		}
		#endregion

		public void levelControl()
		{
			// Nothing here changes data, so every user level keeps the Refresh menu.
		}

		public void LoadQueueList()
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;
				// Clearing first makes Refresh replace the rows instead of appending a second
				// copy.
				lvQueue.Items.Clear();
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				ArrayList oQueueList = oLdap.searchDirectory("(&(objectClass=cmocAddress)(cmatAddressT=" + Common.CMAT_ADDRT_ATTENDANT_QUEUE + "))", Common.PATH_ATTENDANT_QUEUE);
				for (int i = 0; i < oQueueList.Count; i++)
				{
					CLdapEntry oQueue = (CLdapEntry)oQueueList[i];
					// Cells follow the column order No., name, number, size, hold time, agents.
					// No. is 1-based, and a field whose attribute or key is missing stays empty.
					string[] sItem = { (i + 1).ToString(), "", "", "", "", "" };
					if (oQueue.Attributes.ContainsKey("cmatAddressString"))
						sItem[2] = ((CAttribute)oQueue.Attributes["cmatAddressString"]).Value;
					if (oQueue.Attributes.ContainsKey("cmatProps"))
					{
						CAttributeToken oToken = new CAttributeToken(((CAttribute)oQueue.Attributes["cmatProps"]).Value);
						if (oToken.Name.ContainsKey("name")) sItem[1] = oToken.Name["name"].ToString();
						if (oToken.Name.ContainsKey("queue.size")) sItem[3] = oToken.Name["queue.size"].ToString();
						if (oToken.Name.ContainsKey("max.hold.time")) sItem[4] = oToken.Name["max.hold.time"].ToString();
					}
					sItem[5] = GetAgentNames(oLdap, oQueue);
					lvQueue.Items.Add(new MnmItem(sItem, oQueue));
				}
			}
			catch (Exception ex)
			{
				// A failure anywhere stops the loop, but rows added before it stay in the list and
				// the message is shown.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success and failure alike, so the wait cursor never stays after a load.
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// "sn givenName" of each agent, ", "-joined; apatUserSeq ('&amp;'-joined cn values) gives
		/// the order when present.
		/// </summary>
		private static string GetAgentNames(CManager oLdap, CLdapEntry oQueue)
		{
			if (!oQueue.Attributes.ContainsKey("apatUserRef"))
				return "";
			ArrayList oDns = ((CAttribute)oQueue.Attributes["apatUserRef"]).getValues();
			Hashtable oNames = new Hashtable();
			ArrayList oOrder = new ArrayList();
			for (int i = 0; i < oDns.Count; i++)
			{
				try
				{
					Hashtable oUser = oLdap.getProperty(oDns[i].ToString());
					string sCn = oUser.ContainsKey("cn") ? ((CAttribute)oUser["cn"]).Value : oDns[i].ToString();
					string sName = (oUser.ContainsKey("sn") ? ((CAttribute)oUser["sn"]).Value + " " : "")
						+ (oUser.ContainsKey("givenName") ? ((CAttribute)oUser["givenName"]).Value : "");
					// Falls back to the cn when sn and givenName are both absent, and to the DN
					// when cn is absent too. For example, sn "A" with no givenName gives "A" after
					// the trim.
					oNames[sCn] = sName.Trim().Length > 0 ? sName.Trim() : sCn;
					oOrder.Add(sCn);
				}
				catch (Exception ex)
				{
					// Only this agent is dropped when its lookup fails; the others are still
					// listed.
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
			if (oQueue.Attributes.ContainsKey("apatUserSeq"))
			{
				ArrayList oSeq = new ArrayList(((CAttribute)oQueue.Attributes["apatUserSeq"]).Value.Split('&'));
				// ArrayList.Sort is not stable, so agents whose cn is missing from the sequence
				// may not keep their lookup order among themselves.
				oOrder.Sort(new SeqComparer(oSeq));
			}
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < oOrder.Count; i++)
			{
				if (sb.Length > 0) sb.Append(", ");
				sb.Append(oNames[oOrder[i]]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Orders cn values by their index in the apatUserSeq list, and a cn not in the list counts
		/// as int.MaxValue and goes last. With the list [b, a], Compare(a, c) compares 1 with
		/// int.MaxValue, so a comes first.
		/// </summary>
		private class SeqComparer : IComparer
		{
			private ArrayList m_oSeq;
			public SeqComparer(ArrayList oSeq) { m_oSeq = oSeq; }
			public int Compare(object x, object y)
			{
				int nX = m_oSeq.IndexOf(x), nY = m_oSeq.IndexOf(y);
				return (nX < 0 ? int.MaxValue : nX).CompareTo(nY < 0 ? int.MaxValue : nY);
			}
		}

		private void miRefresh_Click(object sender, EventArgs e)
		{
			LoadQueueList();
		}
	}
}
