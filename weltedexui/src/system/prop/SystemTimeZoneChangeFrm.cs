/*
 * A dialog for choosing a server's time zone and applying it over the server's default SSCP
 * connection. The constructor fills the combo, subscribes to that connection's received event and
 * requests "show clock-http", and the reply preselects the current zone. Ok sends a configure
 * batch, and a reply beginning with "Building" re-queries the clock and closes the dialog.
 * FormClosed removes the handler, so the subscription lasts only as long as the form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using weltedex.share;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.comm;
using static weltedex.debug.DebugView;

namespace weltedex.ui.system.prop
{
	public partial class SystemTimeZoneChangeFrm : Form
	{
		#region [ This class initial ]

		private MenuNode m_oServerNode = null;

		public SystemTimeZoneChangeFrm(MenuNode oServerNode)
		{
			InitializeComponent();

			m_oServerNode = oServerNode;
			// The combo must be filled before the query is sent, so that the reply has items to
			// match against.
			initCombo();

			((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).OnSscpReceived += new SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
			try
			{
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show clock-http");
			}
			catch (Exception exp)
			{
				Debug.println(exp.ToString());
			}
		}

		private void initCombo()
		{
			cbTimeZone.Items.Clear();
			cbTimeZone.Items.AddRange(CTimeZone.getTimezone());
			// If the time zone list were empty, setting index 0 would throw
			// ArgumentOutOfRangeException.
			cbTimeZone.SelectedIndex = 0;
		}

		#endregion

		#region [ SSCP event handler ]

		/// <summary>
		/// Both the clock query and the configure batch answer here, and they are told apart by the
		/// echoed CLI text.
		/// </summary>
		private void CmDefSscpConnection_OnSscpReceived(int nCommandId, int nCommandType, UInt32 nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			try
			{
				switch (nCommandId)
				{
					case (int)Cmds.SSCP_CLI:
	                    SscpCliResult oResult = (SscpCliResult)arg;
	                    Cursor = Cursors.Default;
	                    // A nonzero ResultId is a failure; the cursor is already reset, so the
	                    // dialog stays usable.
	                    if (oResult.ResultId != 0 )
						{
	                        MessageBox.Show(this, oResult.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

	                    if( oResult.Cli.IndexOf("show clock-http") != -1 )
	                    {
	                        oResult.parseHtmlFormat();
	                        // At least six body values are required, but only the first is used:
	                        // it is compared to each item's TimeZoneName, and if none match, the
	                        // default selection stays.
	                        if( oResult.BodyValues != null && oResult.BodyValues.Length >= 6 )
	                        {
	                            for( int i = 0; i < cbTimeZone.Items.Count; i ++ )
	                            {
	                                TimeZoneItem oItem = (TimeZoneItem)cbTimeZone.Items[i];
	                                if( oItem.TimeZoneName.CompareTo(oResult.BodyValues[0])==0 )
	                                {
	                                    cbTimeZone.SelectedIndex = i;
	                                    break;
	                                }
	                            }
	                        }
	                    }
	                    else
	                    {
	                        if (oResult.Cli.IndexOf("con t") != -1 && oResult.Cli.IndexOf("clock") != -1)
						    {
	                            // A "Building" prefix is taken as the write succeeding; any other
	                            // text is shown as an error.
	                            if (oResult.ResultText.StartsWith("Building"))
	                            {
	                                ((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli("show clock-http");
	                                this.Close();
	                            }
	                            else
	                            {
	                                MessageBox.Show(this, oResult.ResultText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
	                            }
						    }
	                    }
						break;
				}
			}
			catch (Exception exp)
			{
				Debug.println(exp.ToString());
			}
		}

		#endregion

		private void btnEdit_Click(object sender, EventArgs e)
		{
			// With no changes in the form, nothing is sent.
			if (!Common.isChangedControl(this))
			{
				this.Close();
				return;
			}

			try
			{
				Cursor = Cursors.WaitCursor;

				TimeZoneItem oItem = (TimeZoneItem)cbTimeZone.SelectedItem;
				// For an item with offsets 9 and 0, the second line reads "clock timezone <name> 9
				// 0".
				string[] sCommand = { "con t",
									  "clock timezone " + oItem.TimeZoneName + " " + oItem.HourOffset + " " + oItem.MinuteOffset,
									  "end",
									  "write"
									};

				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).beginSendCli(sCommand);
			}
			catch (Exception exp)
			{
				Debug.println(exp.ToString());
				// On success the cursor is reset only when the reply arrives.
				Cursor = Cursors.Default;
			}
		
		}

		private void SystemTimeZoneChangeFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Unsubscribing here stops a closed form from receiving later replies.
			if (m_oServerNode != null && ((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection != null)
				((SscpProvider)((DServer)m_oServerNode.DS).SscpConnector.CmDefSscpConnection).OnSscpReceived -= new SscpReceivedHandler(CmDefSscpConnection_OnSscpReceived);
		}

	}
}
