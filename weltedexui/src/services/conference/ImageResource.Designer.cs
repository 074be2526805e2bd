namespace weltedex.ui.services.conference
{
    public class ImageResource : System.ComponentModel.Component
    {
        private System.ComponentModel.IContainer components;

        public ImageResource(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        public ImageResource()
        {
            //
            // Required for Windows.Forms Class Composition Designer support
            //
            InitializeComponent();

            int n = this.imgVideoLayout.Images.Count;
            if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP350")!=-1
                || weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VP500") != -1
                || weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC5000") != -1
                || weltedex.comm.Common.SYSTEM_MODEL.IndexOf("VC2000") != -1)
            {
                for (int i = 7; i < n; i++)
                {
                    this.imgVideoLayout.Images.RemoveAt(7);
                }
            }
            else if (weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1000") != -1
                || weltedex.comm.Common.SYSTEM_MODEL.IndexOf("MC1500") != -1)
            {
                for (int i = 22; i < n; i++)
                {
                    this.imgVideoLayout.Images.RemoveAt(22);
                }
            }
        }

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

        #region Windows.Forms Class Composition Designer generated code		
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageResource));
            this.imgA6_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA16_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA7_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA5_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA3_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA4_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA4_B = new System.Windows.Forms.ImageList(this.components);
            this.imgA12_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA6_B = new System.Windows.Forms.ImageList(this.components);
            this.imgVL3 = new System.Windows.Forms.ImageList(this.components);
            this.imgL1 = new System.Windows.Forms.ImageList(this.components);
            this.imgA8_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA8_B = new System.Windows.Forms.ImageList(this.components);
            this.imgA9_A = new System.Windows.Forms.ImageList(this.components);
            this.imgS9 = new System.Windows.Forms.ImageList(this.components);
            this.imgS16 = new System.Windows.Forms.ImageList(this.components);
            this.imgS25 = new System.Windows.Forms.ImageList(this.components);
            this.imgA28_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA20_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA48_A = new System.Windows.Forms.ImageList(this.components);
            this.imgS4 = new System.Windows.Forms.ImageList(this.components);
            this.imgA2_C = new System.Windows.Forms.ImageList(this.components);
            this.imgA3_B = new System.Windows.Forms.ImageList(this.components);
            this.imgA3_C = new System.Windows.Forms.ImageList(this.components);
            this.imgA2_B = new System.Windows.Forms.ImageList(this.components);
            this.imgS36 = new System.Windows.Forms.ImageList(this.components);
            this.imgS64 = new System.Windows.Forms.ImageList(this.components);
            this.imgA2_A = new System.Windows.Forms.ImageList(this.components);
            this.imgVL4 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL5 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL6 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL7 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL8 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL9 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL10 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL13 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL16 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL17 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL21 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL25 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL29 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL36 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL49 = new System.Windows.Forms.ImageList(this.components);
            this.imgVL64 = new System.Windows.Forms.ImageList(this.components);
            this.imgVideoLayout = new System.Windows.Forms.ImageList(this.components);
            this.imgA5_B = new System.Windows.Forms.ImageList(this.components);
            this.imgA9_B = new System.Windows.Forms.ImageList(this.components);
            this.imgVL2 = new System.Windows.Forms.ImageList(this.components);
            this.imgA1_A = new System.Windows.Forms.ImageList(this.components);
            this.imgA11_A = new System.Windows.Forms.ImageList(this.components);
            this.imgVL12 = new System.Windows.Forms.ImageList(this.components);
            // 
            // imgA6_A
            // 
            this.imgA6_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA6_A.ImageStream")));
            this.imgA6_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA6_A.Images.SetKeyName(0, "");
            this.imgA6_A.Images.SetKeyName(1, "");
            this.imgA6_A.Images.SetKeyName(2, "");
            this.imgA6_A.Images.SetKeyName(3, "");
            this.imgA6_A.Images.SetKeyName(4, "");
            this.imgA6_A.Images.SetKeyName(5, "");
            this.imgA6_A.Images.SetKeyName(6, "");
            //
            // imgA16_A
            // 
            this.imgA16_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA16_A.ImageStream")));
            this.imgA16_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA16_A.Images.SetKeyName(0, "");
            this.imgA16_A.Images.SetKeyName(1, "");
            this.imgA16_A.Images.SetKeyName(2, "");
            this.imgA16_A.Images.SetKeyName(3, "");
            this.imgA16_A.Images.SetKeyName(4, "");
            this.imgA16_A.Images.SetKeyName(5, "");
            this.imgA16_A.Images.SetKeyName(6, "");
            this.imgA16_A.Images.SetKeyName(7, "");
            this.imgA16_A.Images.SetKeyName(8, "");
            this.imgA16_A.Images.SetKeyName(9, "");
            this.imgA16_A.Images.SetKeyName(10, "");
            this.imgA16_A.Images.SetKeyName(11, "");
            this.imgA16_A.Images.SetKeyName(12, "");
            this.imgA16_A.Images.SetKeyName(13, "");
            this.imgA16_A.Images.SetKeyName(14, "");
            this.imgA16_A.Images.SetKeyName(15, "");
            this.imgA16_A.Images.SetKeyName(16, "");
            //
            // imgA7_A
            // 
            this.imgA7_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA7_A.ImageStream")));
            this.imgA7_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA7_A.Images.SetKeyName(0, "");
            this.imgA7_A.Images.SetKeyName(1, "");
            this.imgA7_A.Images.SetKeyName(2, "");
            this.imgA7_A.Images.SetKeyName(3, "");
            this.imgA7_A.Images.SetKeyName(4, "");
            this.imgA7_A.Images.SetKeyName(5, "");
            this.imgA7_A.Images.SetKeyName(6, "");
            this.imgA7_A.Images.SetKeyName(7, "");
            //
            // imgA5_A
            // 
            this.imgA5_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA5_A.ImageStream")));
            this.imgA5_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA5_A.Images.SetKeyName(0, "");
            this.imgA5_A.Images.SetKeyName(1, "");
            this.imgA5_A.Images.SetKeyName(2, "");
            this.imgA5_A.Images.SetKeyName(3, "");
            this.imgA5_A.Images.SetKeyName(4, "");
            this.imgA5_A.Images.SetKeyName(5, "");
            //
            // imgA3_A
            // 
            this.imgA3_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA3_A.ImageStream")));
            this.imgA3_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA3_A.Images.SetKeyName(0, "");
            this.imgA3_A.Images.SetKeyName(1, "");
            this.imgA3_A.Images.SetKeyName(2, "");
            this.imgA3_A.Images.SetKeyName(3, "");
            //
            // imgA4_A
            // 
            this.imgA4_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA4_A.ImageStream")));
            this.imgA4_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA4_A.Images.SetKeyName(0, "");
            this.imgA4_A.Images.SetKeyName(1, "");
            this.imgA4_A.Images.SetKeyName(2, "");
            this.imgA4_A.Images.SetKeyName(3, "");
            this.imgA4_A.Images.SetKeyName(4, "");
            //
            // imgA4_B
            // 
            this.imgA4_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA4_B.ImageStream")));
            this.imgA4_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA4_B.Images.SetKeyName(0, "");
            this.imgA4_B.Images.SetKeyName(1, "");
            this.imgA4_B.Images.SetKeyName(2, "");
            this.imgA4_B.Images.SetKeyName(3, "");
            this.imgA4_B.Images.SetKeyName(4, "");
            //
            // imgA12_A
            // 
            this.imgA12_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA12_A.ImageStream")));
            this.imgA12_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA12_A.Images.SetKeyName(0, "");
            this.imgA12_A.Images.SetKeyName(1, "");
            this.imgA12_A.Images.SetKeyName(2, "");
            this.imgA12_A.Images.SetKeyName(3, "");
            this.imgA12_A.Images.SetKeyName(4, "");
            this.imgA12_A.Images.SetKeyName(5, "");
            this.imgA12_A.Images.SetKeyName(6, "");
            this.imgA12_A.Images.SetKeyName(7, "");
            this.imgA12_A.Images.SetKeyName(8, "");
            this.imgA12_A.Images.SetKeyName(9, "");
            this.imgA12_A.Images.SetKeyName(10, "");
            this.imgA12_A.Images.SetKeyName(11, "");
            this.imgA12_A.Images.SetKeyName(12, "");
            //
            // imgA6_B
            // 
            this.imgA6_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA6_B.ImageStream")));
            this.imgA6_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA6_B.Images.SetKeyName(0, "");
            this.imgA6_B.Images.SetKeyName(1, "");
            this.imgA6_B.Images.SetKeyName(2, "");
            this.imgA6_B.Images.SetKeyName(3, "");
            this.imgA6_B.Images.SetKeyName(4, "");
            this.imgA6_B.Images.SetKeyName(5, "");
            this.imgA6_B.Images.SetKeyName(6, "");
            //
            // imgVL3
            // 
            this.imgVL3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL3.ImageStream")));
            this.imgVL3.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL3.Images.SetKeyName(0, "");
            this.imgVL3.Images.SetKeyName(1, "");
            this.imgVL3.Images.SetKeyName(2, "");
            //
            // imgL1
            // 
            this.imgL1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgL1.ImageStream")));
            this.imgL1.TransparentColor = System.Drawing.Color.Transparent;
            this.imgL1.Images.SetKeyName(0, "");
            //
            // imgA8_A
            // 
            this.imgA8_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA8_A.ImageStream")));
            this.imgA8_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA8_A.Images.SetKeyName(0, "");
            this.imgA8_A.Images.SetKeyName(1, "");
            this.imgA8_A.Images.SetKeyName(2, "");
            this.imgA8_A.Images.SetKeyName(3, "");
            this.imgA8_A.Images.SetKeyName(4, "");
            this.imgA8_A.Images.SetKeyName(5, "");
            this.imgA8_A.Images.SetKeyName(6, "");
            this.imgA8_A.Images.SetKeyName(7, "");
            this.imgA8_A.Images.SetKeyName(8, "");
            //
            // imgA8_B
            // 
            this.imgA8_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA8_B.ImageStream")));
            this.imgA8_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA8_B.Images.SetKeyName(0, "");
            this.imgA8_B.Images.SetKeyName(1, "");
            this.imgA8_B.Images.SetKeyName(2, "");
            this.imgA8_B.Images.SetKeyName(3, "");
            this.imgA8_B.Images.SetKeyName(4, "");
            this.imgA8_B.Images.SetKeyName(5, "");
            this.imgA8_B.Images.SetKeyName(6, "");
            this.imgA8_B.Images.SetKeyName(7, "");
            this.imgA8_B.Images.SetKeyName(8, "");
            //
            // imgA9_A
            // 
            this.imgA9_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA9_A.ImageStream")));
            this.imgA9_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA9_A.Images.SetKeyName(0, "");
            this.imgA9_A.Images.SetKeyName(1, "");
            this.imgA9_A.Images.SetKeyName(2, "");
            this.imgA9_A.Images.SetKeyName(3, "");
            this.imgA9_A.Images.SetKeyName(4, "");
            this.imgA9_A.Images.SetKeyName(5, "");
            this.imgA9_A.Images.SetKeyName(6, "");
            this.imgA9_A.Images.SetKeyName(7, "");
            this.imgA9_A.Images.SetKeyName(8, "");
            this.imgA9_A.Images.SetKeyName(9, "");
            //
            // imgS9
            // 
            this.imgS9.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS9.ImageStream")));
            this.imgS9.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS9.Images.SetKeyName(0, "");
            this.imgS9.Images.SetKeyName(1, "");
            this.imgS9.Images.SetKeyName(2, "");
            this.imgS9.Images.SetKeyName(3, "");
            this.imgS9.Images.SetKeyName(4, "");
            this.imgS9.Images.SetKeyName(5, "");
            this.imgS9.Images.SetKeyName(6, "");
            this.imgS9.Images.SetKeyName(7, "");
            this.imgS9.Images.SetKeyName(8, "");
            //
            // imgS16
            // 
            this.imgS16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS16.ImageStream")));
            this.imgS16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS16.Images.SetKeyName(0, "");
            this.imgS16.Images.SetKeyName(1, "");
            this.imgS16.Images.SetKeyName(2, "");
            this.imgS16.Images.SetKeyName(3, "");
            this.imgS16.Images.SetKeyName(4, "");
            this.imgS16.Images.SetKeyName(5, "");
            this.imgS16.Images.SetKeyName(6, "");
            this.imgS16.Images.SetKeyName(7, "");
            this.imgS16.Images.SetKeyName(8, "");
            this.imgS16.Images.SetKeyName(9, "");
            this.imgS16.Images.SetKeyName(10, "");
            this.imgS16.Images.SetKeyName(11, "");
            this.imgS16.Images.SetKeyName(12, "");
            this.imgS16.Images.SetKeyName(13, "");
            this.imgS16.Images.SetKeyName(14, "");
            this.imgS16.Images.SetKeyName(15, "");
            //
            // imgS25
            // 
            this.imgS25.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS25.ImageStream")));
            this.imgS25.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS25.Images.SetKeyName(0, "");
            this.imgS25.Images.SetKeyName(1, "");
            this.imgS25.Images.SetKeyName(2, "");
            this.imgS25.Images.SetKeyName(3, "");
            this.imgS25.Images.SetKeyName(4, "");
            this.imgS25.Images.SetKeyName(5, "");
            this.imgS25.Images.SetKeyName(6, "");
            this.imgS25.Images.SetKeyName(7, "");
            this.imgS25.Images.SetKeyName(8, "");
            this.imgS25.Images.SetKeyName(9, "");
            this.imgS25.Images.SetKeyName(10, "");
            this.imgS25.Images.SetKeyName(11, "");
            this.imgS25.Images.SetKeyName(12, "");
            this.imgS25.Images.SetKeyName(13, "");
            this.imgS25.Images.SetKeyName(14, "");
            this.imgS25.Images.SetKeyName(15, "");
            this.imgS25.Images.SetKeyName(16, "");
            this.imgS25.Images.SetKeyName(17, "");
            this.imgS25.Images.SetKeyName(18, "");
            this.imgS25.Images.SetKeyName(19, "");
            this.imgS25.Images.SetKeyName(20, "");
            this.imgS25.Images.SetKeyName(21, "");
            this.imgS25.Images.SetKeyName(22, "");
            this.imgS25.Images.SetKeyName(23, "");
            this.imgS25.Images.SetKeyName(24, "");
            //
            // imgA28_A
            // 
            this.imgA28_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA28_A.ImageStream")));
            this.imgA28_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA28_A.Images.SetKeyName(0, "");
            this.imgA28_A.Images.SetKeyName(1, "");
            this.imgA28_A.Images.SetKeyName(2, "");
            this.imgA28_A.Images.SetKeyName(3, "");
            this.imgA28_A.Images.SetKeyName(4, "");
            this.imgA28_A.Images.SetKeyName(5, "");
            this.imgA28_A.Images.SetKeyName(6, "");
            this.imgA28_A.Images.SetKeyName(7, "");
            this.imgA28_A.Images.SetKeyName(8, "");
            this.imgA28_A.Images.SetKeyName(9, "");
            this.imgA28_A.Images.SetKeyName(10, "");
            this.imgA28_A.Images.SetKeyName(11, "");
            this.imgA28_A.Images.SetKeyName(12, "");
            this.imgA28_A.Images.SetKeyName(13, "");
            this.imgA28_A.Images.SetKeyName(14, "");
            this.imgA28_A.Images.SetKeyName(15, "");
            this.imgA28_A.Images.SetKeyName(16, "");
            this.imgA28_A.Images.SetKeyName(17, "");
            this.imgA28_A.Images.SetKeyName(18, "");
            this.imgA28_A.Images.SetKeyName(19, "");
            this.imgA28_A.Images.SetKeyName(20, "");
            this.imgA28_A.Images.SetKeyName(21, "");
            this.imgA28_A.Images.SetKeyName(22, "");
            this.imgA28_A.Images.SetKeyName(23, "");
            this.imgA28_A.Images.SetKeyName(24, "");
            this.imgA28_A.Images.SetKeyName(25, "");
            this.imgA28_A.Images.SetKeyName(26, "");
            this.imgA28_A.Images.SetKeyName(27, "");
            this.imgA28_A.Images.SetKeyName(28, "");
            //
            // imgA20_A
            // 
            this.imgA20_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA20_A.ImageStream")));
            this.imgA20_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA20_A.Images.SetKeyName(0, "");
            this.imgA20_A.Images.SetKeyName(1, "");
            this.imgA20_A.Images.SetKeyName(2, "");
            this.imgA20_A.Images.SetKeyName(3, "");
            this.imgA20_A.Images.SetKeyName(4, "");
            this.imgA20_A.Images.SetKeyName(5, "");
            this.imgA20_A.Images.SetKeyName(6, "");
            this.imgA20_A.Images.SetKeyName(7, "");
            this.imgA20_A.Images.SetKeyName(8, "");
            this.imgA20_A.Images.SetKeyName(9, "");
            this.imgA20_A.Images.SetKeyName(10, "");
            this.imgA20_A.Images.SetKeyName(11, "");
            this.imgA20_A.Images.SetKeyName(12, "");
            this.imgA20_A.Images.SetKeyName(13, "");
            this.imgA20_A.Images.SetKeyName(14, "");
            this.imgA20_A.Images.SetKeyName(15, "");
            this.imgA20_A.Images.SetKeyName(16, "");
            this.imgA20_A.Images.SetKeyName(17, "");
            this.imgA20_A.Images.SetKeyName(18, "");
            this.imgA20_A.Images.SetKeyName(19, "");
            this.imgA20_A.Images.SetKeyName(20, "");
            //
            // imgA48_A
            // 
            this.imgA48_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA48_A.ImageStream")));
            this.imgA48_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA48_A.Images.SetKeyName(0, "");
            this.imgA48_A.Images.SetKeyName(1, "");
            this.imgA48_A.Images.SetKeyName(2, "");
            this.imgA48_A.Images.SetKeyName(3, "");
            this.imgA48_A.Images.SetKeyName(4, "");
            this.imgA48_A.Images.SetKeyName(5, "");
            this.imgA48_A.Images.SetKeyName(6, "");
            this.imgA48_A.Images.SetKeyName(7, "");
            this.imgA48_A.Images.SetKeyName(8, "");
            this.imgA48_A.Images.SetKeyName(9, "");
            this.imgA48_A.Images.SetKeyName(10, "");
            this.imgA48_A.Images.SetKeyName(11, "");
            this.imgA48_A.Images.SetKeyName(12, "");
            this.imgA48_A.Images.SetKeyName(13, "");
            this.imgA48_A.Images.SetKeyName(14, "");
            this.imgA48_A.Images.SetKeyName(15, "");
            this.imgA48_A.Images.SetKeyName(16, "");
            this.imgA48_A.Images.SetKeyName(17, "");
            this.imgA48_A.Images.SetKeyName(18, "");
            this.imgA48_A.Images.SetKeyName(19, "");
            this.imgA48_A.Images.SetKeyName(20, "");
            this.imgA48_A.Images.SetKeyName(21, "");
            this.imgA48_A.Images.SetKeyName(22, "");
            this.imgA48_A.Images.SetKeyName(23, "");
            this.imgA48_A.Images.SetKeyName(24, "");
            this.imgA48_A.Images.SetKeyName(25, "");
            this.imgA48_A.Images.SetKeyName(26, "");
            this.imgA48_A.Images.SetKeyName(27, "");
            this.imgA48_A.Images.SetKeyName(28, "");
            this.imgA48_A.Images.SetKeyName(29, "");
            this.imgA48_A.Images.SetKeyName(30, "");
            this.imgA48_A.Images.SetKeyName(31, "");
            this.imgA48_A.Images.SetKeyName(32, "");
            this.imgA48_A.Images.SetKeyName(33, "");
            this.imgA48_A.Images.SetKeyName(34, "");
            this.imgA48_A.Images.SetKeyName(35, "");
            this.imgA48_A.Images.SetKeyName(36, "");
            this.imgA48_A.Images.SetKeyName(37, "");
            this.imgA48_A.Images.SetKeyName(38, "");
            this.imgA48_A.Images.SetKeyName(39, "");
            this.imgA48_A.Images.SetKeyName(40, "");
            this.imgA48_A.Images.SetKeyName(41, "");
            this.imgA48_A.Images.SetKeyName(42, "");
            this.imgA48_A.Images.SetKeyName(43, "");
            this.imgA48_A.Images.SetKeyName(44, "");
            this.imgA48_A.Images.SetKeyName(45, "");
            this.imgA48_A.Images.SetKeyName(46, "");
            this.imgA48_A.Images.SetKeyName(47, "");
            this.imgA48_A.Images.SetKeyName(48, "");
            //
            // imgS4
            // 
            this.imgS4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS4.ImageStream")));
            this.imgS4.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS4.Images.SetKeyName(0, "");
            this.imgS4.Images.SetKeyName(1, "");
            this.imgS4.Images.SetKeyName(2, "");
            this.imgS4.Images.SetKeyName(3, "");
            //
            // imgA2_C
            // 
            this.imgA2_C.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA2_C.ImageStream")));
            this.imgA2_C.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA2_C.Images.SetKeyName(0, "");
            this.imgA2_C.Images.SetKeyName(1, "");
            this.imgA2_C.Images.SetKeyName(2, "");
            //
            // imgA3_B
            // 
            this.imgA3_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA3_B.ImageStream")));
            this.imgA3_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA3_B.Images.SetKeyName(0, "");
            this.imgA3_B.Images.SetKeyName(1, "");
            this.imgA3_B.Images.SetKeyName(2, "");
            this.imgA3_B.Images.SetKeyName(3, "");
            //
            // imgA3_C
            // 
            this.imgA3_C.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA3_C.ImageStream")));
            this.imgA3_C.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA3_C.Images.SetKeyName(0, "");
            this.imgA3_C.Images.SetKeyName(1, "");
            this.imgA3_C.Images.SetKeyName(2, "");
            this.imgA3_C.Images.SetKeyName(3, "");
            //
            // imgA2_B
            // 
            this.imgA2_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA2_B.ImageStream")));
            this.imgA2_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA2_B.Images.SetKeyName(0, "");
            this.imgA2_B.Images.SetKeyName(1, "");
            this.imgA2_B.Images.SetKeyName(2, "");
            //
            // imgS36
            // 
            this.imgS36.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS36.ImageStream")));
            this.imgS36.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS36.Images.SetKeyName(0, "");
            this.imgS36.Images.SetKeyName(1, "");
            this.imgS36.Images.SetKeyName(2, "");
            this.imgS36.Images.SetKeyName(3, "");
            this.imgS36.Images.SetKeyName(4, "");
            this.imgS36.Images.SetKeyName(5, "");
            this.imgS36.Images.SetKeyName(6, "");
            this.imgS36.Images.SetKeyName(7, "");
            this.imgS36.Images.SetKeyName(8, "");
            this.imgS36.Images.SetKeyName(9, "");
            this.imgS36.Images.SetKeyName(10, "");
            this.imgS36.Images.SetKeyName(11, "");
            this.imgS36.Images.SetKeyName(12, "");
            this.imgS36.Images.SetKeyName(13, "");
            this.imgS36.Images.SetKeyName(14, "");
            this.imgS36.Images.SetKeyName(15, "");
            this.imgS36.Images.SetKeyName(16, "");
            this.imgS36.Images.SetKeyName(17, "");
            this.imgS36.Images.SetKeyName(18, "");
            this.imgS36.Images.SetKeyName(19, "");
            this.imgS36.Images.SetKeyName(20, "");
            this.imgS36.Images.SetKeyName(21, "");
            this.imgS36.Images.SetKeyName(22, "");
            this.imgS36.Images.SetKeyName(23, "");
            this.imgS36.Images.SetKeyName(24, "");
            this.imgS36.Images.SetKeyName(25, "");
            this.imgS36.Images.SetKeyName(26, "");
            this.imgS36.Images.SetKeyName(27, "");
            this.imgS36.Images.SetKeyName(28, "");
            this.imgS36.Images.SetKeyName(29, "");
            this.imgS36.Images.SetKeyName(30, "");
            this.imgS36.Images.SetKeyName(31, "");
            this.imgS36.Images.SetKeyName(32, "");
            this.imgS36.Images.SetKeyName(33, "");
            this.imgS36.Images.SetKeyName(34, "");
            this.imgS36.Images.SetKeyName(35, "");
            //
            // imgS64
            // 
            this.imgS64.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS64.ImageStream")));
            this.imgS64.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS64.Images.SetKeyName(0, "");
            this.imgS64.Images.SetKeyName(1, "");
            this.imgS64.Images.SetKeyName(2, "");
            this.imgS64.Images.SetKeyName(3, "");
            this.imgS64.Images.SetKeyName(4, "");
            this.imgS64.Images.SetKeyName(5, "");
            this.imgS64.Images.SetKeyName(6, "");
            this.imgS64.Images.SetKeyName(7, "");
            this.imgS64.Images.SetKeyName(8, "");
            this.imgS64.Images.SetKeyName(9, "");
            this.imgS64.Images.SetKeyName(10, "");
            this.imgS64.Images.SetKeyName(11, "");
            this.imgS64.Images.SetKeyName(12, "");
            this.imgS64.Images.SetKeyName(13, "");
            this.imgS64.Images.SetKeyName(14, "");
            this.imgS64.Images.SetKeyName(15, "");
            this.imgS64.Images.SetKeyName(16, "");
            this.imgS64.Images.SetKeyName(17, "");
            this.imgS64.Images.SetKeyName(18, "");
            this.imgS64.Images.SetKeyName(19, "");
            this.imgS64.Images.SetKeyName(20, "");
            this.imgS64.Images.SetKeyName(21, "");
            this.imgS64.Images.SetKeyName(22, "");
            this.imgS64.Images.SetKeyName(23, "");
            this.imgS64.Images.SetKeyName(24, "");
            this.imgS64.Images.SetKeyName(25, "");
            this.imgS64.Images.SetKeyName(26, "");
            this.imgS64.Images.SetKeyName(27, "");
            this.imgS64.Images.SetKeyName(28, "");
            this.imgS64.Images.SetKeyName(29, "");
            this.imgS64.Images.SetKeyName(30, "");
            this.imgS64.Images.SetKeyName(31, "");
            this.imgS64.Images.SetKeyName(32, "");
            this.imgS64.Images.SetKeyName(33, "");
            this.imgS64.Images.SetKeyName(34, "");
            this.imgS64.Images.SetKeyName(35, "");
            this.imgS64.Images.SetKeyName(36, "");
            this.imgS64.Images.SetKeyName(37, "");
            this.imgS64.Images.SetKeyName(38, "");
            this.imgS64.Images.SetKeyName(39, "");
            this.imgS64.Images.SetKeyName(40, "");
            this.imgS64.Images.SetKeyName(41, "");
            this.imgS64.Images.SetKeyName(42, "");
            this.imgS64.Images.SetKeyName(43, "");
            this.imgS64.Images.SetKeyName(44, "");
            this.imgS64.Images.SetKeyName(45, "");
            this.imgS64.Images.SetKeyName(46, "");
            this.imgS64.Images.SetKeyName(47, "");
            this.imgS64.Images.SetKeyName(48, "");
            this.imgS64.Images.SetKeyName(49, "");
            this.imgS64.Images.SetKeyName(50, "");
            this.imgS64.Images.SetKeyName(51, "");
            this.imgS64.Images.SetKeyName(52, "");
            this.imgS64.Images.SetKeyName(53, "");
            this.imgS64.Images.SetKeyName(54, "");
            this.imgS64.Images.SetKeyName(55, "");
            this.imgS64.Images.SetKeyName(56, "");
            this.imgS64.Images.SetKeyName(57, "");
            this.imgS64.Images.SetKeyName(58, "");
            this.imgS64.Images.SetKeyName(59, "");
            this.imgS64.Images.SetKeyName(60, "");
            this.imgS64.Images.SetKeyName(61, "");
            this.imgS64.Images.SetKeyName(62, "");
            this.imgS64.Images.SetKeyName(63, "");
            //
            // imgA2_A
            // 
            this.imgA2_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA2_A.ImageStream")));
            this.imgA2_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA2_A.Images.SetKeyName(0, "");
            this.imgA2_A.Images.SetKeyName(1, "");
            this.imgA2_A.Images.SetKeyName(2, "");
            //
            // imgVL4
            // 
            this.imgVL4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL4.ImageStream")));
            this.imgVL4.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL4.Images.SetKeyName(0, "");
            this.imgVL4.Images.SetKeyName(1, "");
            this.imgVL4.Images.SetKeyName(2, "");
            this.imgVL4.Images.SetKeyName(3, "");
            //
            // imgVL5
            // 
            this.imgVL5.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL5.ImageStream")));
            this.imgVL5.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL5.Images.SetKeyName(0, "");
            this.imgVL5.Images.SetKeyName(1, "");
            //
            // imgVL6
            // 
            this.imgVL6.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL6.ImageStream")));
            this.imgVL6.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL6.Images.SetKeyName(0, "");
            this.imgVL6.Images.SetKeyName(1, "");
            //
            // imgVL7
            // 
            this.imgVL7.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL7.ImageStream")));
            this.imgVL7.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL7.Images.SetKeyName(0, "");
            this.imgVL7.Images.SetKeyName(1, "");
            //
            // imgVL8
            // 
            this.imgVL8.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL8.ImageStream")));
            this.imgVL8.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL8.Images.SetKeyName(0, "");
            //
            // imgVL9
            // 
            this.imgVL9.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL9.ImageStream")));
            this.imgVL9.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL9.Images.SetKeyName(0, "");
            this.imgVL9.Images.SetKeyName(1, "");
            this.imgVL9.Images.SetKeyName(2, "");
            //
            // imgVL10
            // 
            this.imgVL10.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL10.ImageStream")));
            this.imgVL10.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL10.Images.SetKeyName(0, "");
            this.imgVL10.Images.SetKeyName(1, "");
            //
            // imgVL13
            // 
            this.imgVL13.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL13.ImageStream")));
            this.imgVL13.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL13.Images.SetKeyName(0, "");
            //
            // imgVL16
            // 
            this.imgVL16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL16.ImageStream")));
            this.imgVL16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL16.Images.SetKeyName(0, "");
            //
            // imgVL17
            // 
            this.imgVL17.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL17.ImageStream")));
            this.imgVL17.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL17.Images.SetKeyName(0, "");
            //
            // imgVL21
            // 
            this.imgVL21.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL21.ImageStream")));
            this.imgVL21.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL21.Images.SetKeyName(0, "");
            //
            // imgVL25
            // 
            this.imgVL25.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL25.ImageStream")));
            this.imgVL25.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL25.Images.SetKeyName(0, "");
            //
            // imgVL29
            // 
            this.imgVL29.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL29.ImageStream")));
            this.imgVL29.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL29.Images.SetKeyName(0, "");
            //
            // imgVL36
            // 
            this.imgVL36.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL36.ImageStream")));
            this.imgVL36.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL36.Images.SetKeyName(0, "");
            //
            // imgVL49
            // 
            this.imgVL49.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL49.ImageStream")));
            this.imgVL49.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL49.Images.SetKeyName(0, "");
            //
            // imgVL64
            // 
            this.imgVL64.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL64.ImageStream")));
            this.imgVL64.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL64.Images.SetKeyName(0, "");
            //
            // imgVideoLayout
            // 
            this.imgVideoLayout.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVideoLayout.ImageStream")));
            this.imgVideoLayout.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVideoLayout.Images.SetKeyName(0, "A1_A.bmp");
            this.imgVideoLayout.Images.SetKeyName(1, "");
            this.imgVideoLayout.Images.SetKeyName(2, "");
            this.imgVideoLayout.Images.SetKeyName(3, "");
            this.imgVideoLayout.Images.SetKeyName(4, "");
            this.imgVideoLayout.Images.SetKeyName(5, "");
            this.imgVideoLayout.Images.SetKeyName(6, "");
            this.imgVideoLayout.Images.SetKeyName(7, "");
            this.imgVideoLayout.Images.SetKeyName(8, "");
            this.imgVideoLayout.Images.SetKeyName(9, "");
            this.imgVideoLayout.Images.SetKeyName(10, "");
            this.imgVideoLayout.Images.SetKeyName(11, "");
            this.imgVideoLayout.Images.SetKeyName(12, "");
            this.imgVideoLayout.Images.SetKeyName(13, "");
            this.imgVideoLayout.Images.SetKeyName(14, "");
            this.imgVideoLayout.Images.SetKeyName(15, "");
            this.imgVideoLayout.Images.SetKeyName(16, "");
            this.imgVideoLayout.Images.SetKeyName(17, "");
            this.imgVideoLayout.Images.SetKeyName(18, "");
            this.imgVideoLayout.Images.SetKeyName(19, "");
            this.imgVideoLayout.Images.SetKeyName(20, "A11_A_0.bmp");
            this.imgVideoLayout.Images.SetKeyName(21, "");
            this.imgVideoLayout.Images.SetKeyName(22, "");
            this.imgVideoLayout.Images.SetKeyName(23, "");
            this.imgVideoLayout.Images.SetKeyName(24, "");
            this.imgVideoLayout.Images.SetKeyName(25, "");
            this.imgVideoLayout.Images.SetKeyName(26, "");
            this.imgVideoLayout.Images.SetKeyName(27, "");
            this.imgVideoLayout.Images.SetKeyName(28, "");
            this.imgVideoLayout.Images.SetKeyName(29, "");
            //
            // imgA5_B
            // 
            this.imgA5_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA5_B.ImageStream")));
            this.imgA5_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA5_B.Images.SetKeyName(0, "");
            this.imgA5_B.Images.SetKeyName(1, "");
            this.imgA5_B.Images.SetKeyName(2, "");
            this.imgA5_B.Images.SetKeyName(3, "");
            this.imgA5_B.Images.SetKeyName(4, "");
            this.imgA5_B.Images.SetKeyName(5, "");
            //
            // imgA9_B
            // 
            this.imgA9_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA9_B.ImageStream")));
            this.imgA9_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA9_B.Images.SetKeyName(0, "");
            this.imgA9_B.Images.SetKeyName(1, "");
            this.imgA9_B.Images.SetKeyName(2, "");
            this.imgA9_B.Images.SetKeyName(3, "");
            this.imgA9_B.Images.SetKeyName(4, "");
            this.imgA9_B.Images.SetKeyName(5, "");
            this.imgA9_B.Images.SetKeyName(6, "");
            this.imgA9_B.Images.SetKeyName(7, "");
            this.imgA9_B.Images.SetKeyName(8, "");
            this.imgA9_B.Images.SetKeyName(9, "");
            //
            // imgVL2
            // 
            this.imgVL2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL2.ImageStream")));
            this.imgVL2.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL2.Images.SetKeyName(0, "A1_A.bmp");
            //
            // imgA1_A
            // 
            this.imgA1_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA1_A.ImageStream")));
            this.imgA1_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA1_A.Images.SetKeyName(0, "A1_1.bmp");
            this.imgA1_A.Images.SetKeyName(1, "A1_2.bmp");
            //
            // imgA11_A
            // 
            this.imgA11_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA11_A.ImageStream")));
            this.imgA11_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA11_A.Images.SetKeyName(0, "A11_A_1.bmp");
            this.imgA11_A.Images.SetKeyName(1, "A11_A_2.bmp");
            this.imgA11_A.Images.SetKeyName(2, "A11_A_3.bmp");
            this.imgA11_A.Images.SetKeyName(3, "A11_A_4.bmp");
            this.imgA11_A.Images.SetKeyName(4, "A11_A_5.bmp");
            this.imgA11_A.Images.SetKeyName(5, "A11_A_6.bmp");
            this.imgA11_A.Images.SetKeyName(6, "A11_A_7.bmp");
            this.imgA11_A.Images.SetKeyName(7, "A11_A_8.bmp");
            this.imgA11_A.Images.SetKeyName(8, "A11_A_9.bmp");
            this.imgA11_A.Images.SetKeyName(9, "A11_A_10.bmp");
            this.imgA11_A.Images.SetKeyName(10, "A11_A_11.bmp");
            this.imgA11_A.Images.SetKeyName(11, "A11_A_12.bmp");
            //
            // imgVL12
            // 
            this.imgVL12.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL12.ImageStream")));
            this.imgVL12.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL12.Images.SetKeyName(0, "A11_A_0.bmp");
        }
        #endregion

