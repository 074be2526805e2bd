/*
 * Builds one tab per UMS device found in LDAP and gives each tab a monitoring panel, started with
 * the device's address and signalling port. The status image list gets a green and a red circle in
 * that order, so tabs can show them by index 0 and 1. The device name and address come from the
 * device entry; the port comes from the profile entry it references.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.ldap;
using weltedex.share;

namespace weltedex.ui.ums.session_monitoring
{
	/// <summary>
	/// UMS session monitoring: one tab per UMS server (apocDevice, apatModelT 13), each holding a
	/// UMSSessionMonitoringPanel that polls that server's sessions. The tab image shows whether
	/// the last poll worked (0) or failed (1).
	/// </summary>
	public class UMSSessionMonitoringFrm : weltedex.share.control.ContentControl
	{
		private MenuNode m_oServerNode;
		private System.Windows.Forms.TabControl tcUMS;
		private System.Windows.Forms.ImageList ilStatus;
		private System.ComponentModel.IContainer components = null;

		public UMSSessionMonitoringFrm(MenuNode oServerNode)
		{
			m_oServerNode = oServerNode;

			InitializeComponent();

			// Images are added after InitializeComponent, which creates the list; this order makes
			// index 0 green and index 1 red.
			this.ilStatus.Images.Add(MakeStatusImage(Color.LimeGreen));
			this.ilStatus.Images.Add(MakeStatusImage(Color.Red));
			LoadUMSServerList();
		}

		/// <summary>
		/// The panels stop their pollers when they are disposed with the tabs.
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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tcUMS = new System.Windows.Forms.TabControl();
			this.ilStatus = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tcUMS
			// 
			this.tcUMS.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tcUMS.ImageList = this.ilStatus;
			this.tcUMS.Location = new System.Drawing.Point(0, 26);
			this.tcUMS.Name = "tcUMS";
			this.tcUMS.SelectedIndex = 0;
			this.tcUMS.Size = new System.Drawing.Size(658, 441);
			this.tcUMS.TabIndex = 2;
			// 
			// ilStatus
			// 
			this.ilStatus.ImageSize = new System.Drawing.Size(12, 12);
			// 
			// UMSSessionMonitoringFrm
			// 
			this.Controls.Add(this.tcUMS);
			this.Controls.SetChildIndex(this.tcUMS, 0);
			this.Name = "UMSSessionMonitoringFrm";
			this.Text = "UMS Session Monitoring";
			this.ResumeLayout(false);

		}
		#endregion

		private static Bitmap MakeStatusImage(Color oColor)
		{
			// Same 12 by 12 size as ilStatus.ImageSize, with the circle inset one pixel on each
			// side. The graphics and brush are disposed here, and the bitmap goes to the caller.
			Bitmap oImage = new Bitmap(12, 12);
			using(Graphics g = Graphics.FromImage(oImage))
			using(Brush oBrush = new SolidBrush(oColor))
			{
				g.FillEllipse(oBrush, 1, 1, 10, 10);
			}
			return oImage;
		}

		/// <summary>
		/// Adds a tab for every UMS server and starts its poller with the server's address and the
		/// SSCP port of its UMS profile.
		/// </summary>
		private void LoadUMSServerList()
		{
			try
			{
				ArrayList oServers = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(&(apatModelT=13)(objectClass=apocDevice))", Common.GetSearchBaseDnText(Common.PATH_DEVICES));
				for(int i = 0; i < oServers.Count; i++)
				{
					CLdapEntry oEntry = (CLdapEntry)oServers[i];
					string sName = "", sIp = "";
					int nPort = 0;

					if(oEntry.Attributes.ContainsKey("cn"))
						sName = ((CAttribute)oEntry.Attributes["cn"]).Value;
					// The IPv4 address is preferred. The IPv6 one is used only when no IPv4
					// attribute exists, and the address stays empty if neither exists.
					if(oEntry.Attributes.ContainsKey("apatIpAddress"))
						sIp = ((CAttribute)oEntry.Attributes["apatIpAddress"]).Value;
					else if(oEntry.Attributes.ContainsKey("apatIp6Address"))
						sIp = ((CAttribute)oEntry.Attributes["apatIp6Address"]).Value;
					if(oEntry.Attributes.ContainsKey("umatProfileRef"))
					{
						Hashtable oProfile = ((DServer)m_oServerNode.DS).Ldap.getProperty(((CAttribute)oEntry.Attributes["umatProfileRef"]).Value);
						// nPort stays 0 when there is no profile reference, no apatSigPort or a
						// value that does not parse, since TryParse writes 0 on failure.
						if(oProfile.ContainsKey("apatSigPort"))
							int.TryParse(((CAttribute)oProfile["apatSigPort"]).Value, out nPort);
					}

					// Tab text is "name (address)", and an empty name or address is shown as it
					// is.
					TabPage oTab = new TabPage(sName + " (" + sIp + ")");
					UMSSessionMonitoringPanel oPanel = new UMSSessionMonitoringPanel(m_oServerNode);
					oPanel.Dock = DockStyle.Fill;
					oTab.Controls.Add(oPanel);
					this.tcUMS.TabPages.Add(oTab);
					// The panel is placed in its tab before its poller is started.
					oPanel.initUMSPanel(sIp, nPort);
				}
			}
			catch(Exception ex)
			{
				// A failure stops the loop; tabs already added stay.
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Common.Main.TimeoutRestart(m_oServerNode, ex.Message);
			}
		}
	}
}
