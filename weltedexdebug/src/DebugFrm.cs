/*
 * Writes debug messages to a daily log file and, while the window is visible, to a scrolling text
 * box. The println overloads skip the message when the given flag is false, move the call onto the
 * owner's UI thread when needed, and then call print. print adds a timestamp, passes the line to
 * savelog for the file, and queues it to show for the text box. The check boxes mirror the static
 * DebugView flags: they are loaded once when the form is built and written back only when Set is
 * pressed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace weltedex.debug
{
    public class DebugFrm : System.Windows.Forms.Form
    {
        public const int WM_VSCROLL = 0x115;
        public const int SB_BOTTOM = 7;
        private System.Windows.Forms.TabPage tpDebug;
        private System.Windows.Forms.RichTextBox oPrint;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckSscp;
        private System.Windows.Forms.Button btnSet;
        private System.Windows.Forms.CheckBox ckOperation;
        private System.Windows.Forms.CheckBox ckTest;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miClear;
        private System.Windows.Forms.CheckBox ckQuery;
        private System.Windows.Forms.CheckBox ckHttp;
        private System.Windows.Forms.CheckBox ckPing;
        private System.Windows.Forms.CheckBox ckLdap;
        private System.Windows.Forms.ToolStripMenuItem miShowSessions;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so it is null only if that never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// oPrint is anchored on all four sides and groupBox1 to the bottom, so resizing the form
        /// grows the text area while the check-box row stays at the bottom edge.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tpDebug = new System.Windows.Forms.TabPage();
            this.oPrint = new System.Windows.Forms.RichTextBox();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miClear = new System.Windows.Forms.ToolStripMenuItem();
            this.miShowSessions = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckTest = new System.Windows.Forms.CheckBox();
            this.ckLdap = new System.Windows.Forms.CheckBox();
            this.ckPing = new System.Windows.Forms.CheckBox();
            this.ckHttp = new System.Windows.Forms.CheckBox();
            this.ckQuery = new System.Windows.Forms.CheckBox();
            this.ckSscp = new System.Windows.Forms.CheckBox();
            this.btnSet = new System.Windows.Forms.Button();
            this.ckOperation = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpDebug.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpDebug
            // 
            this.tpDebug.Controls.Add(this.oPrint);
            this.tpDebug.Controls.Add(this.groupBox1);
            this.tpDebug.Location = new System.Drawing.Point(4, 22);
            this.tpDebug.Name = "tpDebug";
            this.tpDebug.Padding = new System.Windows.Forms.Padding(3);
            this.tpDebug.Size = new System.Drawing.Size(484, 827);
            this.tpDebug.TabIndex = 0;
            this.tpDebug.Text = "Debug";
            this.tpDebug.UseVisualStyleBackColor = true;
            // 
            // oPrint
            // 
            this.oPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.oPrint.AutoWordSelection = true;
            this.oPrint.BackColor = System.Drawing.Color.Black;
            this.oPrint.BulletIndent = 10;
            this.oPrint.ContextMenuStrip = this.contextMenuStrip1;
            this.oPrint.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.oPrint.ForeColor = System.Drawing.Color.White;
            this.oPrint.Location = new System.Drawing.Point(3, 3);
            this.oPrint.Name = "oPrint";
            this.oPrint.Size = new System.Drawing.Size(478, 740);
            this.oPrint.TabIndex = 13;
            this.oPrint.Text = "";
            this.oPrint.WordWrap = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miClear,
            this.miShowSessions});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            // 
            // miClear
            // 
            this.miClear.Name = "miClear";
            this.miClear.Size = new System.Drawing.Size(152, 22);
            this.miClear.Text = "Clear";
            this.miClear.Click += new System.EventHandler(this.miClear_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ckTest);
            this.groupBox1.Controls.Add(this.ckLdap);
            this.groupBox1.Controls.Add(this.ckPing);
            this.groupBox1.Controls.Add(this.ckHttp);
            this.groupBox1.Controls.Add(this.ckQuery);
            this.groupBox1.Controls.Add(this.ckSscp);
            this.groupBox1.Controls.Add(this.btnSet);
            this.groupBox1.Controls.Add(this.ckOperation);
            this.groupBox1.Location = new System.Drawing.Point(14, 749);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(462, 70);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "디버그 출력";
            // 
            // ckTest
            // 
            this.ckTest.Location = new System.Drawing.Point(18, 41);
            this.ckTest.Name = "ckTest";
            this.ckTest.Size = new System.Drawing.Size(47, 24);
            this.ckTest.TabIndex = 5;
            this.ckTest.Text = "test";
            // 
            // ckLdap
            // 
            this.ckLdap.Location = new System.Drawing.Point(228, 20);
            this.ckLdap.Name = "ckLdap";
            this.ckLdap.Size = new System.Drawing.Size(60, 24);
            this.ckLdap.TabIndex = 1;
            this.ckLdap.Text = "ldap";
            // 
            // ckPing
            // 
            this.ckPing.Location = new System.Drawing.Point(162, 41);
            this.ckPing.Name = "ckPing";
            this.ckPing.Size = new System.Drawing.Size(60, 24);
            this.ckPing.TabIndex = 1;
            this.ckPing.Text = "icmp";
            // 
            // ckHttp
            // 
            this.ckHttp.Location = new System.Drawing.Point(89, 41);
            this.ckHttp.Name = "ckHttp";
            this.ckHttp.Size = new System.Drawing.Size(49, 24);
            this.ckHttp.TabIndex = 1;
            this.ckHttp.Text = "http";
            // 
            // ckQuery
            // 
            this.ckQuery.Location = new System.Drawing.Point(162, 20);
            this.ckQuery.Name = "ckQuery";
            this.ckQuery.Size = new System.Drawing.Size(43, 24);
            this.ckQuery.TabIndex = 1;
            this.ckQuery.Text = "sql";
            // 
            // ckSscp
            // 
            this.ckSscp.Location = new System.Drawing.Point(89, 20);
            this.ckSscp.Name = "ckSscp";
            this.ckSscp.Size = new System.Drawing.Size(56, 24);
            this.ckSscp.TabIndex = 1;
            this.ckSscp.Text = "sscp";
            // 
            // btnSet
            // 
            this.btnSet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSet.Location = new System.Drawing.Point(391, 14);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(65, 50);
            this.btnSet.TabIndex = 4;
            this.btnSet.Text = "설정";
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // ckOperation
            // 
            this.ckOperation.Location = new System.Drawing.Point(18, 20);
            this.ckOperation.Name = "ckOperation";
            this.ckOperation.Size = new System.Drawing.Size(65, 24);
            this.ckOperation.TabIndex = 6;
            this.ckOperation.Text = "debug";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpDebug);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(492, 853);
            this.tabControl1.TabIndex = 15;
            // 
            // miShowSessions
            // 
            this.miShowSessions.Name = "miShowSessions";
            this.miShowSessions.Size = new System.Drawing.Size(152, 22);
            this.miShowSessions.Text = "Show sessions";
            // 
            // DebugFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 853);
            this.Controls.Add(this.tabControl1);
            this.Name = "DebugFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Debug";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DebugFrm_FormClosing);
            this.tpDebug.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public DebugFrm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The boxes start from the current DebugView flags.
            LoadDebugData();
        }

        /// <summary>
        /// With a null owner, or when already on the owner's thread, the message is written at once
        /// on the calling thread.
        /// </summary>
        public void println(Control oOwner, string sDebugText)
        {
            // InvokeRequired is true only when the caller is on a thread other than the one that
            // created the owner's handle.
            if (oOwner != null && oOwner.InvokeRequired)
            {
                // Both paths echo the message to the Trace listeners before writing it.
                System.Diagnostics.Trace.WriteLine("invoke print.. : " + sDebugText);
                // From another thread the write is queued onto the owner's UI thread, so the
                // caller returns without waiting for the file write.
                oOwner.BeginInvoke(new PrintInvokeHandler(print), new object[] { sDebugText });
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("print.. : " + sDebugText);
                print(sDebugText);
            }
        }

        /// <summary>
        /// Has no owner to marshal through, so the file write runs on the calling thread.
        /// </summary>
        public void println(string sDebugText)
        {
            print(sDebugText);
        }

        private void print(string sDebugText)
        {
            // Serialises writers so two messages never open the same day's file at the same time.
            lock (this)
            {
                // Any exception, including one from BeginInvoke, is swallowed so that logging
                // never throws back to the caller.
                try
                {
                    // Each line starts with the time in brackets, then four spaces, then the text.
                    string sOut = DateTime.Now.ToString("[yyyy-MM-dd HH:mm:ss]    ") + sDebugText;
                    savelog(sOut);
                    // the open log window shows the line too, on its own thread
                    if (Visible)
                        BeginInvoke(new PrintInvokeHandler(show), new object[] { sOut + "\n" });
                }
                catch (Exception)
                {
                }
            }
        }

        // Mono's text box takes longer for each append the more text it holds, until the window
        // stops the console; so past 200,000 characters the older half goes, up to a line start.
        private void show(string sLine)
        {
            if (oPrint.TextLength > 200000)
            {
                // Example: at 200,010 characters the search for a newline starts at 100,005. If
                // that newline is at 100,040, the first 100,041 characters go, and the kept text
                // begins at the start of a line. With no newline past the middle, IndexOf gives
                // -1, the selection is empty and nothing is removed.
                oPrint.Select(0, oPrint.Text.IndexOf('\n', oPrint.TextLength / 2) + 1);
                oPrint.SelectedText = "";
            }
            oPrint.AppendText(sLine);
        }

        public void println(bool bDebugFlag, string sDebugText)
        {
            // Callers pass one of the DebugView flags; when it is false nothing is written.
            if (bDebugFlag)
            {
                println(sDebugText);
            }
        }

        /// <summary>
        /// This is the flag-gated form of the owner overload, so a message from a worker thread
        /// reaches print on the owner's UI thread.
        /// </summary>
        public void println(Control oOwner, bool bDebugFlag, string sDebugText)
        {
            if (bDebugFlag)
            {
                println(oOwner, sDebugText);
            }
        }

        private void savelog(string sDebugText)
        {
            StreamWriter oSw = null;
            // One file per local calendar day, named yyyy-MM-dd.log inside LOG_PATH; the first
            // message after midnight starts a new file.
            string sPath = DebugView.LOG_PATH + Path.DirectorySeparatorChar + DateTime.Now.ToString("yyyy-MM-dd") + ".log";

            // If the LOG_PATH folder does not exist, opening the file throws and the catch below
            // drops the line.
            try
            {
                if (File.Exists(sPath))
                {
                    using (oSw = File.AppendText(sPath))
                    {
                        oSw.WriteLine(sDebugText);
                        oSw.Close();
                    }
                }
                else
                {
                    using (oSw = File.CreateText(sPath))
                    {
                        oSw.WriteLine(sDebugText);
                        oSw.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // A failed write only reaches debug output; the message is dropped and the caller
                // never sees an error.
                System.Diagnostics.Debug.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Each box is paired with one flag, as in btnSet_Click: debug with DEBUG and icmp with
        /// DEBUG_PING. A new box needs a line in both methods.
        /// </summary>
        private void LoadDebugData()
        {
            ckSscp.Checked = DebugView.DEBUG_SSCP;
            ckTest.Checked = DebugView.DEBUG_TEST;
            ckOperation.Checked = DebugView.DEBUG;
            ckQuery.Checked = DebugView.DEBUG_QUERY;
            ckHttp.Checked = DebugView.DEBUG_HTTP;
            ckPing.Checked = DebugView.DEBUG_PING;
            ckLdap.Checked = DebugView.DEBUG_LDAP;
        }

        /// <summary>
        /// Flags change only when Set is pressed; ticking a box alone has no effect.
        /// </summary>
        private void btnSet_Click(object sender, System.EventArgs e)
        {
            // Each assignment takes effect at once, so the next println call that reads one of
            // these flags already sees the new value.
            DebugView.DEBUG_SSCP = ckSscp.Checked;
            DebugView.DEBUG_TEST = ckTest.Checked;
            DebugView.DEBUG = ckOperation.Checked;
            DebugView.DEBUG_QUERY = ckQuery.Checked;
            DebugView.DEBUG_HTTP = ckHttp.Checked;
            DebugView.DEBUG_PING = ckPing.Checked;
            DebugView.DEBUG_LDAP = ckLdap.Checked;
        }

        /// <summary>
        /// One delegate shape serves both print and show, the two targets of BeginInvoke.
        /// </summary>
        private delegate void PrintInvokeHandler(string sMessage);

        private void DebugFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and only hiding keeps the single instance in DebugView.Debug
            // alive, so showDebug can bring it back with its controls and ticked flags intact.
            e.Cancel = true;
            this.Visible = false;
        }

        private void miClear_Click(object sender, System.EventArgs e)
        {
            // Clears only what is on screen; lines already in the log file stay there.
            oPrint.Clear();
        }

        /// <summary>
        /// Exposed so other code can attach a Click handler; none is set here.
        /// </summary>
        public ToolStripMenuItem ShowSessionMenuItem
        {
            get { return miShowSessions; }
        }
    }    
}