public System.Windows.Forms.ImageList imgA6_A;
public System.Windows.Forms.ImageList imgA16_A;
public System.Windows.Forms.ImageList imgA7_A;
public System.Windows.Forms.ImageList imgA5_A;

public System.Windows.Forms.ImageList imgA3_A;
public System.Windows.Forms.ImageList imgA4_A;

public System.Windows.Forms.ImageList imgA4_B;
public System.Windows.Forms.ImageList imgA12_A;
public System.Windows.Forms.ImageList imgA6_B;
public System.Windows.Forms.ImageList imgL1;
public System.Windows.Forms.ImageList imgA8_A;
public System.Windows.Forms.ImageList imgA8_B;
public System.Windows.Forms.ImageList imgA9_A;

public System.Windows.Forms.ImageList imgS9;
public System.Windows.Forms.ImageList imgS16;
public System.Windows.Forms.ImageList imgS25;

public System.Windows.Forms.ImageList imgA28_A;
public System.Windows.Forms.ImageList imgA20_A;
public System.Windows.Forms.ImageList imgA48_A;
public System.Windows.Forms.ImageList imgS4;
public System.Windows.Forms.ImageList imgA2_C;
public System.Windows.Forms.ImageList imgA3_B;
public System.Windows.Forms.ImageList imgA3_C;
public System.Windows.Forms.ImageList imgA2_B;
public System.Windows.Forms.ImageList imgS36;
public System.Windows.Forms.ImageList imgS64;
public System.Windows.Forms.ImageList imgA2_A;

