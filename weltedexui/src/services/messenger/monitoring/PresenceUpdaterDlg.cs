/*
 * Shows a borderless progress panel in the lower-right corner of the primary screen while a
 * background thread sends one update command per session id to an HTTP CLI endpoint. The mode
 * picks the command, the title and the progress text. The worker reports progress and the final
 * outcome back to the form with BeginInvoke through two delegate fields. The form closes itself
 * after a completion report, after an error report or on Cancel.
 */
using System;

using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Diagnostics;

using weltedex.comm;
using MRG.Controls.UI;

namespace weltedex.ui.services.messenger.monitoring
{
	public class PresenceUpdaterDlg : Form
	{
		private Button btnCancel;
		private Label lbTitle;
		private Label lbMessage;
		private LoadingCircle loadingCircle;

		/// <summary>
		/// Chooses between the directory update command and the speed-button profile update command
		/// in run.
		/// </summary>
		private UpdateMode m_oUpdateMode = UpdateMode.umDirectory;
		private string[] m_sSessionIds;
		private Thread m_oPrcess;

		private ProgressHandler OnProgressEvent = null;
		private ExceptionHandler OnExceptionEvent = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnCancel = new System.Windows.Forms.Button();
			this.lbTitle = new System.Windows.Forms.Label();
			this.lbMessage = new System.Windows.Forms.Label();
			this.loadingCircle = new MRG.Controls.UI.LoadingCircle();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(98, 68);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(64, 22);
			this.btnCancel.TabIndex = 0;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lbTitle
			// 
			this.lbTitle.AutoSize = true;
			this.lbTitle.BackColor = System.Drawing.Color.Transparent;
			this.lbTitle.ForeColor = System.Drawing.Color.White;
			this.lbTitle.Location = new System.Drawing.Point(44, 15);
			this.lbTitle.Name = "lbTitle";
			this.lbTitle.Size = new System.Drawing.Size(101, 13);
			this.lbTitle.TabIndex = 1;
			this.lbTitle.Text = "Directory Updating..";
			// 
			// lbMessage
			// 
			this.lbMessage.AutoEllipsis = true;
			this.lbMessage.BackColor = System.Drawing.Color.Transparent;
			this.lbMessage.ForeColor = System.Drawing.Color.White;
			this.lbMessage.Location = new System.Drawing.Point(11, 44);
			this.lbMessage.Name = "lbMessage";
			this.lbMessage.Size = new System.Drawing.Size(237, 14);
			this.lbMessage.TabIndex = 1;
			this.lbMessage.Text = "\'administrators\' update to process.. (1/8)";
			// 
			// loadingCircle
			// 
			this.loadingCircle.Active = true;
			this.loadingCircle.BackColor = System.Drawing.Color.Transparent;
			this.loadingCircle.Color = System.Drawing.Color.Silver;
			this.loadingCircle.InnerCircleRadius = 5;
			this.loadingCircle.Location = new System.Drawing.Point(13, 10);
			this.loadingCircle.Name = "loadingCircle";
			this.loadingCircle.NumberSpoke = 12;
			this.loadingCircle.OuterCircleRadius = 11;
			this.loadingCircle.RotationSpeed = 100;
			this.loadingCircle.Size = new System.Drawing.Size(21, 25);
			this.loadingCircle.SpokeThickness = 2;
			this.loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
			this.loadingCircle.TabIndex = 2;
			this.loadingCircle.Text = "loadingCircle1";
			// 
			// PresenceUpdaterDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = global::Properties.Resources.LayoutMouse_Up;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(260, 100);
			this.Controls.Add(this.loadingCircle);
			this.Controls.Add(this.lbMessage);
			this.Controls.Add(this.lbTitle);
			this.Controls.Add(this.btnCancel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "PresenceUpdaterDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.Text = "PresenceUpdaterDlg";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// These defaults are always replaced by the constructor arguments before the worker uses
		/// them.
		/// </summary>
		private string m_sHttpHost = "127.0.0.1";
		private string m_sHttpPort = "80";
		private string m_sHttpId = "root";
		private string m_sHttpPwd = "<password>";
		private string m_sHttpAuth = "true";

		/// <summary>
		/// The constructor stores the mode, sessions and connection settings, sets the title and
		/// position and hooks the two report handlers, but it does not start the update.
		/// </summary>
		public PresenceUpdaterDlg(UpdateMode oMode, String[] sSessionIds, string sHttpHost, string sHttpPort, string sHttpId, string sHttpPwd, string sHttpAuth)
		{
			InitializeComponent();

			m_oUpdateMode = oMode;
			m_sSessionIds = sSessionIds;

			m_sHttpHost = sHttpHost;
			m_sHttpAuth = sHttpAuth;
			m_sHttpId = sHttpId;
			m_sHttpPort = sHttpPort;
			m_sHttpPwd = sHttpPwd;

			if (m_oUpdateMode == UpdateMode.umDirectory)
				this.lbTitle.Text = "Directory Updating..";
			else
				this.lbTitle.Text = "Speed Button Profile Updating..";

			this.OnExceptionEvent += new ExceptionHandler(Dlg_ExceptionEvent);
			this.OnProgressEvent += new ProgressHandler(Dlg_ProgressEvent);

			int nWidth = Screen.PrimaryScreen.Bounds.Width;
			int nHeight = Screen.PrimaryScreen.Bounds.Height;

			// Places the form against the screen's right edge and 25 pixels above the bottom; for
			// a 1920x1080 screen and this 260x100 form, x is 1660 and y is 955.
			int mx = nWidth - this.Width;
			int my = nHeight - this.Height - 25;

			Trace.WriteLine("width: " + nWidth.ToString() + ", height: " + nHeight.ToString());
			Trace.WriteLine("x: " + mx.ToString() + ", y: " + my.ToString());

			this.Location = new Point(mx, my);

			// Starts the worker once the form is shown, so the handlers and position are already
			// set and its window handle is in place for the worker's reports.
			this.Shown += delegate { initProcess(); };
		}

		/// <summary>
		/// The worker is a background thread, so it does not keep the process alive once the
		/// application exits.
		/// </summary>
		private void initProcess()
		{
			m_oPrcess = new Thread(new ThreadStart(run));
			m_oPrcess.IsBackground = true;
			m_oPrcess.Start();
		}

		private void Dlg_ExceptionEvent(string sMessage)
		{
			MessageBox.Show(this, sMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			this.Close();
		}

		/// <summary>
		/// Runs on the UI thread; a report with bEnded set closes the form after showing the final
		/// text.
		/// </summary>
		private void Dlg_ProgressEvent(string sMessage, bool bEnded)
		{
			lbMessage.Text = sMessage;
			if (bEnded == true)
				this.Close();
		}

		/// <summary>
		/// Runs on the worker thread, collecting every failure text in sResult so that one bad
		/// session does not stop the rest.
		/// </summary>
		private void run()
		{
			string sCommand = "";
			string sMessage = "";
			if (m_oUpdateMode == UpdateMode.umDirectory)
			{
				sCommand = "/configure/presence//messenger/address-book/update/";
				sMessage = "Directory update to progress.. ";
			}
			else
			{
				sCommand = "/configure/presence//addressclient/speed-button/update/";
				sMessage = "Profile update to progress.. ";
			}

			string sResult = "";

			http.CSocketMgr oSocket = null;

			try
			{
				oSocket = new http.CSocketMgr(m_sHttpHost, Int32.Parse(m_sHttpPort), 2048, 5000, Boolean.Parse(m_sHttpAuth), m_sHttpId, m_sHttpPwd);

				for (int i = 0; i < m_sSessionIds.Length; i++)
				{
                    try
                    {                        
                        // After each batch of PRES_UPDATE_SESS_COUNT sessions it waits
                        // PRES_UPDATE_SESS_INTERVAL; with a count of 10 the pauses come before the
                        // 11th, 21st and later sessions, never before the first.
                        if (i != 0 && i % weltedex.comm.Common.PRES_UPDATE_SESS_COUNT == 0)
                        {
                            System.Threading.Thread.Sleep(weltedex.comm.Common.PRES_UPDATE_SESS_INTERVAL);
                        }

                        http.CliResult oResult = oSocket.SendCli(sCommand + m_sSessionIds[i], false);

						// A result code of 2 adds its reason text to sResult and so makes the run
						// end in the error report.
						if (oResult.ResultCode == 2)
							sResult += oResult.ReasonString + "\r\n";

						// Progress is posted only when a cross-thread call is needed; if
						// InvokeRequired is false the update is skipped, not run directly.
						if (this.InvokeRequired)
						{
							string sMsg = sMessage + " (" + (i + 1).ToString() + "/" + m_sSessionIds.Length.ToString() + ")";
							this.BeginInvoke(OnProgressEvent, new object[] { sMsg, false });
						}
					}
					catch (Exception e)
					{
						Trace.WriteLine(e.ToString());
						sResult += e.Message + "\r\n";
					}
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine(e.ToString());
				sResult += e.Message + "\r\n";
			}
			finally
			{
				if (oSocket != null)
					oSocket.Dispose();
			}


			// Any collected text, including a socket creation failure, ends in the error box;
			// otherwise the completion count is the number of session ids.
			if (sResult.Length > 0)
			{
				if (this.InvokeRequired)
				{
					this.BeginInvoke(OnExceptionEvent, new object[] { sResult });
				}
			}
			else
			{
				if (this.InvokeRequired)
				{
					string sMsg = "update completed! (" + m_sSessionIds.Length.ToString() + ")";
					this.BeginInvoke(OnProgressEvent, new object[] { sMsg, true });
				}
			}
		}

		/// <summary>
		/// Aborts the worker if it was started, then tells the user and closes the form.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (m_oPrcess != null)
				m_oPrcess.Abort();

			MessageBox.Show(this, "Update canceled!", "Cancel", MessageBoxButtons.OK, MessageBoxIcon.Error);
			this.Close();
		}
	}
}
