/*
 * Shows one tab per IVR cluster entry found in LDAP, each holding an IvrScenarioPanel built from
 * that cluster's board addresses. loadIvrCluster discards any existing tabs, searches the cluster
 * path and adds a tab for each entry that carries an apatList. The status label and the tab
 * control both fill the area, and the label sits on top of the z-order, so it covers the tabs
 * while visible.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;

using weltedex.comm;
using weltedex.share;

namespace weltedex.ui.services.ivr
{
	/// <summary>
	/// IVR 시나리오 관리 UI
	/// </summary>
	public class IvrScenarioListFrm : weltedex.share.control.ContentControl
	{
		private TabControl tabControl;
		private Label lbStatus;

		private System.ComponentModel.IContainer components = null;

		private MenuNode			m_oServerNode;

		public IvrScenarioListFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;
			InitializeComponent();
			initComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.tabControl = new System.Windows.Forms.TabControl();
			this.lbStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.Location = new System.Drawing.Point(0, 26);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(568, 415);
			this.tabControl.TabIndex = 2;
			// 
			// lbStatus
			// 
			this.lbStatus.BackColor = System.Drawing.Color.Transparent;
			this.lbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbStatus.Location = new System.Drawing.Point(0, 26);
			this.lbStatus.Name = "lbStatus";
			this.lbStatus.Size = new System.Drawing.Size(568, 415);
			this.lbStatus.TabIndex = 3;
			this.lbStatus.Text = "IVR server cluster is not exist!";
			this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// IvrScenarioListFrm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lbStatus);
			this.Controls.Add(this.tabControl);
			this.Name = "IvrScenarioListFrm";
			this.Size = new System.Drawing.Size(568, 441);
			this.Controls.SetChildIndex(this.tabControl, 0);
			this.Controls.SetChildIndex(this.lbStatus, 0);
			this.ResumeLayout(false);

		}

		private void initComponent()
		{
			Text="IVR Scenario List";
		}
		#endregion

		public void loadIvrCluster()
		{
			// Disposing a TabPage takes it out of the collection, so index 0 is removed repeatedly
			// until no tabs remain; the label is shown again until a new tab is added.
			while (tabControl.TabPages.Count > 0)
				tabControl.TabPages[0].Dispose();
			lbStatus.Visible=true;

			string sCondition = "(objectClass=apocPreference)";
			ArrayList s = ((DServer)m_oServerNode.DS).Ldap.searchDirectory(sCondition, Common.PATH_IVR_CLUSTER);
			
			for(int i=0; i<s.Count; i++)
			{
				// A failure on one entry, such as a missing apatTag or cn attribute, is logged and
				// skips only that entry.
				try
				{
					weltedex.ldap.CLdapEntry ldapEntry = (weltedex.ldap.CLdapEntry)s[i];
					string sTag=((weltedex.ldap.CAttribute)ldapEntry.Attributes["apatTag"]).Value;
					string sName=((weltedex.ldap.CAttribute)ldapEntry.Attributes["cn"]).Value;

					if(ldapEntry.Attributes.ContainsKey("apatList"))
					{
						// apatList값(dn&dn&dn).
						string sBoardDN=((weltedex.ldap.CAttribute)ldapEntry.Attributes["apatList"]).Value;
						string[] arrBoardDN = sBoardDN.Split('&');

						TabPage tabPage=new TabPage(sName);
						tabControl.TabPages.Add(tabPage);

						// 보드에 해당하는 ip주소를 읽어온다.
						string[] sArrIpAddress = DeviceFactory.getIvrIpAddr(m_oServerNode, arrBoardDN);

						IvrScenarioPanel scenarioPanel = new IvrScenarioPanel(m_oServerNode, sArrIpAddress, sTag);
						scenarioPanel.Dock=DockStyle.Fill;
						tabPage.Controls.Add(scenarioPanel);
					
						// The label stays hidden once at least one cluster tab exists.
						lbStatus.Visible=false;
					}
				}
				catch(Exception ex)
				{
					weltedex.debug.DebugView.Debug.println(ex.ToString());
				}
			}
		}

		private void IvrScenarioListFrm_Closed(object sender, System.EventArgs e)
		{
			if(m_oServerNode!=null)
				((DsForm)m_oServerNode.Forms).RemoveIvrScenarioListFrm();
		}
	
	}
}