public System.Windows.Forms.ImageList imgVL4; 
public System.Windows.Forms.ImageList imgVL5;
public System.Windows.Forms.ImageList imgVL6;
public System.Windows.Forms.ImageList imgVL7;
public System.Windows.Forms.ImageList imgVL8;
public System.Windows.Forms.ImageList imgVL9;
public System.Windows.Forms.ImageList imgVL10;
public System.Windows.Forms.ImageList imgVL13;
public System.Windows.Forms.ImageList imgVL16;
public System.Windows.Forms.ImageList imgVL17;
public System.Windows.Forms.ImageList imgVL21;
public System.Windows.Forms.ImageList imgVL25;
public System.Windows.Forms.ImageList imgVL29;
public System.Windows.Forms.ImageList imgVL36;
public System.Windows.Forms.ImageList imgVL49;
public System.Windows.Forms.ImageList imgVL64;
public System.Windows.Forms.ImageList imgVL3;

public System.Windows.Forms.ImageList imgVideoLayout;
public System.Windows.Forms.ImageList imgA5_B;
public System.Windows.Forms.ImageList imgA9_B;

public System.Windows.Forms.ImageList imgVL2;
public System.Windows.Forms.ImageList imgA1_A;
public System.Windows.Forms.ImageList imgA11_A;
public System.Windows.Forms.ImageList imgVL12;

    }
}
