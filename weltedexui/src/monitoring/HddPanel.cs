/*
 * A user control that shows one disk's usage as a device label, a sunken bar panel and a
 * total-size label. RefreshSystem takes a HddClass snapshot and paint arguments and fills the bar
 * in orange in proportion to used over total. It writes the used amount over the bar and updates
 * both labels. Any exception during this is swallowed, so a bad snapshot leaves the bar unpainted
 * and the labels unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using static weltedex.debug.DebugView;
using weltedex.sscp.manager;
using System.Windows.Forms;

namespace weltedex.ui.monitoring
{
    public class HddPanel : System.Windows.Forms.UserControl
    {
        #region Define Variable
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components					= null;
        private System.Windows.Forms.Label lbDev;
        private System.Windows.Forms.Panel statusHdd;
        private System.Windows.Forms.Label lbHddTotal;
        private HddClass					m_oHddClass;
        private string						m_sDevice		= "";

        /// <summary>
        /// Font for the used-amount text that RefreshSystem draws over the bar; the labels keep
        /// their own designer fonts.
        /// </summary>
        private System.Drawing.Font F					= new Font("MS Sans Serif", 9.00f);

        #endregion

        #region Description Dispose Method
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Designer에서 생성한 코드
        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbDev = new System.Windows.Forms.Label();
            this.statusHdd = new System.Windows.Forms.Panel();
            this.lbHddTotal = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbDev
            // 
            this.lbDev.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDev.ForeColor = System.Drawing.Color.Black;
            this.lbDev.Location = new System.Drawing.Point(3, 4);
            this.lbDev.Name = "lbDev";
            this.lbDev.Size = new System.Drawing.Size(421, 17);
            this.lbDev.TabIndex = 4;
            this.lbDev.Text = "HDD :";
            this.lbDev.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusHdd
            // 
            this.statusHdd.BackColor = System.Drawing.Color.White;
            this.statusHdd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.statusHdd.Location = new System.Drawing.Point(1, 24);
            this.statusHdd.Name = "statusHdd";
            this.statusHdd.Size = new System.Drawing.Size(445, 19);
            this.statusHdd.TabIndex = 6;
            // 
            // lbHddTotal
            // 
            this.lbHddTotal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbHddTotal.ForeColor = System.Drawing.Color.Black;
            this.lbHddTotal.Location = new System.Drawing.Point(454, 22);
            this.lbHddTotal.Name = "lbHddTotal";
            this.lbHddTotal.Size = new System.Drawing.Size(131, 23);
            this.lbHddTotal.TabIndex = 5;
            this.lbHddTotal.Text = "100.00 GB";
            this.lbHddTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HddPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbDev);
            this.Controls.Add(this.statusHdd);
            this.Controls.Add(this.lbHddTotal);
            this.Name = "HddPanel";
            this.Size = new System.Drawing.Size(613, 52);
            this.ResumeLayout(false);

        }
        #endregion

        #region Property
        public HddClass Hdd
        {
            set
            {
                m_oHddClass		= value;
            }
            get
            {
                return m_oHddClass;
            }
        }

        public string Device
        {
            set
            {
                m_sDevice		= value;
            }
            get
            {
                return m_sDevice;
            }
        }
        #endregion

        public HddPanel()
        {
            InitializeComponent();
        }

        #region Change Status Panel, Refresh System Resource
        /// <summary>
        /// Hands out the bar panel so the owner can drive its painting; RefreshSystem draws in this
        /// panel's own coordinates, from its top-left corner.
        /// </summary>
        public System.Windows.Forms.Panel GetStatusPanel()
        {
            return statusHdd;
        }

        public void RefreshSystem(HddClass oHddClass, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {         
                double dTotal	= oHddClass.TotalHdd/1000000.0;
                double dFree	= oHddClass.FreeHdd/1000000;
                double dUsed	= oHddClass.UsedHdd/1000000.0;
                // Skips drawing when the fill width would be negative. For example, with Width
                // 445, used 25 and total 100 the width is 445 × 25 / 100 = 111.25, which passes
                // and is truncated to 111 pixels by the fill below.
                if(statusHdd.Width * dUsed/dTotal < 0.0)
                    return;

                Graphics g		= e.Graphics;

                long lFree		= (long)(statusHdd.Width * dUsed/dTotal);
                g.FillRectangle(Brushes.Orange, 0, 0, lFree, statusHdd.Height);

                g.DrawString(dUsed.ToString("0.00") +" GB", F, Brushes.MidnightBlue, statusHdd.Width/2-20 , statusHdd.Height/2-10);

                lbDev.Text		= "Hdd : " + oHddClass.Device;
                lbHddTotal.Text	= dTotal.ToString("0.00")+" GB";
            }
            catch(Exception)
            {
            }
        }
        #endregion
    }
}
