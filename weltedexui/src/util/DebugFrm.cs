/*
 * Lets a developer switch the application's debug output flags, which are static fields on Common
 * and http.CMessageConstant, and run a bulk directory update that writes each device's DN into the
 * cmatOwner attribute of every terminal the device references. The constructor stores the server
 * node, builds the controls and then copies the current flags into the check boxes. Set copies
 * them back and closes the form. The terminal update reads and writes through the server node's
 * directory connection, with the search limit turned off for the run and turned back on in its
 * finally block.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using weltedex.comm;
using weltedex.share;
using weltedex.ldap;

namespace weltedex.ui.util
{
    /// <summary>
    /// Form for setting debug output options.
    /// </summary>
    public class DebugFrm : System.Windows.Forms.Form
    {
        #region members
        /// <summary>
        /// Its DS supplies the directory connection used by the terminal update. The debug flags do
        /// not use it.
        /// </summary>
        private weltedex.share.MenuNode m_oServerNode;
        #endregion

        private MainFrm m_oFrame = null;
        private System.Windows.Forms.Button btnSet;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// LoadDebugData reads each of these ten boxes and btnSet_Click writes them back.
        /// ckException drives two flags and every other box drives one.
        /// </summary>
        private weltedex.share.control.CCheckBox ckException;
        private weltedex.share.control.CCheckBox ckHttp;
        private weltedex.share.control.CCheckBox ckActiveCall;
        private weltedex.share.control.CCheckBox ckActiveConference;
        private weltedex.share.control.CCheckBox ckTest;
        private weltedex.share.control.CCheckBox ckOperation;
        private weltedex.share.control.CCheckBox ckEmChecker;
        private weltedex.share.control.CCheckBox ckInstall;
        private weltedex.share.control.CCheckBox ckKeepAlive;
        private weltedex.share.control.CCheckBox ckLdapPrint;
        private System.Windows.Forms.GroupBox groupBox1;
        private GroupBox groupBox2;
        private Button btnTerminalUpdate;
        private Label label1;
        /// <summary>
        /// Progress labels for the terminal update. Total is set once after the search, and Count
        /// is set after each device.
        /// </summary>
        private Label lbCount;
        private Label lbTotal;
        #region constructor/destructor
        /// <summary>
        /// The server node must carry a DS that is an ap.comm.DServer, or the terminal update fails
        /// its cast and reports the error in a message box.
        /// </summary>
        public DebugFrm(MainFrm oFrame, weltedex.share.MenuNode oServerNode)
        {
            m_oServerNode = oServerNode;
            m_oFrame = oFrame;
            // LoadDebugData sets Checked on boxes that InitializeComponent creates, so it has to
            // run afterwards.
            InitializeComponent();
            LoadDebugData();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.ckException = new weltedex.share.control.CCheckBox();
            this.ckHttp = new weltedex.share.control.CCheckBox();
            this.ckActiveCall = new weltedex.share.control.CCheckBox();
            this.ckActiveConference = new weltedex.share.control.CCheckBox();
            this.btnSet = new System.Windows.Forms.Button();
            this.ckTest = new weltedex.share.control.CCheckBox();
            this.ckOperation = new weltedex.share.control.CCheckBox();
            this.ckEmChecker = new weltedex.share.control.CCheckBox();
            this.ckInstall = new weltedex.share.control.CCheckBox();
            this.ckKeepAlive = new weltedex.share.control.CCheckBox();
            this.ckLdapPrint = new weltedex.share.control.CCheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbCount = new System.Windows.Forms.Label();
            this.lbTotal = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnTerminalUpdate = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckException
            // 
            this.ckException.Location = new System.Drawing.Point(27, 32);
            this.ckException.Name = "ckException";
            this.ckException.Size = new System.Drawing.Size(158, 24);
            this.ckException.TabIndex = 0;
            this.ckException.Text = "Exception message";
            // 
            // ckHttp
            // 
            this.ckHttp.Location = new System.Drawing.Point(27, 56);
            this.ckHttp.Name = "ckHttp";
            this.ckHttp.Size = new System.Drawing.Size(188, 24);
            this.ckHttp.TabIndex = 1;
            this.ckHttp.Text = "HTTP message";
            // 
            // ckActiveCall
            // 
            this.ckActiveCall.Location = new System.Drawing.Point(27, 80);
            this.ckActiveCall.Name = "ckActiveCall";
            this.ckActiveCall.Size = new System.Drawing.Size(180, 24);
            this.ckActiveCall.TabIndex = 2;
            this.ckActiveCall.Text = "Active Call Process";
            // 
            // ckActiveConference
            // 
            this.ckActiveConference.Location = new System.Drawing.Point(27, 104);
            this.ckActiveConference.Name = "ckActiveConference";
            this.ckActiveConference.Size = new System.Drawing.Size(180, 24);
            this.ckActiveConference.TabIndex = 3;
            this.ckActiveConference.Text = "Active Conference Process";
            // 
            // btnSet
            // 
            this.btnSet.Location = new System.Drawing.Point(27, 288);
            this.btnSet.Name = "btnSet";
            this.btnSet.Size = new System.Drawing.Size(75, 23);
            this.btnSet.TabIndex = 4;
            this.btnSet.Text = "설정";
            this.btnSet.Click += new System.EventHandler(this.btnSet_Click);
            // 
            // ckTest
            // 
            this.ckTest.Location = new System.Drawing.Point(27, 176);
            this.ckTest.Name = "ckTest";
            this.ckTest.Size = new System.Drawing.Size(140, 24);
            this.ckTest.TabIndex = 5;
            this.ckTest.Text = "Test";
            // 
            // ckOperation
            // 
            this.ckOperation.Location = new System.Drawing.Point(27, 152);
            this.ckOperation.Name = "ckOperation";
            this.ckOperation.Size = new System.Drawing.Size(208, 24);
            this.ckOperation.TabIndex = 6;
            this.ckOperation.Text = "Operation message";
            // 
            // ckEmChecker
            // 
            this.ckEmChecker.Location = new System.Drawing.Point(27, 128);
            this.ckEmChecker.Name = "ckEmChecker";
            this.ckEmChecker.Size = new System.Drawing.Size(208, 24);
            this.ckEmChecker.TabIndex = 7;
            this.ckEmChecker.Text = "EM Checker Process";
            // 
            // ckInstall
            // 
            this.ckInstall.Location = new System.Drawing.Point(27, 200);
            this.ckInstall.Name = "ckInstall";
            this.ckInstall.Size = new System.Drawing.Size(158, 24);
            this.ckInstall.TabIndex = 8;
            this.ckInstall.Text = "기초데이터 Install";
            // 
            // ckKeepAlive
            // 
            this.ckKeepAlive.Location = new System.Drawing.Point(27, 224);
            this.ckKeepAlive.Name = "ckKeepAlive";
            this.ckKeepAlive.Size = new System.Drawing.Size(120, 24);
            this.ckKeepAlive.TabIndex = 9;
            this.ckKeepAlive.Text = "LDAP keep alive";
            // 
            // ckLdapPrint
            // 
            this.ckLdapPrint.Location = new System.Drawing.Point(27, 247);
            this.ckLdapPrint.Name = "ckLdapPrint";
            this.ckLdapPrint.Size = new System.Drawing.Size(112, 24);
            this.ckLdapPrint.TabIndex = 10;
            this.ckLdapPrint.Text = "KeepAlive Print";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckException);
            this.groupBox1.Controls.Add(this.ckLdapPrint);
            this.groupBox1.Controls.Add(this.ckHttp);
            this.groupBox1.Controls.Add(this.ckKeepAlive);
            this.groupBox1.Controls.Add(this.ckActiveCall);
            this.groupBox1.Controls.Add(this.ckInstall);
            this.groupBox1.Controls.Add(this.ckActiveConference);
            this.groupBox1.Controls.Add(this.ckEmChecker);
            this.groupBox1.Controls.Add(this.btnSet);
            this.groupBox1.Controls.Add(this.ckOperation);
            this.groupBox1.Controls.Add(this.ckTest);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(237, 327);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "디버그 출력";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbCount);
            this.groupBox2.Controls.Add(this.lbTotal);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btnTerminalUpdate);
            this.groupBox2.Location = new System.Drawing.Point(264, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(240, 104);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Terminal 정보에 dn 업데이트";
            // 
            // lbCount
            // 
            this.lbCount.AutoSize = true;
            this.lbCount.Location = new System.Drawing.Point(17, 81);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(50, 12);
            this.lbCount.TabIndex = 3;
            this.lbCount.Text = "Count : ";
            // 
            // lbTotal
            // 
            this.lbTotal.AutoSize = true;
            this.lbTotal.Location = new System.Drawing.Point(17, 64);
            this.lbTotal.Name = "lbTotal";
            this.lbTotal.Size = new System.Drawing.Size(45, 12);
            this.lbTotal.TabIndex = 2;
            this.lbTotal.Text = "Total : ";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(17, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(215, 27);
            this.label1.TabIndex = 1;
            this.label1.Text = "cmocTerminal정보에 device의 dn값(cmatOwner)을 일괄 업데이트 한다";
            // 
            // btnTerminalUpdate
            // 
            this.btnTerminalUpdate.Location = new System.Drawing.Point(143, 66);
            this.btnTerminalUpdate.Name = "btnTerminalUpdate";
            this.btnTerminalUpdate.Size = new System.Drawing.Size(75, 23);
            this.btnTerminalUpdate.TabIndex = 0;
            this.btnTerminalUpdate.Text = "실행";
            this.btnTerminalUpdate.UseVisualStyleBackColor = true;
            this.btnTerminalUpdate.Click += new System.EventHandler(this.btnTerminalUpdate_Click);
            // 
            // DebugFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(517, 365);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "DebugFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Debug";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// Mirrors the current static flags into the boxes so the form opens showing the live
        /// settings.
        /// </summary>
        private void LoadDebugData()
        {
            ckActiveCall.Checked = weltedex.comm.Common.DEBUG_ACTIVE_CALL;
            ckActiveConference.Checked = weltedex.comm.Common.DEBUG_ACTIVE_CONFERENCE;
            ckException.Checked = weltedex.comm.Common.DEBUG_EXCEPTION;
            // Only DEBUG_HTTP is read back; DEBUG_HTTP_EXCEPTION has no box of its own and follows
            // the Exception box on Set.
            ckHttp.Checked = http.CMessageConstant.DEBUG_HTTP;
            ckTest.Checked = weltedex.comm.Common.DEBUG_TEST;
            ckOperation.Checked = weltedex.comm.Common.DEBUG_OPERATION;
            ckEmChecker.Checked = weltedex.comm.Common.DEBUG_EM_CHECKER;
            ckInstall.Checked = weltedex.comm.Common.DEBUG_INSTALL;
            ckKeepAlive.Checked = weltedex.comm.Common.DEBUG_DIR_KEEPALIVE;
            ckLdapPrint.Checked = weltedex.comm.Common.DEBUG_DIR_KEEPALIVE_PRINT;
        }

        /// <summary>
        /// Copies every box into the static flags and closes; closing without Set leaves the flags
        /// unchanged.
        /// </summary>
        private void btnSet_Click(object sender, System.EventArgs e)
        {
            // Every flag is written, touched or not. A flag changed elsewhere while the form was
            // open is reset to the value its box showed when the form loaded.
            weltedex.comm.Common.DEBUG_ACTIVE_CALL = ckActiveCall.Checked;
            weltedex.comm.Common.DEBUG_ACTIVE_CONFERENCE = ckActiveConference.Checked;
            weltedex.comm.Common.DEBUG_EXCEPTION = ckException.Checked;
            // The Exception box drives both the general and the HTTP exception flags, so they
            // always end up equal after Set.
            http.CMessageConstant.DEBUG_HTTP_EXCEPTION = ckException.Checked;
            http.CMessageConstant.DEBUG_HTTP = ckHttp.Checked;
            weltedex.comm.Common.DEBUG_TEST = ckTest.Checked;
            weltedex.comm.Common.DEBUG_OPERATION = ckOperation.Checked;
            weltedex.comm.Common.DEBUG_EM_CHECKER = ckEmChecker.Checked;
            weltedex.comm.Common.DEBUG_INSTALL = ckInstall.Checked;
            weltedex.comm.Common.DEBUG_DIR_KEEPALIVE = ckKeepAlive.Checked;
            weltedex.comm.Common.DEBUG_DIR_KEEPALIVE_PRINT = ckLdapPrint.Checked;

            // Closing from the handler ends the dialog right after the flags are applied.
            Close();
        }

        /// <summary>
        /// The search covers every cmocDevice entry under the devices base. For a device with two
        /// cmatTerminalRef values, two setProperty calls are made, and each sets that terminal's
        /// cmatOwner to the device's DN.
        /// </summary>
        private void btnTerminalUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs on the UI thread, so the form stays unresponsive until every device is
                // processed; the labels are set but not repainted in between.
                Cursor = Cursors.WaitCursor;
                ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(false);

                //서버의 모든 장비 목록 조회
                var terminal = ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.searchAllDirectory("(objectClass=cmocDevice)", Common.GetSearchBaseDnText(Common.PATH_DEVICES));

                // The total is taken from the search result before any write, so it counts devices
                // with and without terminal references.
                lbTotal.Text = "Total : " + terminal.Count;
                // Devices without a cmatTerminalRef attribute are skipped but still counted, so
                // Count ends equal to Total when no outer exception occurs.
                for (int i = 0; i < terminal.Count; i++)
                {
                    var obj = (CLdapEntry)terminal[i];

                    // A device can reference several terminals. getValues returns every value of
                    // the attribute, not just the first.
                    if (obj.Attributes.ContainsKey("cmatTerminalRef"))
                    {
                        //단말기정보 조회
                        ArrayList buttomRefs = ((weltedex.ldap.CAttribute)obj.Attributes["cmatTerminalRef"]).getValues();

                        // Every referenced terminal gets the same owner DN, the device's own entry
                        // DN.
                        for (int j = 0; j < buttomRefs.Count; j++)
                        {
                            // A failure on one terminal is logged and skipped so the remaining
                            // terminals and devices are still updated.
                            try
                            {
                                // A new table with only the cmatOwner key is built for each
                                // terminal, so nothing carries over from one write to the next.
                                var data = new Hashtable();
                                // Each stored reference goes through the same GetSearchBaseDnText
                                // as the device search base before it is used as the target entry.
                                data.Add("cmatOwner", obj.getDn());
                                ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.setProperty(Common.GetSearchBaseDnText(buttomRefs[j].ToString()), data);
                            }
                            catch (Exception ex)
                            {
                                // The trace line holds both the device DN and the raw reference,
                                // so a terminal that failed can be found and fixed by hand.
                                System.Diagnostics.Trace.WriteLine(obj.getDn() + "\r\ncmatOwner: " + buttomRefs[j].ToString() + "\r\n" + ex.ToString());
                            }

                        }
                    }

                    // The count shown is one-based. With three devices it reads 1, 2 and 3, and it
                    // ends equal to Total.
                    lbCount.Text = "Count : " + (i + 1);
                }
            }
            catch (Exception ex)
            {
                // Any error outside the per-terminal writes, such as the search or a cast, stops
                // the whole run; terminals already written keep their new owner.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                // The message box is modal. The finally block runs only after it is closed, so
                // until then the search limit stays off and the wait cursor stays on.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                ((weltedex.comm.DServer)m_oServerNode.DS).Ldap.SearchLimitEnable(true);
                // The cursor is restored even when turning the search limit back on succeeds or
                // the run failed early.
                Cursor = Cursors.Default;

            }

        }
    }
}
