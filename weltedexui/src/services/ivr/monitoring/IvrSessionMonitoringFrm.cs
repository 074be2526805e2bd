/*
 * Builds one tab per IVR device found in the directory of the given server node, each tab holding
 * an IvrSessionPanel for that device's address. The constructor stores the node before anything
 * else, because loadIvrServer reads the node's directory connection right after the designer
 * layout is built. A full-size label saying no IVR server exists sits in front of the tab control.
 * It is hidden as soon as one tab is added, so it stays visible when the search finds nothing
 * usable.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using MRG.Controls.UI;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;
using static weltedex.debug.DebugView;

namespace weltedex.ui.services.ivr.monitoring
{
	/// <summary>
	/// Summary description for IvrSessionMonitoringFrm.
	/// </summary>
	public class IvrSessionMonitoringFrm : weltedex.share.control.ContentControl
	{
		/// <summary>
		/// Server node whose DServer supplies the LDAP connection and whose DsForm holds this form;
		/// it is also handed to every panel.
		/// </summary>
		private MenuNode m_oServerNode;
		private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.Label lbStatus;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public IvrSessionMonitoringFrm(MenuNode oServerNode)
		{
			//
			// Required for Windows Form Designer support
			//
            m_oServerNode = oServerNode;
			InitializeComponent();

			initComponent();
			this.loadIvrServer();
		}

		private void loadIvrServer()
		{
			// Clearing first makes a repeated call rebuild the tabs instead of appending
			// duplicates.
			this.tabControl.TabPages.Clear();

            // Matches device entries whose apatModelT equals 16, searched across everything below
            // the devices path.
            string filter = "(&(objectClass=apocDevice)(apatModelT=" + 16 + "))";
            ArrayList arrList = ((DServer)m_oServerNode.DS).Ldap.searchAllDirectory(filter, Common.PATH_DEVICES);

            for (int i = 0; i < arrList.Count; ++i)
            {
                try
                {
                    CLdapEntry srcEntry = (CLdapEntry)arrList[i];

                    // An entry without apatTag fails here and is skipped by the catch below; the
                    // value itself is not used further.
                    string sTag = ((CAttribute)srcEntry.Attributes["apatTag"]).Value;

                    string sIpAddress = "";
                    // An IPv4 address wins when both are present; the IPv6 one is only a fallback.
                    if (srcEntry.Attributes.ContainsKey("apatIpAddress"))
                    {
                        sIpAddress = ((CAttribute)srcEntry.Attributes["apatIpAddress"]).Value;
                    }
                    else if (srcEntry.Attributes.ContainsKey("apatIp6Address"))
                    {
                        sIpAddress = ((CAttribute)srcEntry.Attributes["apatIp6Address"]).Value;
                    }

                    // A device with neither address gets no tab.
                    if (sIpAddress.CompareTo("") == 0)
                        continue;

                    TabPage sTabPage = new TabPage(sIpAddress);
                    this.tabControl.TabPages.Add(sTabPage);

                    IvrSessionPanel panel = new IvrSessionPanel(m_oServerNode, sIpAddress);
                    panel.Dock = DockStyle.Fill;
                    sTabPage.Controls.Add(panel);
                    // Hiding the label uncovers the tab control it overlays.
                    lbStatus.Visible = false;
                }
                catch (Exception e)
                {
                    // A failing entry is only logged, and the loop moves on to the next device.
                    Debug.println(e.ToString());
                }
            }
		}

        #region EVENT HANDLER
		
		private void IvrSessionMonitoringFrm_Closed(object sender, System.EventArgs e)
		{
			// remove this form from menunode's dsform.
			if (m_oServerNode != null) 
			{
				((DsForm)m_oServerNode.Forms).RemoveIvrSessionMonitoringFrm();
			}
		
		}

		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabControl = new System.Windows.Forms.TabControl();
            this.lbStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 28);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(621, 425);
            this.tabControl.TabIndex = 3;
            // 
            // lbStatus
            // 
            this.lbStatus.BackColor = System.Drawing.Color.Transparent;
            this.lbStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbStatus.Location = new System.Drawing.Point(0, 28);
            this.lbStatus.Name = "lbStatus";
            this.lbStatus.Size = new System.Drawing.Size(621, 425);
            this.lbStatus.TabIndex = 4;
            this.lbStatus.Text = "IVR server is not exist!";
            this.lbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // IvrSessionMonitoringFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.tabControl);
            this.Name = "IvrSessionMonitoringFrm";
            this.Size = new System.Drawing.Size(621, 453);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.lbStatus, 0);
            this.ResumeLayout(false);

		}

		#endregion

		#region ADD
		/// <summary>  
		/// 컨트롤들의 초기설정
		/// </summary>
		private void initComponent()
		{
			this.Text = "IVR Session Monitoring";	
		}
		#endregion
	}
}
