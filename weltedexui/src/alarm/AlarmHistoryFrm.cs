/*
 * Shows the alarm history of one device in a dialog. The constructor records the server node and
 * directory entry, selects the preset time window, and reads the host, HTTP credentials and FTP
 * port from LDAP into fields. On Search, the chosen window becomes a list of daily log names
 * (yyyyMMdd.log). Those files are fetched by FTP from /hd/alarm into a local folder and parsed
 * line by line into the list view. isSearchResult re-reads the checkbox, pickers and combo box for
 * every line, so both file selection and line filtering follow the controls' current state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;

using weltedex.comm;
using weltedex.share;
using weltedex.debug;

namespace weltedex.ui.alarm
{
	public class AlarmHistoryFrm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.StatusStrip statusStrip1;
        private MRG.Controls.UI.LoadingCircleToolStripMenuItem slbAnimation;
        private System.Windows.Forms.Panel panel1;
        private weltedex.share.control.CComboBox cbAlarmRange;
		private System.Windows.Forms.Label label2;
        private weltedex.share.control.CListView lvAlarm;
        private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
        private DateTimePicker dtpStartDateTime;
        private weltedex.share.control.CCheckBox ckRange;
        private Button btnSearch;
        private DateTimePicker dtpEndDateTime;
        private Label label3;
        private ToolStripStatusLabel slbStatus;
        
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Preset window passed in by the caller; initAlarmFilter maps it to a combo index, and any
        /// value other than the 1-hour and 12-hour members selects the last entry.
        /// </summary>
        private AlarmHistoryRange m_oAlarmHistoryFilter = AlarmHistoryRange.alarm1Hour;
        private MenuNode m_oServerNode = null;
        
        /// <summary>
        /// Directory name of the device entry; loadConnectionInfo reads its properties and, for CM
        /// profile entries, searches the directory beneath it.
        /// </summary>
        private string m_sDn = "";

        /// <summary>
        /// Connection defaults for the FTP download; loadConnectionInfo overwrites the host from
        /// LDAP, and overwrites the user, password and port only when apatProps carries the
        /// matching keys.
        /// </summary>
        private string m_sHost = "127.0.0.1";
        private string m_sId = "root";
        private string m_sPwd = "<password>";
        /// <summary>
        /// Kept as text and parsed with int.Parse in downloadAlarmFiles, so a non-numeric value
        /// surfaces there as an exception that btnSearch_Click reports to the user.
        /// </summary>
        private string m_sFtpPort = "21";

		public AlarmHistoryFrm(MenuNode oServerNode, string sDn, AlarmHistoryRange oHistoryFilter)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //
            // Designer의 AlarmHistoryRange가 1 range여서 Developer의 AlarmHistoryRange 맞게 변형
            //
            m_oServerNode = oServerNode;
            m_sDn = sDn;
            // The filter must be stored before initAlarmFilter runs, because that method picks the
            // selected combo entry from it.
            m_oAlarmHistoryFilter = oHistoryFilter;
            initAlarmFilter();

            //
            // LDAP에서 주소 정보 확인
            //
            loadConnectionInfo();

            // Set after loadConnectionInfo so the title shows the resolved host, or the default if
            // the lookup failed.
            this.Text = "Alarm History (" + m_sHost + ")";
		}

		protected override void Dispose( bool disposing )
		{
			// Only explicit disposal releases the designer container; finalizer calls skip managed
			// components.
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
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slbAnimation = new MRG.Controls.UI.LoadingCircleToolStripMenuItem();
            this.slbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.dtpEndDateTime = new System.Windows.Forms.DateTimePicker();
            this.dtpStartDateTime = new System.Windows.Forms.DateTimePicker();
            this.ckRange = new weltedex.share.control.CCheckBox();
            this.cbAlarmRange = new weltedex.share.control.CComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lvAlarm = new weltedex.share.control.CListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slbAnimation,
            this.slbStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 417);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip1.Size = new System.Drawing.Size(758, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slbAnimation
            // 
            this.slbAnimation.LoadingCircleControl.AccessibleName = "slbAnimation";
            this.slbAnimation.LoadingCircleControl.Active = true;
            this.slbAnimation.LoadingCircleControl.Color = System.Drawing.Color.SteelBlue;
            this.slbAnimation.LoadingCircleControl.InnerCircleRadius = 8;
            this.slbAnimation.LoadingCircleControl.Location = new System.Drawing.Point(0, 0);
            this.slbAnimation.LoadingCircleControl.Name = "loadingCircleToolStripMenuItem1";
            this.slbAnimation.LoadingCircleControl.NumberSpoke = 24;
            this.slbAnimation.LoadingCircleControl.OuterCircleRadius = 9;
            this.slbAnimation.LoadingCircleControl.RotationSpeed = 100;
            this.slbAnimation.LoadingCircleControl.Size = new System.Drawing.Size(26, 20);
            this.slbAnimation.LoadingCircleControl.SpokeThickness = 4;
            this.slbAnimation.LoadingCircleControl.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.IE7;
            this.slbAnimation.LoadingCircleControl.TabIndex = 1;
            this.slbAnimation.LoadingCircleControl.Text = "loadingCircleToolStripMenuItem1";
            this.slbAnimation.LoadingCircleControl.Visible = false;
            this.slbAnimation.Name = "slbAnimation";
            this.slbAnimation.Size = new System.Drawing.Size(26, 20);
            this.slbAnimation.Text = "loadingCircleToolStripMenuItem1";
            this.slbAnimation.Visible = false;
            // 
            // slbStatus
            // 
            this.slbStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.slbStatus.BorderStyle = System.Windows.Forms.Border3DStyle.Adjust;
            this.slbStatus.Name = "slbStatus";
            this.slbStatus.Size = new System.Drawing.Size(4, 17);
            this.slbStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSearch);
            this.panel1.Controls.Add(this.dtpEndDateTime);
            this.panel1.Controls.Add(this.dtpStartDateTime);
            this.panel1.Controls.Add(this.ckRange);
            this.panel1.Controls.Add(this.cbAlarmRange);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(758, 37);
            this.panel1.TabIndex = 5;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(620, 6);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // dtpEndDateTime
            // 
            this.dtpEndDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpEndDateTime.Enabled = false;
            this.dtpEndDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndDateTime.Location = new System.Drawing.Point(484, 9);
            this.dtpEndDateTime.Name = "dtpEndDateTime";
            this.dtpEndDateTime.ShowUpDown = true;
            this.dtpEndDateTime.Size = new System.Drawing.Size(130, 20);
            this.dtpEndDateTime.TabIndex = 3;
            // 
            // dtpStartDateTime
            // 
            this.dtpStartDateTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
            this.dtpStartDateTime.Enabled = false;
            this.dtpStartDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartDateTime.Location = new System.Drawing.Point(324, 9);
            this.dtpStartDateTime.Name = "dtpStartDateTime";
            this.dtpStartDateTime.ShowUpDown = true;
            this.dtpStartDateTime.Size = new System.Drawing.Size(130, 20);
            this.dtpStartDateTime.TabIndex = 3;
            // 
            // ckRange
            // 
            this.ckRange.AutoSize = true;
            this.ckRange.Location = new System.Drawing.Point(240, 11);
            this.ckRange.Name = "ckRange";
            this.ckRange.Size = new System.Drawing.Size(84, 17);
            this.ckRange.TabIndex = 2;
            this.ckRange.Text = "Range From";
            this.ckRange.UseVisualStyleBackColor = true;
            this.ckRange.CheckedChanged += new System.EventHandler(this.ckRange_CheckedChanged);
            // 
            // cbAlarmRange
            // 
            this.cbAlarmRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAlarmRange.FormattingEnabled = true;
            this.cbAlarmRange.Location = new System.Drawing.Point(90, 8);
            this.cbAlarmRange.Name = "cbAlarmRange";
            this.cbAlarmRange.Size = new System.Drawing.Size(120, 21);
            this.cbAlarmRange.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(462, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(20, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "To";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Alarm Range";
            // 
            // lvAlarm
            // 
            this.lvAlarm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            this.lvAlarm.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAlarm.FullRowSelect = true;
            this.lvAlarm.GridLines = true;
            this.lvAlarm.IsSubItemNotChanged = false;
            this.lvAlarm.Location = new System.Drawing.Point(0, 37);
            this.lvAlarm.Name = "lvAlarm";
            this.lvAlarm.Size = new System.Drawing.Size(758, 380);
            this.lvAlarm.TabIndex = 6;
            this.lvAlarm.UseCompatibleStateImageBehavior = false;
            this.lvAlarm.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Date/Time";
            this.columnHeader2.Width = 150;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Host";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Severity";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Message";
            this.columnHeader5.Width = 400;
            // 
            // AlarmHistoryFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(758, 439);
            this.Controls.Add(this.lvAlarm);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "AlarmHistoryFrm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Alarm History";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void initAlarmFilter()
        {
            // Each entry's id is an hour count that btnSearch_Click and isSearchResult subtract
            // from the current time; the third entry's id of 24 is applied the same way, as the
            // last 24 hours from now.
            cbAlarmRange.Items.Clear();
            cbAlarmRange.Items.Add(new ListObject(1, "Latest 1 Hour Alarms"));
            cbAlarmRange.Items.Add(new ListObject(12, "Latest 12 Hour Alarms"));
            cbAlarmRange.Items.Add(new ListObject(24, "Today Alarms"));
            // The indexes set below follow the order of the three Add calls above, so reordering
            // those entries requires changing these indexes.
            if (m_oAlarmHistoryFilter == AlarmHistoryRange.alarm1Hour)
            {
                cbAlarmRange.SelectedIndex = 0;
            }
            else if (m_oAlarmHistoryFilter == AlarmHistoryRange.alarm12Hour)
            {
                cbAlarmRange.SelectedIndex = 1;
            }
            else
            {
                cbAlarmRange.SelectedIndex = 2;
            }
        }

        /// <summary>
        /// LDAP에서 AP의 연결 정보(IP, HTTP ID/PWD, FTP Port)를 확인.
        /// 연결 정보는 Text의 뒤에 연결 IP가 붙는데, 이때 넣어줌
        /// </summary>
        private void loadConnectionInfo()
        {
            try
            {
                // The cast requires the node's data source to be a DServer; any failure here or
                // below is caught at the end and leaves the fields at whatever values were set so
                // far.
                Hashtable oProperty = ((DServer)m_oServerNode.DS).Ldap.getProperty(m_sDn);

                // Host lookup order is the IPv4 attribute, then the IPv6 attribute, then, only for
                // entries under the CM profiles path, the network domains below the entry.
                if (oProperty.ContainsKey("apatIpAddress"))
                {
                    m_sHost = ((ldap.CAttribute)oProperty["apatIpAddress"]).Value as string;
                }
                else if (oProperty.ContainsKey("apatIp6Address"))
                {
                    m_sHost = ((ldap.CAttribute)oProperty["apatIp6Address"]).Value as string;
                }
                else
                {
                    // Entries that lack both address attributes and are not under the CM profiles
                    // path keep the default host.
                    if (m_sDn.IndexOf(Common.PATH_CM_PROFILES) != -1)
                    {
                        string sDefaultHost = Common.GetCmDefaultHost(m_oServerNode.Id, Common.GetRdnValue(m_sDn));
                        string sHost = "";
                        bool bFind = false;
                        string sFirstIp = "";

                        //
                        // CM은 disconnect 되어도 badme가 정상적으로 로드되기 때문에 Default Host를 찾는다.
                        //
                        ArrayList oDomains = ((DServer)m_oServerNode.DS).Ldap.searchDirectory("(objectClass=cmocNetworkDomain)", m_sDn);

                        // Scans every domain: a domain whose address matches the default host
                        // wins, and otherwise the first domain's address is remembered as the
                        // fallback.
                        for (int i = 0; i < oDomains.Count; i++)
                        {
                            ldap.CLdapEntry oDomain = ((ldap.CLdapEntry)oDomains[i]);

                            // The attribute read follows the server's IP version, so on an IPv6
                            // server only cmatIp6 values are compared.
                            if (((DServer)m_oServerNode.DS).IpVersion == DServer.IP_IPv6)
                            {
                                if (oDomain.Attributes.ContainsKey("cmatIp6"))
                                {
                                    sHost = ((ldap.CAttribute)oDomain.Attributes["cmatIp6"]).Value as string;
                                }
                            }
                            else
                            {
                                if (oDomain.Attributes.ContainsKey("cmatIp"))
                                {
                                    sHost = ((ldap.CAttribute)oDomain.Attributes["cmatIp"]).Value as string;
                                }
                            }
                            
                            // sHost is not reset per domain, so a domain lacking the attribute
                            // repeats the previous domain's address in this comparison.
                            if (sHost.CompareTo(sDefaultHost) == 0)
                            {
                                m_sHost = sHost;
                                bFind = true;
                            }
                            else if (i == 0)
                            {
                                // Recorded only for index 0; if the first domain is itself the
                                // match, bFind is already true and this fallback goes unused.
                                sFirstIp = sHost;
                            }
                        }

                        //
                        // 연결 IP를 못찾았는데 DomainList가 있으면 첫번째 것을 연결 IP로 한다.
                        //
                        if (!bFind)
                        {
                            // With no match the first domain's address is used; with no domains at
                            // all, sFirstIp is still empty and becomes the host.
                            m_sHost = sFirstIp;
                        }
                    }
                }

                if (oProperty.ContainsKey("apatProps"))
                {
                    string sProps = ((ldap.CAttribute)oProperty["apatProps"]).Value as string;

                    // CAttributeToken splits apatProps into key/value pairs exposed through Name;
                    // only the three keys below are read, and missing keys leave the defaults in
                    // place.
                    weltedex.comm.CAttributeToken cat = new weltedex.comm.CAttributeToken(sProps);

                    if (cat.Name.ContainsKey("http.id"))
                    {
                        m_sId = cat.Name["http.id"].ToString();
                    }
                    if (cat.Name.ContainsKey("http.pwd"))
                    {
                        m_sPwd = cat.Name["http.pwd"].ToString();
                    }
                    if (cat.Name.ContainsKey("ftp.ctrl.port"))
                    {
                        m_sFtpPort = cat.Name["ftp.ctrl.port"].ToString();
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are only logged, so the form still opens with default or partly loaded
                // connection values.
                DebugView.Debug.println(exc.ToString());
            }
        }
        #endregion
       
        /// <summary>
        /// 알람 발생기간 체크시 시작시간, 종료시간 enable
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ckRange_CheckedChanged(object sender, EventArgs e)
        {
            // The pickers are enabled only in range mode; btnSearch_Click and isSearchResult also
            // read ckRange.Checked to choose between the picker values and the combo window.
            dtpStartDateTime.Enabled = ckRange.Checked;
            dtpEndDateTime.Enabled = ckRange.Checked;
        }

        /// <summary>
        /// 장비의 /hd/alarm 폴더에서 alarm log파일을 FTP로 로컬 alarm 폴더에 다운로드
        /// </summary>
        /// <param name="sFileNames"></param>
        /// <returns></returns>
        private bool downloadAlarmFiles(string[] sFileNames)
        {
            share.FtpClient ftp = null;
            try
            {
                // A failure to connect or to parse the port throws here and, through the rethrow
                // below, reaches btnSearch_Click, which reports it.
                ftp = new share.FtpClient(m_sHost, m_sId, m_sPwd, 5000, int.Parse(m_sFtpPort));

                ftp.ChangeDir("/hd/alarm");
                // The local alarm folder is created on demand so the downloads have a target.
                if (!System.IO.Directory.Exists(Common.SMM_ALARM_FOLDER))
                {
                    System.IO.Directory.CreateDirectory(Common.SMM_ALARM_FOLDER);
                }

                for (int i = 0; i < sFileNames.Length; i++)
                {
                    DebugView.Debug.println("download => " + sFileNames[i]);

                    // Each file is downloaded on its own; a failed download is logged and the
                    // remaining files are still tried.
                    try
                    {
                        ftp.Download(sFileNames[i], Common.SMM_ALARM_FOLDER + "\\" + sFileNames[i]);
                    }
                    catch (Exception e)
                    {
                        DebugView.Debug.println(e.Message);
                    }
                }
                // Returns true once the connection and directory change succeed, even if some
                // individual downloads failed.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // The connection is closed on both success and failure.
                if (ftp != null)
                {
                    ftp.Close();
                }
            }
        }

        /// <summary>
        /// 리스트에 저장된 alarm file log를 모두 읽어 ap,dpu alarm 정보를 화면에 리스트
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            ArrayList alAlarmList = new ArrayList();

            try
            {
                slbAnimation.Visible = true;
                slbStatus.Text = "Alarm loading...";
                this.Cursor = Cursors.WaitCursor;

                //
                // range 알람을 읽어들이기 위해 시작일과 끝일을 만들고 일정기간만큼의 파일리스트를 확보
                //
                DateTime oStartDateTime;
                DateTime oEndDateTime;

                // Range mode lists one file per calendar day, from the start date through the end
                // date.
                if (ckRange.Checked)
                {
                    oStartDateTime = dtpStartDateTime.Value;
                    oEndDateTime = dtpEndDateTime.Value;

                    DateTime oStartTemp = oStartDateTime;

                    // Example: start on day D at 23:00 and end on day D+2 at 01:00; the loop adds
                    // D and D+1, and the line after it adds D+2. If the start date is later than
                    // the end date, the loop is skipped and only the start day's file is listed.
                    while (oStartTemp.Date < oEndDateTime.Date)
                    {
                        alAlarmList.Add(oStartTemp.ToString("yyyyMMdd") + ".log");

                        oStartTemp = oStartTemp.AddDays(1);
                    }
                    alAlarmList.Add(oStartTemp.ToString("yyyyMMdd") + ".log");
                }
                else
                {
                    // Preset mode covers at most two days: the file for now and the file for now
                    // minus the selected hours.
                    ListObject lo = (ListObject)cbAlarmRange.SelectedItem;

                    oStartDateTime = DateTime.Now.AddHours(-(lo.GetId()));
                    oEndDateTime = DateTime.Now;

                    alAlarmList.Add(oEndDateTime.ToString("yyyyMMdd") + ".log");

                    string sFileNameOldLogOdDay = oStartDateTime.ToString("yyyyMMdd") + ".log";

                    // Example: with 12 hours at 05:00, the start falls on the previous day at
                    // 17:00, so both days' files are listed; at 15:00 the start is 03:00 on the
                    // same day and the duplicate name is not added.
                    if (!alAlarmList.Contains(sFileNameOldLogOdDay)) 
                    {
                        alAlarmList.Add(sFileNameOldLogOdDay);
                    }
                }

                //
                // alarm 디렉토리에서 alarm log파일 확보
                //
                if (downloadAlarmFiles((string[])alAlarmList.ToArray(typeof(string))))
                {
                    //
                    // alarm리스트와 alarm파일 parsing
                    //
                    searchAlarmFiles(alAlarmList);
                }
                
                // The total counts the rows that searchAlarmFiles added after time filtering.
                slbStatus.Text = "Total Alarms : " + lvAlarm.Items.Count.ToString();
            }
            catch (Exception exc)
            {
                DebugView.Debug.println(exc.ToString());
                slbStatus.Text = "Error : " + exc.Message;

                // Connection errors propagated from downloadAlarmFiles end here as a message box,
                // while per-line and per-file parse problems are only logged.
                MessageBox.Show(this, exc.Message, "Error",
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor and hides the spinner whatever the outcome.
                this.Cursor = Cursors.Default;
                slbAnimation.Visible = false;
            }
        }

        /// <summary>
        /// 검색 기간에 해당하는 것인지 탐색
        /// </summary>
        /// <param name="sDateTime"></param>
        /// <returns></returns>
        private bool isSearchResult(string sDateTime)
        {
            // DateTime.Parse uses the current culture; an unparseable string throws, and
            // searchAlarmFiles catches that per line and skips the line.
            DateTime oDateTime = DateTime.Parse(sDateTime);
            if (ckRange.Checked)
            {
                // In range mode both bounds are inclusive and are compared against the current
                // picker values.
                if (dtpStartDateTime.Value <= oDateTime && dtpEndDateTime.Value >= oDateTime)
                {
                    return true;
                }
            }
            else
            {
                ListObject lo = (ListObject)cbAlarmRange.SelectedItem;

                // The window is recomputed from DateTime.Now on every call, so its end moves
                // forward slightly while a long file is parsed.
                DateTime oStartDateTime = DateTime.Now.AddHours(-(lo.GetId()));
                DateTime oEndDateTime = DateTime.Now;
                if (oStartDateTime <= oDateTime && oEndDateTime >= oDateTime)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// range의 하루동안 시스템에 올라왔던 alarm파일을 읽어들여 alarm정보 check
        /// range alarm lv 추가
        /// </summary>
        /// <param name="alAlarmList"></param>
        private void searchAlarmFiles(ArrayList alAlarmList)
        {
            // The list is cleared even if every file later fails to open, so an empty result
            // replaces any previous search.
            lvAlarm.Items.Clear();
            lvAlarm.BeginUpdate();
            this.Cursor = Cursors.WaitCursor;

            FileStream fs = null;
            StreamReader sr = null;
            try
            {
                string sLine = "";

                string sDateTime = "";
                string sHost = "";
                string sSeverity = "";
                string sMessage2 = "";
                string sMessage3 = "";

                for (int i = 0; i < alAlarmList.Count; i++)
                {
                    try
                    {
                        // Files are read from the local alarm folder under the names built in
                        // btnSearch_Click; a missing or unreadable file throws here, is logged by
                        // the outer catch, and the next file is tried.
                        using (StreamReader alarmFile = new StreamReader(Common.SMM_ALARM_FOLDER + "\\" + alAlarmList[i].ToString(), Encoding.UTF8))
                        {
                            while ((sLine = alarmFile.ReadLine()) != null)
                            {
                                // Splitting on single spaces means that consecutive spaces produce
                                // empty tokens, which shift the fixed indexes used below.
                                string[] sDatas = sLine.Trim().Split(' ');

                                sDateTime = "";
                                sHost = "";
                                sSeverity = "";
                                sMessage2 = "";
                                sMessage3 = "";

                                // A line needs at least seven tokens: the timestamp parts at 0 to
                                // 2, severity at 3, host at 4 and a token at 6, with the displayed
                                // message starting at index 7.
                                if (sDatas.Length > 6)
                                {
                                    try
                                    {
                                        // The timestamp joins token 1, token 0, the first four
                                        // characters of the file name (the yyyy part of yyyyMMdd)
                                        // and token 2, so the year always comes from the file
                                        // rather than from the line.
                                        sDateTime = sDatas[1] + " " + sDatas[0] + " " + alAlarmList[i].ToString().Substring(0, 4) + " " + sDatas[2];
                                        if (!isSearchResult(sDateTime))
                                        {
                                            continue;
                                        }

                                        sHost = sDatas[4];
                                        sSeverity = sDatas[3];
                                        sMessage2 = sDatas[6];
                                        
                                        // Each message token is followed by a space, so the
                                        // displayed message keeps one trailing space.
                                        for (int j = 7; j < sDatas.Length; j++)
                                        {
                                            sMessage3 = sMessage3 + sDatas[j] + " ";
                                        }

                                        // Subitems are added in the designer's column order:
                                        // Date/Time, Host, Severity, Message.
                                        ListViewItem lvi = new ListViewItem(sDateTime);
                                        lvi.SubItems.Add(sHost);
                                        lvi.SubItems.Add(sSeverity);
                                        lvi.SubItems.Add(sMessage3);

                                        lvAlarm.Items.Add(lvi);
                                    }
                                    catch (Exception e)
                                    {
                                        DebugView.Debug.println("[alarmlog] parse error -> " + e.ToString());
                                    }
                                }
                                else
                                {
                                    //invalid log or filter
                                    DebugView.Debug.println("[alarmlog] invalid line -> " + sLine);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        DebugView.Debug.println(e.ToString());
                    }
                    finally
                    {
                        if (sr != null)
                        {
                            sr.Close();
                        }
                        if (fs != null)
                        {
                            fs.Close();
                        }
                    }
                }
            }
            finally
            {
                lvAlarm.EndUpdate();
                this.Cursor = Cursors.Default;

                // The no-result notice runs in the finally block, so it also appears after an
                // exception ends parsing early.
                if (lvAlarm.Items.Count == 0)
                {
                    MessageBox.Show(this, "No search alarm log.", "No Alarms",
                                              MessageBoxButtons.OK,
                                              MessageBoxIcon.Error);
                }
            }
        }
	}
}
