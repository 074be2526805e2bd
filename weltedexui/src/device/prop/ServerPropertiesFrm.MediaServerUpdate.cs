/*
 * The update methods for the media, UMS, RTP proxy, recording, IVR and transcoding profiles each
 * gather the changed fields into a Hashtable of CAttribute values keyed by attribute name. Each
 * method writes that table to its own profile DN in one setPropertyMultiValue call, and only when
 * the table is not empty. The media and UMS methods then send an update CLI command to every
 * call-manager SSCP connection when their enable checkbox changed. The UMS method also pushes
 * system info to its own SSCP connection. Each method catches, logs and shows its own errors. The
 * close handler detaches the SSCP handlers subscribed by the form.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text;

using weltedex.comm;
using static weltedex.debug.DebugView;
using weltedex.ldap;
using weltedex.share;
using weltedex.share.control;
using weltedex.sscp.manager;
using weltedex.sscp.provider;

namespace weltedex.ui.device.prop
{
	public partial class ServerPropertiesFrm : Form
	{
		#region < Update Method >

		/// <summary>
		/// The signaling port is written when its own box changed or when the device pool combo
		/// changed, so a pool change rewrites the port even if the port is unchanged.
		/// </summary>
		private void updateMediaProfile()
		{
			try
			{
				Hashtable ht = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbMediaSignalingPort) || cbDevicePool.isChanged())
				{
					ht.Add("apatSigPort", new CAttribute("apatSigPort", tbMediaSignalingPort.Text));
				}

				if (Common.isUpdateAttribute(m_oContentType, ckEnableMediaService))
				{
					// The checkbox is stored as the string "TRUE" or "FALSE", not as a boolean.
					String value = "FALSE";
					if (ckEnableMediaService.Checked)
					{
						value = "TRUE";
					}

					ht.Add("apatServiceEnable", new CAttribute("apatServiceEnable", value));
				}

				// An empty table means nothing changed, so no LDAP write is made.
				if (ht.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sMediaProfileDn, ht);
				}

				// This gate uses only the checkbox's own change state. A port-only change is
				// written to LDAP but sends no command. The LDAP write happens before any command
				// is sent.
				if (ckEnableMediaService.isChanged())
				{
					SscpCmProvider[] oProviders = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();
					for (int i = 0; i < oProviders.Length; i++)
					{
						// The profile's RDN value names the target in the command. Each
						// call-manager connection gets its own command. A CLI_FAIL shows one
						// message for that connection, and the loop goes on to the next
						// connection.
						String[] sCommand = 
                        { 
                            "con t", "call-manager server mediaserver update " + Common.GetRdnValue(m_sMediaProfileDn),
                            "end" 
                        };

						SscpCliResult result = (SscpCliResult)oProviders[i].sendCli(sCommand);
						// ResultCode and ReasonString are read only after this parse.
						result.parseHtmlFormat();

						if (result.ResultCode == SscpCliResult.CLI_FAIL)
						{
							MessageBox.Show(this, "Media Server update failed! : " + result.ReasonString, "Media Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, "Media Server update failed! : " + ex.Message, "Media Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Follows the same port and enable pattern as updateMediaProfile, adds the SMTP settings
		/// into apatProps, and then also pushes system info to the UMS connection.
		/// </summary>
		private void updateUmsProfile()
		{
			try
			{
				Hashtable ht = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbUmsSignalingPort) || cbDevicePool.isChanged())
				{
					ht.Add("apatSigPort", new CAttribute("apatSigPort", tbUmsSignalingPort.Text));
				}

				if (Common.isUpdateAttribute(m_oContentType, ckEnableUmsService))
				{
					String value = "FALSE";
					if (ckEnableUmsService.Checked)
					{
						value = "TRUE";
					}

					ht.Add("apatServiceEnable", new CAttribute("apatServiceEnable", value));
				}

				IDataModel[] controls = new IDataModel[] { tbSmtpHost, tbSmtpPort, tbSmtpEmail };
				if (Common.isUpdateAttribute(m_oContentType, controls))
				{
					StringBuilder sb = new StringBuilder();
					// Existing properties are kept in front, joined by '&'. For example, old "a=1"
					// with host H, port P and email E gives
					// "a=1&smtp.ip=H&smtp.port=P&email.account=E". With no old properties the
					// string starts at "smtp.ip=".
					if (m_sUmsOldProps.Length > 0)
					{
						sb.Append(m_sUmsOldProps);
						sb.Append("&");
					}
					sb.Append("smtp.ip=").Append(tbSmtpHost.Text);
					sb.Append("&smtp.port=").Append(tbSmtpPort.Text);
					sb.Append("&email.account=").Append(tbSmtpEmail.Text);
					ht.Add("apatProps", new CAttribute("apatProps", sb.ToString()));
				}

				if (ht.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sUmsProfileDn, ht);
				}

				if (ckEnableUmsService.isChanged())
				{
					SscpCmProvider[] oProviders = ((DServer)m_oServerNode.DS).SscpConnector.getCmSscpConnections();
					for (int i = 0; i < oProviders.Length; i++)
					{
						String[] sCommand = 
                        { 
                            "con t", "call-manager server ums update " + Common.GetRdnValue(m_sUmsProfileDn),
                            "end" 
                        };

						SscpCliResult result = (SscpCliResult)oProviders[i].sendCli(sCommand);
						result.parseHtmlFormat();

						if (result.ResultCode == SscpCliResult.CLI_FAIL)
						{
							MessageBox.Show(this, "Unified Messaging Server update failed! : " + result.ReasonString, "Unified Messaging Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}

				// 추가 적으로 UMS 프로세스에의 Config를 변경한다.
				SscpUmsProvider oUmsProvider = ((DServer)m_oServerNode.DS).SscpConnector.getUmsSscpConnection(getDefHost());
				// This push does not depend on any change check; it runs on every call when
				// getDefHost() has a UMS connection, and is skipped when that lookup returns null.
				if (oUmsProvider != null)
				{
					// The enable checkbox maps to status 1 when checked and to 2 otherwise, sent
					// as text.
					int sysStatus = 2;
					if (ckEnableUmsService.Checked)
					{
						sysStatus = 1;
					}

					oUmsProvider.sendSetSystemInfo(sysStatus.ToString(), tbSmtpHost.Text, tbSmtpPort.Text, tbSmtpEmail.Text);
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, "Unified Messaging Server update failed! : " + ex.Message, "Unified Messaging Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Has no CLI step. rpatProps is built from scratch on each change, so any other keys it
		/// held are replaced. A timeout of 30 with count 5 gives
		/// "idle.timeout=30&amp;pkt.loss.count=5".
		/// </summary>
		private void updateRtpProxyProfile()
		{
			try
			{
				Hashtable ht = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbRtpProxySignalingPort) || cbDevicePool.isChanged())
				{
					ht.Add("apatSigPort", new CAttribute("apatSigPort", tbRtpProxySignalingPort.Text));
				}

				if (Common.isUpdateAttribute(m_oContentType, ckEnableRtpProxyService))
				{
					String value = "FALSE";
					if (ckEnableRtpProxyService.Checked)
					{
						value = "TRUE";
					}

					ht.Add("apatServiceEnable", new CAttribute("apatServiceEnable", value));
				}

				IDataModel[] controls = new IDataModel[] { tbIdleTimeout, nudPktLossEventCnt };
				if (Common.isUpdateAttribute(m_oContentType, controls))
				{
					StringBuilder sb = new StringBuilder();
					sb.Append("idle.timeout=").Append(tbIdleTimeout.Text);
					sb.Append("&pkt.loss.count=").Append(nudPktLossEventCnt.Value);
					ht.Add("rpatProps", new CAttribute("rpatProps", sb.ToString()));
				}

				controls = new IDataModel[] { lvRtpProxyIPv4, lvRtpProxyIPv6 };
				if (Common.isUpdateAttribute(m_oContentType, controls))
				{
					// The Id of every IPv4 row, then every IPv6 row, goes into one multi-valued
					// attribute in list order.
					ArrayList alHostRef = new ArrayList();
					for (int i = 0; i < lvRtpProxyIPv4.Items.Count; i++)
					{
						MnmItem item = (MnmItem)lvRtpProxyIPv4.Items[i];
						alHostRef.Add(item.Id);
					}
					for (int i = 0; i < lvRtpProxyIPv6.Items.Count; i++)
					{
						MnmItem item = (MnmItem)lvRtpProxyIPv6.Items[i];
						alHostRef.Add(item.Id);
					}

					// If both lists are empty, modify mode deletes the attribute outright. Any
					// other content type adds nothing for it.
					if (alHostRef.Count > 0)
					{
						ht.Add("rpatNetDomainConf", new CAttribute("rpatNetDomainConf", alHostRef));
					}
					else if (m_oContentType == ContentType.ctModify)
					{
						// clear!
						ht.Add("rpatNetDomainConf", new CAttribute("rpatNetDomainConf", weltedex.ldap.LdapModificationType.amtDelete));
					}
				}

				if (ht.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sRtpProxyProfileDn, ht);
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, "RTP Proxy Server update failed! : " + ex.Message, "RTP Proxy Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Writes only the signaling port and the enable flag, with no CLI step; the port is also
		/// forced by a device pool change.
		/// </summary>
		private void updateRecordingProfile()
		{
			try
			{
				Hashtable ht = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbRecordingSigPort) || cbDevicePool.isChanged())
				{
					ht.Add("apatSigPort", new CAttribute("apatSigPort", tbRecordingSigPort.Text));
				}

				if (Common.isUpdateAttribute(m_oContentType, ckRecordingService))
				{
					String value = "FALSE";
					if (ckRecordingService.Checked)
					{
						value = "TRUE";
					}

					ht.Add("apatServiceEnable", new CAttribute("apatServiceEnable", value));
				}

				if (ht.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sRecordingProfileDn, ht);
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, "Recording Server update failed! : " + ex.Message, "Recording Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Uses the same two-attribute pattern as updateRecordingProfile, against the IVR profile
		/// DN.
		/// </summary>
		private void updateIvrProfile()
		{
			try
			{
				Hashtable ht = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbIvrSigPort) || cbDevicePool.isChanged())
				{
					ht.Add("apatSigPort", new CAttribute("apatSigPort", tbIvrSigPort.Text));
				}

				if (Common.isUpdateAttribute(m_oContentType, ckIvrService))
				{
					String value = "FALSE";
					if (ckIvrService.Checked)
					{
						value = "TRUE";
					}

					ht.Add("apatServiceEnable", new CAttribute("apatServiceEnable", value));
				}

				if (ht.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sIvrProfileDn, ht);
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, "IVR Server update failed! : " + ex.Message, "IVR Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Unlike the other profiles, the port is written only when its own box changed; a device
		/// pool change does not force it.
		/// </summary>
		private void updateTranscodingProfile()
		{
			try
			{
				Hashtable ht = new Hashtable();
				if (Common.isUpdateAttribute(m_oContentType, tbTransSigPort))
				{
					ht.Add("apatSigPort", new CAttribute("apatSigPort", tbTransSigPort.Text));
				}

				if (Common.isUpdateAttribute(m_oContentType, ckTranscodingService))
				{
					String value = "FALSE";
					if (ckTranscodingService.Checked)
					{
						value = "TRUE";
					}

					ht.Add("apatServiceEnable", new CAttribute("apatServiceEnable", value));
				}

				if (ht.Count > 0)
				{
					((DServer)m_oServerNode.DS).Ldap.setPropertyMultiValue(m_sTransProfileDn, ht);
				}
			}
			catch (Exception ex)
			{
				Debug.println(ex.ToString());
				MessageBox.Show(this, "Transcoding Server update failed! : " + ex.Message, "Transcoding Server", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Returns true when Common.isUpdateAttribute reports any of the four digit-timeout
		/// controls, for the current content type. The caller decides what to do with the result.
		/// </summary>
		private bool IsCmTimeoutConfChanged()
		{
			IDataModel[] controls = new IDataModel[] { 
                            tbInitialDigitTimeout, tbInterDigitTimout
                            , tbSecondInterDigitTimeout, tbNumberOfDigit 
                        };

			return Common.isUpdateAttribute(m_oContentType, controls);
		}

		/// <summary>
		/// Covers the SIP timers, retry settings, response and SDP type combos, and the NAT
		/// checkbox as one group.
		/// </summary>
		private bool IsCmSipConfChanged()
		{
			IDataModel[] controls = new IDataModel[] { 
                            tbRetryCount, tbInviteExpireTimeout, tbRetryTimeout
                            , tbMinimumSessionExpire, tbRegisterExpireTimeout, cbResponseType
                            , cbSdpType, ckForceNatSupport 
                        };

			return Common.isUpdateAttribute(m_oContentType, controls);
		}

		/// <summary>
		/// Covers the SSCP keep-alive, retry and packet-size boxes as one group.
		/// </summary>
		private Boolean IsCmSscpConfChanged()
		{
			IDataModel[] controls = new IDataModel[] { 
                            tbSscpKeepAliveTimeout, tbSscpRetryCount, tbSscpRetryTimeout, tbSscpPacketSize
                        };

			return Common.isUpdateAttribute(m_oContentType, controls);
		}

		/// <summary>
		/// Closing raises FormClosed, which detaches the SSCP handlers.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region < Form Event >

		/// <summary>
		/// Removing a handler built with new works because delegates with the same target and
		/// method compare equal. Without this, the providers' events would keep the closed form
		/// alive and keep calling into it. m_oProvider is detached from OnSscpReceived, and the
		/// others from OnSscpStatusReceived. The null checks skip providers that were never
		/// assigned.
		/// </summary>
		private void ServerPropertiesFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (m_oProvider != null)
			{
				m_oProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpReceived);
			}

			if (m_oCmProvider != null)
			{
				m_oCmProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oMcuProvider != null)
			{
				m_oMcuProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oPsProvider != null)
			{
				m_oPsProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oMediaProvider != null)
			{
				m_oMediaProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oUmsProvider != null)
			{
				m_oUmsProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oRtpProxyProvider != null)
			{
				m_oRtpProxyProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oRecordingProvider != null)
			{
				m_oRecordingProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oIvrProvider != null)
			{
				m_oIvrProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}

			if (m_oTranscodingProvider != null)
			{
				m_oTranscodingProvider.OnSscpReceived -= new SscpReceivedHandler(OnSscpStatusReceived);
			}
		}

		#endregion
	}
}
