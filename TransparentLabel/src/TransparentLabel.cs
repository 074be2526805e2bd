namespace TransparentLabel
{
    public class TransparentLabel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        public TransparentLabel()
        {
            Paint += new System.Windows.Forms.PaintEventHandler(TransparentLabel_Paint);
            Load += new System.EventHandler(TransparentLabel_Load);
            // The field is set directly, so no Refresh runs during construction.
            AutoSze = true;

            // This call is required by the designer.

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            BackColor = System.Drawing.Color.DeepPink;
            Name = "TransparentLabel";
            Size = new System.Drawing.Size(256, 46);
        }

        private string Txt;

        [System.ComponentModel.Bindable(true), System.ComponentModel.Browsable(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Category("Appearance")]
        public override string Text
        {
            get { return Txt; }

            set
                {
                    Txt = value;
                    // Refresh repaints at once, which rescans every pixel and rebuilds the Region.
                    Refresh();
                }
        }

        private bool AutoSze;

        [System.ComponentModel.Category("Behavior"), System.ComponentModel.DefaultValue(true)]
        public bool AutoSize
        {
            get { return AutoSze; }

            set
                {
                    AutoSze = value;
                    Refresh();
                }
        }

        private void TransparentLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Any exception, such as a zero-sized Bitmap, is ignored and the previous Region
            // stays.
            try
            {
                // Size the control to fit the caption.
                
                if (AutoSze == true)
                {
                    var s = e.Graphics.MeasureString(Txt, Font);
                    // The extra pixel plus rounding keeps the last glyph inside the control. For
                    // example, a measured 100.4 by 18.6 gives 101 by 20.
                    Width = (int)System.Math.Round(s.Width + 1);
                    Height = (int)System.Math.Round(s.Height + 1);
                }

                var MyImage = new System.Drawing.Bitmap(Width, Height);
                var g = System.Drawing.Graphics.FromImage(MyImage);
                // DeepPink is the key colour. It must match the comparison in the scan and the
                // BackColor.
                g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.DeepPink), new System.Drawing.Rectangle(0, 0, Width, Height));
                g.DrawString(Txt, Font, new System.Drawing.SolidBrush(ForeColor), 0, 0);

                var MyGraphics = new System.Drawing.Drawing2D.GraphicsPath();

                // Turning the caption into a graphics path isn't as easy as it looks. We have to scan the entire image
                // and build up the path from the individual pixels of the background around the caption.
                short x;
                // GetPixel runs once per pixel, so repaint cost grows with Width times Height.
                for(x = 0; x <= Width - 1; x += 1)
                {
                    short y;
                    for(y = 0; y <= Height - 1; y += 1)
                    {
                        // Only pixels exactly equal to DeepPink become transparent, so a ForeColor
                        // of DeepPink makes the whole control see-through. Blended edge pixels of
                        // the letters differ from DeepPink and stay visible.
                        if(MyImage.GetPixel(x, y).ToArgb().ToString() == System.Drawing.Color.DeepPink.ToArgb().ToString())
                        {
                            MyGraphics.AddRectangle(new System.Drawing.Rectangle(x, y, 1, 1));
                        }
                    }
                }

                // Finally, refill the temporary bitmap we were working with with the text color and draw it onto the control
                g.FillRectangle(new System.Drawing.SolidBrush(ForeColor), new System.Drawing.Rectangle(0, 0, Width, Height));
                // At this point the bitmap is solid ForeColor. The letter shapes come only from
                // the Region set below.
                e.Graphics.DrawImage(MyImage, 0, 0);

                // Time to use the graphics path we built. We take the entire control
                var r = new System.Drawing.Region(new System.Drawing.Rectangle(0, 0, Width, Height));

                // Then remove the area of the graphics path
                r.Exclude(MyGraphics);

                // And voila, all areas that were in the background color are transparent so we can see what is behind them.
                Region = r;
                MyImage.Dispose();
                g.Dispose();
            }
            catch (System.Exception)
            {
            }
        }

        // This makes sure the caption gets refreshed (redrawn) if the color of the text is changed

        protected override void OnForeColorChanged(System.EventArgs e)
        {
            Refresh();
        }

        // Some control styles that are needed in order to draw a control correctly and not some form that is incorrectly colored.
        private void TransparentLabel_Load(object sender, System.EventArgs e)
        {
            SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
        }
    }
}
