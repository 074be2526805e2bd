/*
 * Searches directory addresses with the filter box and lists each one with its pool name and its
 * RBT, MOH and CID values, one row per entry. The constructor sets the search type, and each
 * filter event clears and refills the list. Errors are logged and shown, and the server node is
 * passed to TimeoutRestart.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.debug;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.ui.search;

namespace weltedex.ui.media.service_users
{
	/// <summary>
	/// The addresses the media servers serve, with their ring-back, music-on-hold and caller-id settings.
	/// </summary>
	public class ServiceAddressFrm : ContentControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private FilterBox m_oFilterBox;
		private CListView lvAddress;
		private System.Windows.Forms.ColumnHeader chNo;
		private System.Windows.Forms.ColumnHeader chAddress;
		private System.Windows.Forms.ColumnHeader chAddressPool;
		private System.Windows.Forms.ColumnHeader chRbt;
		private System.Windows.Forms.ColumnHeader chMoh;
		private System.Windows.Forms.ColumnHeader chCid;
		/// <summary>
		/// Its DS, cast to DServer, supplies the directory connection.
		/// </summary>
		private MenuNode m_oServerNode;

		public ServiceAddressFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			this.Text = "Service Address";
			// Must follow InitializeComponent, which creates m_oFilterBox.
			m_oFilterBox.InitFilter(m_oServerNode, FilterBox.SEARCH_MEDIA_ADDRESS);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_oFilterBox = new weltedex.ui.search.FilterBox();
			this.lvAddress = new CListView();
			this.chNo = new System.Windows.Forms.ColumnHeader();
			this.chAddress = new System.Windows.Forms.ColumnHeader();
			this.chAddressPool = new System.Windows.Forms.ColumnHeader();
			this.chRbt = new System.Windows.Forms.ColumnHeader();
			this.chMoh = new System.Windows.Forms.ColumnHeader();
			this.chCid = new System.Windows.Forms.ColumnHeader();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			//
			// panel1
			//
			this.panel1.Controls.Add(this.m_oFilterBox);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(605, 96);
			//
			// m_oFilterBox
			//
			this.m_oFilterBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right));
			this.m_oFilterBox.Location = new System.Drawing.Point(16, 8);
			this.m_oFilterBox.Name = "m_oFilterBox";
			this.m_oFilterBox.Size = new System.Drawing.Size(577, 80);
			this.m_oFilterBox.OnFilterEvent += new weltedex.ui.search.FilterEventHandler(this.m_oFilterBox_OnFilterEvent);
			//
			// lvAddress
			//
			this.lvAddress.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.lvAddress.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.chNo, this.chAddress, this.chAddressPool, this.chRbt, this.chMoh, this.chCid });
			this.lvAddress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvAddress.FullRowSelect = true;
			this.lvAddress.GridLines = true;
			this.lvAddress.Name = "lvAddress";
			this.lvAddress.Size = new System.Drawing.Size(605, 238);
			this.lvAddress.UseCompatibleStateImageBehavior = false;
			this.lvAddress.View = System.Windows.Forms.View.Details;
			this.chNo.Text = "No.";
			this.chNo.Width = 40;
			this.chAddress.Text = "Address";
			this.chAddress.Width = 130;
			this.chAddressPool.Text = "Address Pool";
			this.chAddressPool.Width = 130;
			this.chRbt.Text = "RBT";
			this.chRbt.Width = 100;
			this.chMoh.Text = "MOH";
			this.chMoh.Width = 100;
			this.chCid.Text = "CID";
			this.chCid.Width = 100;
			//
			// ServiceAddressFrm
			//
			this.Controls.Add(this.lvAddress);
			this.Controls.Add(this.panel1);
			this.Controls.SetChildIndex(this.panel1, 0);
			this.Controls.SetChildIndex(this.lvAddress, 0);
			this.Name = "ServiceAddressFrm";
			this.Size = new System.Drawing.Size(605, 334);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// A service column shows the address's value of it, or nothing when the address has none.
		/// </summary>
		private void m_oFilterBox_OnFilterEvent(FilterEvent e)
		{
			try
			{
				CManager oLdap = ((DServer)m_oServerNode.DS).Ldap;
				// The pool names are read again on every search.
				Hashtable oPoolNames = Common.GetAddressPoolList(oLdap);
				// Their order matches the RBT, MOH and CID columns at subItems[3 + j].
				string[] sAttrs = new string[] { "mdatRBT", "mdatMoH", "mdatCID" };

				// The list is cleared before searching, so a failed search leaves it empty.
				lvAddress.Items.Clear();
				ArrayList arrEntries = oLdap.searchAllDirectory(e.Filter, Common.PATH_ADDRESSES);
				for (int i = 0; i < arrEntries.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)arrEntries[i];
					string sPoolId = oEntry.Attributes.ContainsKey("cmatAddrPoolId") ? ((CAttribute)oEntry.Attributes["cmatAddrPoolId"]).Value : "";
					string[] subItems = new string[6];
					subItems[0] = (i + 1).ToString();
					// Read without a check, so an entry lacking it throws into the catch below.
					subItems[1] = ((CAttribute)oEntry.Attributes["cmatAddressString"]).Value;
					subItems[2] = oPoolNames.ContainsKey(sPoolId) ? oPoolNames[sPoolId].ToString() : "";
					for (int j = 0; j < sAttrs.Length; j++)
						subItems[3 + j] = oEntry.Attributes.ContainsKey(sAttrs[j]) ? ((CAttribute)oEntry.Attributes[sAttrs[j]]).Value : "";
					lvAddress.Items.Add(new MnmItem(subItems, oEntry));
				}
			}
			catch (Exception ex)
			{
				DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Same recovery as the other searches: the node and the message go to
				// TimeoutRestart.
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
