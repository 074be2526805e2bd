/*
 * Asks a server node's device to copy its memory to flash, then shows a borderless progress dialog
 * that polls until the device reports the result. The constructor builds a CSocketMgr from the
 * node's DServer connection settings, sends memoryToFlashSync and starts tSync. Each 500 ms tick
 * blinks the message label. Every sixth tick sends the status command, and the dialog closes on
 * "done", on any reply other than "processing", or after 360 ticks. The constructor, the tick
 * handler and the Closed handler all share one socket field, and the Closed handler disposes it.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using static weltedex.debug.DebugView;
using weltedex.comm;

namespace weltedex.ui.util
{
    public class FlashSynchronizeFrm : Form
    {
        private System.Windows.Forms.Timer tSync;
        private weltedex.share.MenuNode m_oServerNode;
        /// <summary>
        /// Rebuilt after any failed status poll, so it may hold a different instance than the one
        /// that sent the sync request; it stays null only when its first construction throws.
        /// </summary>
        private http.CSocketMgr m_oSocket = null; 
        /// <summary>
        /// Counts 500 ms ticks since the sync request: 360 ticks is the 180-second timeout, and
        /// every multiple of 6 (3 seconds) triggers a status poll.
        /// </summary>
        private int m_nTimerCount = 0;
        private System.Windows.Forms.Label lbSync;
        private System.Windows.Forms.Label lbMessage;
        private System.ComponentModel.IContainer components;

        public FlashSynchronizeFrm(weltedex.share.MenuNode oServerNode)
        {
            InitializeComponent();
            m_oServerNode = oServerNode;

            try
            {
                m_oSocket = new http.CSocketMgr(((DServer)m_oServerNode.DS).CM.Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 1024, 50000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
                m_nTimerCount = 0;
                m_oSocket.memoryToFlashSync();
                // The timer starts only after the request is sent without an exception, so a
                // failed start never polls.
                tSync.Enabled = true;
            }
            catch (Exception ex)
            {
                // If the request fails, the dialog closes as soon as it is loaded.
                System.Windows.Forms.MessageBox.Show(this, "MCU device is connect fail...! \r\n" + ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Load += new System.EventHandler(this.FlashSynchronizeFrm_LoadFailed);
            }
        }

        private void FlashSynchronizeFrm_LoadFailed(object sender, EventArgs e)
        {
            this.Close();
        }

		#region Windows Form Designer generated code


      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.tSync = new System.Windows.Forms.Timer(this.components);
            this.lbSync = new System.Windows.Forms.Label();
            this.lbMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // tSync
            // 
            this.tSync.Interval = 500;
            this.tSync.Tick += new System.EventHandler(this.tSync_Tick);
            // 
            // lbSync
            // 
            this.lbSync.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbSync.Location = new System.Drawing.Point(0, 0);
            this.lbSync.Name = "lbSync";
            this.lbSync.Size = new System.Drawing.Size(360, 69);
            this.lbSync.TabIndex = 0;
            this.lbSync.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbMessage
            // 
            this.lbMessage.Location = new System.Drawing.Point(48, 26);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(272, 23);
            this.lbMessage.TabIndex = 1;
            this.lbMessage.Text = "Is processing synchronization of flash data.";
            // 
            // FlashSynchronizeFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(360, 69);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.lbSync);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FlashSynchronizeFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Flash Synchronize";
            this.Closed += new System.EventHandler(this.FlashSynchronizeFrm_Closed);
            this.ResumeLayout(false);

		}
		#endregion

        private void tSync_Tick(object sender, EventArgs e)
        {
            // Flipping visibility on every 500 ms tick makes the message blink once per second.
            lbMessage.Visible = !lbMessage.Visible;
            
            m_nTimerCount++;

            // Checked before the poll, so tick 360 does not poll; polls run at ticks 6, 12, … 354,
            // which is 59 in all.
            if (m_nTimerCount == 360)
            {
                System.Windows.Forms.MessageBox.Show(this, "Synchronization request timeout!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                tSync.Enabled = false;
                this.Close();
                return;
            }

            if (m_nTimerCount % 6 == 0)
            {
                try
                {
                    // Only the first line of the reply is examined; an empty reply leaves the
                    // timer running until the next multiple of six.
                    ArrayList oServerData = m_oSocket.SendTcpCli("/exec/show/apfs/status/sync");
                    if (oServerData.Count > 0)
                    {
                        // Exact match including the trailing CR LF, so a reply of "done" without
                        // it is not equal to "processing\r\n" either and takes the error branch.
                        if (((string)oServerData[0]).CompareTo("done\r\n") == 0)
                        {
                            tSync.Enabled = false;
                            System.Windows.Forms.MessageBox.Show(this, "Successfully processed ... !!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Close();
                        }
                        else if (((string)oServerData[0]).CompareTo("processing\r\n") != 0)
                        {
                            // Stopped before the message box is shown, because a Windows Forms
                            // timer keeps ticking while the box's message loop runs and would
                            // otherwise poll again.
                            tSync.Enabled = false;
                            System.Windows.Forms.MessageBox.Show(this, ((string)oServerData[0]).ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            this.Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed poll does not end the dialog; the connection is rebuilt with the
                    // same settings and the next poll uses it, while the 360-tick timeout still
                    // bounds the wait.
                    weltedex.debug.DebugView.Debug.println(ex.ToString());

                    if (m_oSocket != null)
                        m_oSocket.Dispose();

                    m_oSocket = new http.CSocketMgr(((DServer)m_oServerNode.DS).CM.Host, ((DServer)m_oServerNode.DS).CM.HttpPort, 1024, 50000, ((DServer)m_oServerNode.DS).CM.HttpAuth, ((DServer)m_oServerNode.DS).CM.HttpId, ((DServer)m_oServerNode.DS).CM.HttpPassword);
                }
            }
        }

        private void FlashSynchronizeFrm_Closed(object sender, EventArgs e)
        {
            // Every Close call in this class raises this handler, including the failed-load,
            // timeout, success and error paths, so the socket is released here in each case.
            tSync.Enabled = false;
            if(m_oSocket != null)
                m_oSocket.Dispose();
        }
    }
}
