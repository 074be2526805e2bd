/*
 * Handles asynchronous SSCP command-line replies for a server properties form and fills its lists
 * and status labels from the XML they carry; it also uploads and downloads the license file over
 * FTP. Replies may arrive off the UI thread, so each handler re-posts itself with BeginInvoke
 * before touching any control. It then checks the result code and picks a parser by the command
 * text the reply echoes. Several steps depend on getDefHost, which reads the checked row of the
 * interface list, so that list must be filled before the binding parse or an FTP action picks the
 * right host. The remaining members fill combo boxes with fixed choices and open child property
 * dialogs.
 */
#region Using Directives

using System;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using weltedex;
using weltedex.share;
using weltedex.debug;
using weltedex.ldap;
using weltedex.comm;
using weltedex.sscp;
using weltedex.sscp.manager;
using weltedex.sscp.provider;
using weltedex.share.control;
using ListViewEmbeddedControls;
using weltedex.ui.system;
using weltedex.ui.system.prop;

#endregion

namespace weltedex.ui.device.prop
{
	public partial class ServerPropertiesFrm : System.Windows.Forms.Form
	{
		#region SSCP

		/// <summary>
		/// Parses "sscp smm" replies. Entries under "servers" go to lvInternals when their ip
		/// equals getDefHost and to lvServers otherwise; entries under "clients" go to lvClients.
		/// Rows are appended to what the lists already hold, never replaced.
		/// </summary>
		private void OnSscpStatusReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			if (this.InvokeRequired)
			{
				// Re-posts the call with the same arguments to the UI thread and returns; the work
				// below runs only in the marshalled second call.
				this.BeginInvoke(new SscpReceivedHandler(OnSscpStatusReceived), new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
				return;
			}
			try
			{
				switch (nCommandId)
				{
					case (int)Cmds.SSCP_CLI:
						SscpCliResult result;

						result = (SscpCliResult)arg;
						// The cursor is reset before the result check, so both the error path and
						// the success path leave it at the default.
						this.Cursor = Cursors.Default;

						if (result.ResultId != (int)SscpResultCode.SUCCESS_RESULT_CODE)
						{
							MessageBox.Show(this, result.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						// Any command text that contains the phrase qualifies, not only an exact
						// match.
						if (result.Cli.IndexOf("sscp smm") != -1)
						{
							// Holds the form instance while rows are appended, which serializes
							// this with any other code that locks the same object.
							lock (this)
							{
								try
								{
									XmlDocument doc = new XmlDocument();
									// With no resolver, LoadXml does not fetch external DTDs or
									// entities named in the reply.
									doc.XmlResolver = null;
									doc.LoadXml(result.ResultText);

									// Numbering continues from the current row counts: with 3 rows
									// already in lvServers, the next new server row is numbered
									// "4".
									int iInternalIndex = lvInternals.Items.Count;
									int iServerIndex = lvServers.Items.Count;
									int iClientIndex = lvClients.Items.Count;
				
									XmlNodeList oServersList = doc.GetElementsByTagName("servers");
									for (int i = 0; i < oServersList.Count; ++i)
									{
										XmlNode node1 = oServersList[i];
										for (int j = 0; j < node1.ChildNodes.Count; ++j)
										{
											XmlNode node2 = node1.ChildNodes[j];
											XmlAttribute oCue = null;
											XmlAttribute oSue = null;
											XmlAttribute oHostAttr = null;
											XmlAttribute oPortAttr = null;
											XmlAttribute oBindingAttr = null;
											XmlAttribute oPolicyAttr = null;

											// The c and s values are joined as "c->s" for the name
											// column; together with ip and pt they form the key
											// used to detect duplicates. If any of the six
											// attributes is absent, reading its Value throws, the
											// catch below logs it, and the rest of the reply is
											// dropped while rows already added stay.
											oCue = node2.Attributes.GetNamedItem("c") as XmlAttribute;
											oSue = node2.Attributes.GetNamedItem("s") as XmlAttribute;
											oHostAttr = node2.Attributes.GetNamedItem("ip") as XmlAttribute;
											oPortAttr = node2.Attributes.GetNamedItem("pt") as XmlAttribute;
											oBindingAttr = node2.Attributes.GetNamedItem("st") as XmlAttribute;
											oPolicyAttr = node2.Attributes.GetNamedItem("pl") as XmlAttribute;

											if (getDefHost().CompareTo(oHostAttr.Value) == 0)
											{
												// A row is added only when no existing row has the
												// same name, ip and port, so a repeated reply adds
												// nothing new.
												if (prvGetIsDuplicate(lvInternals, oCue.Value + "->" + oSue.Value, oHostAttr.Value, oPortAttr.Value))
												{
													iInternalIndex++;
													String[] row = new String[]
													{
														iInternalIndex.ToString(),
														oCue.Value + "->" + oSue.Value,
														oHostAttr.Value,
														oPortAttr.Value,
														prvGetStatusString(oBindingAttr.Value),
														oPolicyAttr.Value
													};

													MnmItem item = new MnmItem(row);
													lvInternals.Items.Add(item);
												}
											}
											else
											{
												if (prvGetIsDuplicate(lvServers, oCue.Value + "->" + oSue.Value, oHostAttr.Value, oPortAttr.Value))
												{
													iServerIndex++;
													String[] row = new String[] 
													{
														iServerIndex.ToString(),
														oCue.Value + "->" + oSue.Value,
														oHostAttr.Value,
														oPortAttr.Value,
														prvGetStatusString(oBindingAttr.Value),
														oPolicyAttr.Value
													};

													MnmItem item = new MnmItem(row);
													lvServers.Items.Add(item);
												}
											}
										}
									}

									// Client entries are read with the same attribute layout and
									// duplicate rule as the server entries above.
									XmlNodeList oClientsList = doc.GetElementsByTagName("clients");						
									for (int i = 0; i < oClientsList.Count; ++i)
									{
										XmlNode node1 = oClientsList[i];

										for (int j = 0; j < node1.ChildNodes.Count; ++j)
										{
											XmlNode node2 = node1.ChildNodes[j];

											XmlAttribute oCue = null;
											XmlAttribute oSue = null;
											XmlAttribute oHostAttr = null;
											XmlAttribute oPortAttr = null;
											XmlAttribute oBindingAttr = null;
											XmlAttribute oPolicyAttr = null;

											oCue = node2.Attributes.GetNamedItem("c") as XmlAttribute;
											oSue = node2.Attributes.GetNamedItem("s") as XmlAttribute;
											oHostAttr = node2.Attributes.GetNamedItem("ip") as XmlAttribute;
											oPortAttr = node2.Attributes.GetNamedItem("pt") as XmlAttribute;
											oBindingAttr = node2.Attributes.GetNamedItem("st") as XmlAttribute;
											oPolicyAttr = node2.Attributes.GetNamedItem("pl") as XmlAttribute;

											if (getDefHost().CompareTo(oHostAttr.Value) == 0)
											{
												
											}
											else
											{
												if (prvGetIsDuplicate(lvClients, oCue.Value + "->" + oSue.Value, oHostAttr.Value, oPortAttr.Value))
												{
													iClientIndex++;
													String[] row = new String[]
													{
														iClientIndex.ToString(),
														oCue.Value + "->" + oSue.Value,
														oHostAttr.Value,
														oPortAttr.Value,
														prvGetStatusString(oBindingAttr.Value),
														oPolicyAttr.Value
													};

													MnmItem item = new MnmItem(row);
													lvClients.Items.Add(item);
												}
											}
										}
									}
								}
								catch (Exception ex)
								{
									// Parse failures are only logged; the user sees no message and
									// the lists keep whatever rows were added before the failure.
									weltedex.debug.DebugView.Debug.println(ex.ToString());
								}
							}
						}
					break;
				}
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Scans every row linearly and compares columns 1 to 3 as strings. It returns false at the
		/// first row that matches all three and true when none does, so true means the row may be
		/// added. Column 0, the running number, is ignored.
		/// </summary>
		private bool prvGetIsDuplicate(CListView oListView, string sServer, string sIp, string sPort)
		{
			for (int i = 0 ; i < oListView.Items.Count ; i++ )
			{
				MnmItem item = (MnmItem)oListView.Items[i];
				if (item.SubItems[1].Text.CompareTo(sServer) == 0 &&
					item.SubItems[2].Text.CompareTo(sIp) == 0 &&
					item.SubItems[3].Text.CompareTo(sPort) == 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Handles license and binding-status replies. The two command checks are independent, so a
		/// command text containing both phrases runs both parsers on the same result text.
		/// </summary>
		private void OnSscpReceived(int nCommandId, int nCommandType, uint nTarget, object nRequestMsg, object arg, string sSessionIp)
		{
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new SscpReceivedHandler(OnSscpReceived), new object[] { nCommandId, nCommandType, nTarget, nRequestMsg, arg, sSessionIp });
				return;
			}
			try
			{
				switch (nCommandId)
				{
					case (int)Cmds.SSCP_CLI:
						SscpCliResult result;

						result = (SscpCliResult)arg;
						this.Cursor = Cursors.Default;

						if (result.ResultId != (int)SscpResultCode.SUCCESS_RESULT_CODE)
						{
							MessageBox.Show(this, result.ResultName, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return;
						}

						if (result.Cli.IndexOf("show system license xml") != -1)
						{
							parseLicense(result.ResultText);
						}
						
						// Each sscp-binding element carries an id and a numeric status. The id is
						// looked up in m_oStatusTypeList to find which label to update, and ids
						// not in that table are ignored.
						if (result.Cli.IndexOf("show call-manager monitoring sscp-binding") != -1)
						{
							try
							{
								XmlDocument doc = new XmlDocument();
								doc.XmlResolver = null;
								doc.LoadXml(result.ResultText);
								XmlNodeList list = doc.GetElementsByTagName("sscp-binding");
								for (int i = 0; i < list.Count; i++)
								{
									XmlNode pAnVariable = list.Item(i);
									XmlAttribute attribute = (XmlAttribute)pAnVariable.Attributes.GetNamedItem("id");
									String sTmp = attribute.Value;
									attribute = (XmlAttribute)pAnVariable.Attributes.GetNamedItem("status");
									String sValue = attribute.Value;
									// A non-numeric status throws here, which ends the loop;
									// labels updated by earlier elements keep their new text.
									int iStatus = Int32.Parse(sValue);

									if (m_oStatusTypeList.ContainsKey(sTmp))	//check type
									{
										int iType = (int)m_oStatusTypeList[sTmp];
										// Each type value from 1 to 6 selects one status label,
										// and the status number decides that label's text and
										// color.
										switch (iType)
										{
											case 1:
												prvUpdateServerStatus(iStatus, lbMcuStatus);
												break;

											case 2:
												prvUpdateServerStatus(iStatus, lbMediaStatus);
												break;

											case 3:
												prvUpdateServerStatus(iStatus, lbUmsStatus);
												break;

											case 4:
												prvUpdateServerStatus(iStatus, lbRecordingStatus);
												break;

											case 5:
												prvUpdateServerStatus(iStatus, lbIvrStatus);
												break;

											case 6:
												prvUpdateServerStatus(iStatus, lbRTPProxyStatus);
												break;

											default:
												lbMcuStatus.Text = "(Unknown)";
												lbMcuStatus.ForeColor = Color.Gray;
											break;
										}
									}
								}
							}
							catch (Exception ex)
							{
								weltedex.debug.DebugView.Debug.println(ex.ToString());
							}
						}
					break;
				}
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}

		/// <summary>
		/// Exact, case-sensitive match; any other binding value, including an empty string, gives
		/// "Unknown".
		/// </summary>
		private String prvGetStatusString(String sBinding)
		{
			switch (sBinding)
			{
				case "BIND":
					return "In Service";

				case "UNBIND":
					return "Out of Service";

				default:
					return "Unknown";
			}
		}

		/// <summary>
		/// The label text always comes from Common.GetServerStatusPropertiesString; only the color
		/// depends on the value: 0 is gray, 1 is blue, and any other value, negatives included, is
		/// red.
		/// </summary>
		private void prvUpdateServerStatus(int nStatus, Label oLabel)
		{
			if (nStatus == 0)
			{
				oLabel.Text = Common.GetServerStatusPropertiesString(nStatus);
				oLabel.ForeColor = Color.Gray;
			}
			else if (nStatus == 1)
			{
				oLabel.Text = Common.GetServerStatusPropertiesString(nStatus);
				oLabel.ForeColor = Color.Blue;
			}
			else
			{
				oLabel.Text = Common.GetServerStatusPropertiesString(nStatus);
				oLabel.ForeColor = Color.Red;
			}
		}

		/// <summary>
		/// Clears lvLicense first, so each reply replaces the whole list. Every child of each
		/// service element becomes one row of service name, desc and value, with the child's id
		/// stored as the item Id. A missing name gives an empty title, and a missing desc or value
		/// leaves that cell null.
		/// </summary>
		private void parseLicense(string sResultText)
		{
			try
			{
				lvLicense.Items.Clear();
				XmlDocument doc = new XmlDocument();
				doc.XmlResolver = null;
				doc.LoadXml(sResultText);
				XmlNodeList nodeLst = doc.GetElementsByTagName("service");

				for (int i = 0 ; i < nodeLst.Count ; i++)
				{
					XmlNode node = nodeLst[i];
					XmlAttribute attribute = node.Attributes.GetNamedItem("name") as XmlAttribute;

					string sTitle = "";
					if (attribute != null)
					{
						sTitle = attribute.Value;
					}

					for (int j = 0 ; j < node.ChildNodes.Count ; j++)
					{
						XmlNode childNode = node.ChildNodes[j];
						XmlAttribute aId = childNode.Attributes.GetNamedItem("id") as XmlAttribute;
						XmlAttribute aDesc = childNode.Attributes.GetNamedItem("desc") as XmlAttribute;
						XmlAttribute aValue = childNode.Attributes.GetNamedItem("value") as XmlAttribute;
						
						String[] sItems = new String[3];
						sItems[0] = sTitle;
						if (aDesc != null)
						{
							sItems[1] = aDesc.Value;
						}

						if (aValue != null)
						{
							sItems[2] = aValue.Value;
						}
						
						MnmItem item = new MnmItem(sItems);
						if (aId != null)
						{
							item.Id = aId.Value;
						}

						lvLicense.Items.Add(item);
					}
				}
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
			}
		}

		#endregion

		/// <summary>
		/// The ids are stored as the strings "1" and "2"; "Allowed" is preselected.
		/// </summary>
		private void InitCIDShowType()
		{
			cbPresentation.Items.Clear();
			cbPresentation.Items.Add(new ListObject((1).ToString(), "Allowed"));
			cbPresentation.Items.Add(new ListObject((2).ToString(), "Restricted"));
			cbPresentation.SelectedIndex = 0;
		}

		private void InitCACCombo()
		{
			cbCacMode.Items.Clear();
			cbCacMode.Items.Add(new ListObject("min", "Min."));
			cbCacMode.Items.Add(new ListObject("max", "Max."));
			cbCacMode.SelectedIndex = 0;
		}

		// ids of res.sdp.type, as CmDevicesPropertiesFrm stores them
		private enum SdpType { WithSdp = 1, WithoutSdp = 2, Default = 3 }

		/// <summary>
		/// Fills the response-type and SDP-type combos. Response types use their own names as ids,
		/// while SDP types use the SdpType values as ids.
		/// </summary>
		private void InitResponseCombo()
		{
			cbResponseType.Items.Clear();
			cbSdpType.Items.Clear();

			cbResponseType.Items.Add(new ListObject("default", "default"));
			cbResponseType.Items.Add(new ListObject("alert", "alert"));
			cbResponseType.Items.Add(new ListObject("progress", "progress"));
			cbResponseType.SelectedIndex = 0;

			cbSdpType.Items.Add(new ListObject((int)SdpType.WithSdp, "with-sdp"));
			cbSdpType.Items.Add(new ListObject((int)SdpType.WithoutSdp, "without-sdp"));
			cbSdpType.Items.Add(new ListObject((int)SdpType.Default, "default"));
			// Index 2 preselects the "default" entry, whose id is SdpType.Default (3).
			cbSdpType.SelectedIndex = 2;
		}

		private void InitLanguageCombo()
		{
			cbLanguage.Items.Clear();
			cbLanguage.Items.Add(new ListObject("ko", "Korean"));
			cbLanguage.Items.Add(new ListObject("en", "English"));
			// Index 1 preselects English.
			cbLanguage.SelectedIndex = 1;
		}

		#region License

		/// <summary>
		/// Sends a user-chosen .dat file by FTP to getDefHost, using the user id, password and
		/// control port typed on the form. A non-numeric port throws and is shown in the error box
		/// below.
		/// </summary>
		private void btnUploadLicense_Click(object sender, EventArgs e)
		{
			OpenFileDialog openDlg = new OpenFileDialog();
			openDlg.Filter = "License Files(*.dat)|*.dat";
			openDlg.Multiselect = false;
			openDlg.FilterIndex = 1;
			openDlg.RestoreDirectory = true;

			if (openDlg.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

			FtpClient oFtp = null;
			try
			{
				Cursor = Cursors.WaitCursor;				
				oFtp = new FtpClient(getDefHost(), tbUserId.Text, tbUserPwd.Text, 3, Int32.Parse(tbFtpCtrlPort.Text));
				oFtp.Connect();

				// Reads the model entry from LDAP; when apatStorageT is 4, the remote directory is
				// changed before the transfer, otherwise the login directory is used.
				Hashtable oProperties = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sModelDn);
				if (oProperties.ContainsKey("apatStorageT") == true)
				{
					int iStorageType = Int32.Parse(((CAttribute)oProperties["apatStorageT"]).Value);
					if (iStorageType == 4)
					{
						oFtp.ChangeDir("/home/run/apos");
					}
				}

				oFtp.Upload(openDlg.FileName);
				// A reboot command is sent only when the user confirms and a provider exists. A
				// failure to send it is logged only, so a completed upload is not reported as an
				// error.
				if (MessageBox.Show(this, "Upload completed! \r\nDo you want to reboot system to apply the changes?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					try
					{
						string sHost = getDefHost();
						if (m_oProvider != null)
						{
							m_oProvider.beginSendCli("reboot");
						}
					}
					catch (Exception ex)
					{
						weltedex.debug.DebugView.Debug.println(ex.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs whether the transfer succeeded, failed or the connect threw. oFtp is still
				// null when the constructor itself threw, so there is nothing to close in that
				// case.
				if (oFtp != null)
				{
					oFtp.Close();
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Mirrors the upload: it uses the same host, credentials and directory choice, then
		/// fetches the remote license.dat to the path the user picked.
		/// </summary>
		private void btnDownloadLicense_Click(object sender, EventArgs e)
		{
			SaveFileDialog saveDlg = new SaveFileDialog();
			saveDlg.Filter = "License Files(*.dat)|*.dat";
			saveDlg.FileName = "license.dat";
			saveDlg.FilterIndex = 1;
			saveDlg.RestoreDirectory = true;
			if (saveDlg.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

			FtpClient oFtp = null;
			try
			{
				Cursor = Cursors.WaitCursor;
				oFtp = new FtpClient(getDefHost(), tbUserId.Text, tbUserPwd.Text, 3, Int32.Parse(tbFtpCtrlPort.Text));
				oFtp.Connect();

				Hashtable oProperties = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sModelDn);
				if (oProperties.ContainsKey("apatStorageT") == true)
				{
					int iStorageType = Int32.Parse(((CAttribute)oProperties["apatStorageT"]).Value);
					if (iStorageType == 4)
					{
						oFtp.ChangeDir("/home/run/apos");
					}
			}
				
				oFtp.Download("license.dat", saveDlg.FileName);
				MessageBox.Show(this, "Download completed!", "Download", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex)
			{
				weltedex.debug.DebugView.Debug.println(ex.ToString());
				MessageBox.Show(this, ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (oFtp != null)
				{
					oFtp.Close();
				}
				Cursor = Cursors.Default;
			}
		}

		private void btnLicenseRefresh_Click(object sender, EventArgs e)
		{
			loadLicenseInfo();
		}

		#endregion

		#region Get Method

		/// <summary>
		/// Returns column 1 of the first interface row whose embedded control in column 3 is a
		/// checked CCheckBox. If no row is checked or the list is empty, it falls back to a fixed
		/// local address. The result is both the FTP host and the test that splits internal from
		/// external servers.
		/// </summary>
		private string getDefHost()
		{
			//native ip
			for (int i = 0; i < lvInterface.Items.Count; i++ )
			{
				object oCtrl = lvInterface.GetEmbeddedControl(3, i);
				CCheckBox oCheck = oCtrl as CCheckBox;
				if (oCheck != null && oCheck.Checked == true)
				{
					MnmItem item = (MnmItem)lvInterface.Items[i];
					return item.SubItems[1].Text;
				}
			}
			return "127.0.0.1";
		}

		public string getDeviceDn()
		{
			return m_sDeviceDn;
		}

		public CListView getRtpProxyIpv4Ctrl()
		{
			return lvRtpProxyIPv4;
		}

		public CListView getRtpProxyIpv6Ctrl()
		{
			return lvRtpProxyIPv6;
		}
		#endregion
		
		/// <summary>
		/// The dialog receives this form, which exposes both RTP proxy lists through
		/// getRtpProxyIpv4Ctrl and getRtpProxyIpv6Ctrl.
		/// </summary>
		private void btnAddIpv4_Click(object sender, EventArgs e)
		{
			NetworkDomainProperties oDialog = new NetworkDomainProperties(this, m_oServerNode, Common.IP_IPv4);
			oDialog.ShowDialog(this);
		}

		private void btnDeleteIpv4_Click(object sender, EventArgs e)
		{
			// Only the first selected row is removed, even when several are selected.
			if(lvRtpProxyIPv4.SelectedItems.Count > 0)
			{
				lvRtpProxyIPv4.SelectedItems[0].Remove();
			}
		}

		private void btnAddIpv6_Click(object sender, EventArgs e)
		{
			NetworkDomainProperties oDialog = new NetworkDomainProperties(this, m_oServerNode, Common.IP_IPv6);
			oDialog.ShowDialog(this);
		}

		private void btnDeleteIpv6_Click(object sender, EventArgs e)
		{
			if(lvRtpProxyIPv6.SelectedItems.Count > 0)
			{
				lvRtpProxyIPv6.SelectedItems[0].Remove();
			}
		}

		/// <summary>
		/// Shared by both RTP proxy lists. Any sender that is not the IPv4 list is treated as the
		/// IPv6 list, and the selected item is passed by ref to the dialog.
		/// </summary>
		private void lvRtpProxyIPv4_DoubleClick(object sender, EventArgs e)
		{
			if(((CListView)sender).Equals(lvRtpProxyIPv4) )
			{
				MnmItem item = lvRtpProxyIPv4.SelectedItems[0] as MnmItem;
				if(item != null)
				{
					NetworkDomainProperties oDialog = new NetworkDomainProperties(this, m_oServerNode, Common.IP_IPv4, ref item);
					oDialog.ShowDialog(this);
				}
			}
			else
			{
				MnmItem item = lvRtpProxyIPv6.SelectedItems[0] as MnmItem;
				if(item != null)
				{
					NetworkDomainProperties oDialog = new NetworkDomainProperties(this, m_oServerNode, Common.IP_IPv6, ref item);
					oDialog.ShowDialog(this);
				}
			}
		}


		#region UI Event Handler

		/// <summary>
		/// The link is enabled only when the selected pool's id is neither -1 nor 0; a null
		/// selection disables it.
		/// </summary>
		private void cbDevicePool_SelectedIndexChanged(object sender, EventArgs e)
		{
			ListObject item = (ListObject)cbDevicePool.SelectedItem;
			if(item != null && item.GetId() != -1 && item.GetId() != 0)
			{
				llDevicePool.Enabled = true;
			}
			else
			{
				llDevicePool.Enabled = false;
			}
		}

		private void llDevicePool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			ListObject item = (ListObject)cbDevicePool.SelectedItem;
			if(item != null && item.GetId() != -1 && item.GetId() != 0)
			{
				DevicePoolPropertiesFrm frm = new DevicePoolPropertiesFrm(null, m_oServerNode, item.Entry.getDn());
				frm.ShowDialog(this);
			}
		}

		/// <summary>
		/// Calls the handler with null arguments to bring the link state in line after code changes
		/// the selection without a user event.
		/// </summary>
		private void changedAllCombo()
		{
			cbDevicePool_SelectedIndexChanged(null, null);
		}

		#endregion

		#region Interface

		/// <summary>
		/// Opens the interface property dialog for the first selected interface, using the Id
		/// stored on its row.
		/// </summary>
		private void miInfProperties_Click(object sender, System.EventArgs e)
		{
			if (lvInterface.SelectedItems.Count > 0)
			{
				MnmItem item = (MnmItem)lvInterface.SelectedItems[0];
				weltedex.ui.services.cm.devices.prop.CmInterfacePropertiesFrm dlg 
					= new weltedex.ui.services.cm.devices.prop.CmInterfacePropertiesFrm(m_oServerNode, item.Id);
				dlg.ShowDialog(this);
			}
		}

		#endregion
	}
}
