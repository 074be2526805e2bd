namespace res
{
	/// <summary>
	/// Summary description for ImageResource.
	/// </summary>
	public class ImageResource: System.ComponentModel.Component
	{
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

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ImageResource(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		public ImageResource()
		{
			///
			/// This call is required by the Windows.Forms Designer.
			///
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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
            this.imgA6_A.Images.SetKeyName(0, "6A_1.jpg");
            this.imgA6_A.Images.SetKeyName(1, "6A_2.jpg");
            this.imgA6_A.Images.SetKeyName(2, "6A_3.jpg");
            this.imgA6_A.Images.SetKeyName(3, "6A_4.jpg");
            this.imgA6_A.Images.SetKeyName(4, "6A_5.jpg");
            this.imgA6_A.Images.SetKeyName(5, "6A_6.jpg");
            this.imgA6_A.Images.SetKeyName(6, "6A_7.jpg");
            // 
            // imgA16_A
            // 
            this.imgA16_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA16_A.ImageStream")));
            this.imgA16_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA16_A.Images.SetKeyName(0, "16_1.jpg");
            this.imgA16_A.Images.SetKeyName(1, "16_2.jpg");
            this.imgA16_A.Images.SetKeyName(2, "16_3.jpg");
            this.imgA16_A.Images.SetKeyName(3, "16_4.jpg");
            this.imgA16_A.Images.SetKeyName(4, "16_5.jpg");
            this.imgA16_A.Images.SetKeyName(5, "16_6.jpg");
            this.imgA16_A.Images.SetKeyName(6, "16_7.jpg");
            this.imgA16_A.Images.SetKeyName(7, "16_8.jpg");
            this.imgA16_A.Images.SetKeyName(8, "16_9.jpg");
            this.imgA16_A.Images.SetKeyName(9, "16_10.jpg");
            this.imgA16_A.Images.SetKeyName(10, "16_11.jpg");
            this.imgA16_A.Images.SetKeyName(11, "16_12.jpg");
            this.imgA16_A.Images.SetKeyName(12, "16_13.jpg");
            this.imgA16_A.Images.SetKeyName(13, "16_14.jpg");
            this.imgA16_A.Images.SetKeyName(14, "16_15.jpg");
            this.imgA16_A.Images.SetKeyName(15, "16_16.jpg");
            this.imgA16_A.Images.SetKeyName(16, "16_17.jpg");
            // 
            // imgA7_A
            // 
            this.imgA7_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA7_A.ImageStream")));
            this.imgA7_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA7_A.Images.SetKeyName(0, "7_1.jpg");
            this.imgA7_A.Images.SetKeyName(1, "7_2.jpg");
            this.imgA7_A.Images.SetKeyName(2, "7_3.jpg");
            this.imgA7_A.Images.SetKeyName(3, "7_4.jpg");
            this.imgA7_A.Images.SetKeyName(4, "7_5.jpg");
            this.imgA7_A.Images.SetKeyName(5, "7_6.jpg");
            this.imgA7_A.Images.SetKeyName(6, "7_7.jpg");
            this.imgA7_A.Images.SetKeyName(7, "7_8.jpg");
            // 
            // imgA5_A
            // 
            this.imgA5_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA5_A.ImageStream")));
            this.imgA5_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA5_A.Images.SetKeyName(0, "5_1.jpg");
            this.imgA5_A.Images.SetKeyName(1, "5_2.jpg");
            this.imgA5_A.Images.SetKeyName(2, "5_3.jpg");
            this.imgA5_A.Images.SetKeyName(3, "5_4.jpg");
            this.imgA5_A.Images.SetKeyName(4, "5_5.jpg");
            this.imgA5_A.Images.SetKeyName(5, "5_6.jpg");
            // 
            // imgA3_A
            // 
            this.imgA3_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA3_A.ImageStream")));
            this.imgA3_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA3_A.Images.SetKeyName(0, "3A_1.jpg");
            this.imgA3_A.Images.SetKeyName(1, "3A_2.jpg");
            this.imgA3_A.Images.SetKeyName(2, "3A_3.jpg");
            this.imgA3_A.Images.SetKeyName(3, "3A_4.jpg");
            // 
            // imgA4_A
            // 
            this.imgA4_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA4_A.ImageStream")));
            this.imgA4_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA4_A.Images.SetKeyName(0, "4A_1.jpg");
            this.imgA4_A.Images.SetKeyName(1, "4A_2.jpg");
            this.imgA4_A.Images.SetKeyName(2, "4A_3.jpg");
            this.imgA4_A.Images.SetKeyName(3, "4A_4.jpg");
            this.imgA4_A.Images.SetKeyName(4, "4A_5.jpg");
            // 
            // imgA4_B
            // 
            this.imgA4_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA4_B.ImageStream")));
            this.imgA4_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA4_B.Images.SetKeyName(0, "4B_1.jpg");
            this.imgA4_B.Images.SetKeyName(1, "4B_2.jpg");
            this.imgA4_B.Images.SetKeyName(2, "4B_3.jpg");
            this.imgA4_B.Images.SetKeyName(3, "4B_4.jpg");
            this.imgA4_B.Images.SetKeyName(4, "4B_5.jpg");
            // 
            // imgA12_A
            // 
            this.imgA12_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA12_A.ImageStream")));
            this.imgA12_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA12_A.Images.SetKeyName(0, "12_1.jpg");
            this.imgA12_A.Images.SetKeyName(1, "12_2.jpg");
            this.imgA12_A.Images.SetKeyName(2, "12_3.jpg");
            this.imgA12_A.Images.SetKeyName(3, "12_4.jpg");
            this.imgA12_A.Images.SetKeyName(4, "12_5.jpg");
            this.imgA12_A.Images.SetKeyName(5, "12_6.jpg");
            this.imgA12_A.Images.SetKeyName(6, "12_7.jpg");
            this.imgA12_A.Images.SetKeyName(7, "12_8.jpg");
            this.imgA12_A.Images.SetKeyName(8, "12_9.jpg");
            this.imgA12_A.Images.SetKeyName(9, "12_10.jpg");
            this.imgA12_A.Images.SetKeyName(10, "12_11.jpg");
            this.imgA12_A.Images.SetKeyName(11, "12_12.jpg");
            this.imgA12_A.Images.SetKeyName(12, "12_13.jpg");
            // 
            // imgA6_B
            // 
            this.imgA6_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA6_B.ImageStream")));
            this.imgA6_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA6_B.Images.SetKeyName(0, "6B_1.jpg");
            this.imgA6_B.Images.SetKeyName(1, "6B_2.jpg");
            this.imgA6_B.Images.SetKeyName(2, "6B_3.jpg");
            this.imgA6_B.Images.SetKeyName(3, "6B_4.jpg");
            this.imgA6_B.Images.SetKeyName(4, "6B_5.jpg");
            this.imgA6_B.Images.SetKeyName(5, "6B_6.jpg");
            this.imgA6_B.Images.SetKeyName(6, "6B_7.jpg");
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
            this.imgA8_A.Images.SetKeyName(0, "8A_1.jpg");
            this.imgA8_A.Images.SetKeyName(1, "8A_2.jpg");
            this.imgA8_A.Images.SetKeyName(2, "8A_3.jpg");
            this.imgA8_A.Images.SetKeyName(3, "8A_4.jpg");
            this.imgA8_A.Images.SetKeyName(4, "8A_5.jpg");
            this.imgA8_A.Images.SetKeyName(5, "8A_6.jpg");
            this.imgA8_A.Images.SetKeyName(6, "8A_7.jpg");
            this.imgA8_A.Images.SetKeyName(7, "8A_8.jpg");
            this.imgA8_A.Images.SetKeyName(8, "8A_9.jpg");
            // 
            // imgA8_B
            // 
            this.imgA8_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA8_B.ImageStream")));
            this.imgA8_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA8_B.Images.SetKeyName(0, "8B_1.jpg");
            this.imgA8_B.Images.SetKeyName(1, "8B_2.jpg");
            this.imgA8_B.Images.SetKeyName(2, "8B_3.jpg");
            this.imgA8_B.Images.SetKeyName(3, "8B_4.jpg");
            this.imgA8_B.Images.SetKeyName(4, "8B_5.jpg");
            this.imgA8_B.Images.SetKeyName(5, "8B_6.jpg");
            this.imgA8_B.Images.SetKeyName(6, "8B_7.jpg");
            this.imgA8_B.Images.SetKeyName(7, "8B_8.jpg");
            this.imgA8_B.Images.SetKeyName(8, "8B_9.jpg");
            // 
            // imgA9_A
            // 
            this.imgA9_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA9_A.ImageStream")));
            this.imgA9_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA9_A.Images.SetKeyName(0, "9_1.jpg");
            this.imgA9_A.Images.SetKeyName(1, "9_2.jpg");
            this.imgA9_A.Images.SetKeyName(2, "9_3.jpg");
            this.imgA9_A.Images.SetKeyName(3, "9_4.jpg");
            this.imgA9_A.Images.SetKeyName(4, "9_5.jpg");
            this.imgA9_A.Images.SetKeyName(5, "9_6.jpg");
            this.imgA9_A.Images.SetKeyName(6, "9_7.jpg");
            this.imgA9_A.Images.SetKeyName(7, "9_8.jpg");
            this.imgA9_A.Images.SetKeyName(8, "9_9.jpg");
            this.imgA9_A.Images.SetKeyName(9, "9_10.jpg");
            // 
            // imgS9
            // 
            this.imgS9.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS9.ImageStream")));
            this.imgS9.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS9.Images.SetKeyName(0, "3x3_1.jpg");
            this.imgS9.Images.SetKeyName(1, "3x3_2.jpg");
            this.imgS9.Images.SetKeyName(2, "3x3_3.jpg");
            this.imgS9.Images.SetKeyName(3, "3x3_4.jpg");
            this.imgS9.Images.SetKeyName(4, "3x3_5.jpg");
            this.imgS9.Images.SetKeyName(5, "3x3_6.jpg");
            this.imgS9.Images.SetKeyName(6, "3x3_7.jpg");
            this.imgS9.Images.SetKeyName(7, "3x3_8.jpg");
            this.imgS9.Images.SetKeyName(8, "3x3_9.jpg");
            // 
            // imgS16
            // 
            this.imgS16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS16.ImageStream")));
            this.imgS16.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS16.Images.SetKeyName(0, "4x4_1.jpg");
            this.imgS16.Images.SetKeyName(1, "4x4_2.jpg");
            this.imgS16.Images.SetKeyName(2, "4x4_3.jpg");
            this.imgS16.Images.SetKeyName(3, "4x4_4.jpg");
            this.imgS16.Images.SetKeyName(4, "4x4_5.jpg");
            this.imgS16.Images.SetKeyName(5, "4x4_6.jpg");
            this.imgS16.Images.SetKeyName(6, "4x4_7.jpg");
            this.imgS16.Images.SetKeyName(7, "4x4_8.jpg");
            this.imgS16.Images.SetKeyName(8, "4x4_9.jpg");
            this.imgS16.Images.SetKeyName(9, "4x4_10.jpg");
            this.imgS16.Images.SetKeyName(10, "4x4_11.jpg");
            this.imgS16.Images.SetKeyName(11, "4x4_12.jpg");
            this.imgS16.Images.SetKeyName(12, "4x4_13.jpg");
            this.imgS16.Images.SetKeyName(13, "4x4_14.jpg");
            this.imgS16.Images.SetKeyName(14, "4x4_15.jpg");
            this.imgS16.Images.SetKeyName(15, "4x4_16.jpg");
            // 
            // imgS25
            // 
            this.imgS25.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS25.ImageStream")));
            this.imgS25.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS25.Images.SetKeyName(0, "5x5_1.jpg");
            this.imgS25.Images.SetKeyName(1, "5x5_2.jpg");
            this.imgS25.Images.SetKeyName(2, "5x5_3.jpg");
            this.imgS25.Images.SetKeyName(3, "5x5_4.jpg");
            this.imgS25.Images.SetKeyName(4, "5x5_5.jpg");
            this.imgS25.Images.SetKeyName(5, "5x5_6.jpg");
            this.imgS25.Images.SetKeyName(6, "5x5_7.jpg");
            this.imgS25.Images.SetKeyName(7, "5x5_8.jpg");
            this.imgS25.Images.SetKeyName(8, "5x5_9.jpg");
            this.imgS25.Images.SetKeyName(9, "5x5_10.jpg");
            this.imgS25.Images.SetKeyName(10, "5x5_11.jpg");
            this.imgS25.Images.SetKeyName(11, "5x5_12.jpg");
            this.imgS25.Images.SetKeyName(12, "5x5_13.jpg");
            this.imgS25.Images.SetKeyName(13, "5x5_14.jpg");
            this.imgS25.Images.SetKeyName(14, "5x5_15.jpg");
            this.imgS25.Images.SetKeyName(15, "5x5_16.jpg");
            this.imgS25.Images.SetKeyName(16, "5x5_17.jpg");
            this.imgS25.Images.SetKeyName(17, "5x5_18.jpg");
            this.imgS25.Images.SetKeyName(18, "5x5_19.jpg");
            this.imgS25.Images.SetKeyName(19, "5x5_20.jpg");
            this.imgS25.Images.SetKeyName(20, "5x5_21.jpg");
            this.imgS25.Images.SetKeyName(21, "5x5_22.jpg");
            this.imgS25.Images.SetKeyName(22, "5x5_23.jpg");
            this.imgS25.Images.SetKeyName(23, "5x5_24.jpg");
            this.imgS25.Images.SetKeyName(24, "5x5_25.jpg");
            // 
            // imgA28_A
            // 
            this.imgA28_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA28_A.ImageStream")));
            this.imgA28_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA28_A.Images.SetKeyName(0, "28_1.jpg");
            this.imgA28_A.Images.SetKeyName(1, "28_2.jpg");
            this.imgA28_A.Images.SetKeyName(2, "28_3.jpg");
            this.imgA28_A.Images.SetKeyName(3, "28_4.jpg");
            this.imgA28_A.Images.SetKeyName(4, "28_5.jpg");
            this.imgA28_A.Images.SetKeyName(5, "28_6.jpg");
            this.imgA28_A.Images.SetKeyName(6, "28_7.jpg");
            this.imgA28_A.Images.SetKeyName(7, "28_8.jpg");
            this.imgA28_A.Images.SetKeyName(8, "28_9.jpg");
            this.imgA28_A.Images.SetKeyName(9, "28_10.jpg");
            this.imgA28_A.Images.SetKeyName(10, "28_11.jpg");
            this.imgA28_A.Images.SetKeyName(11, "28_12.jpg");
            this.imgA28_A.Images.SetKeyName(12, "28_13.jpg");
            this.imgA28_A.Images.SetKeyName(13, "28_14.jpg");
            this.imgA28_A.Images.SetKeyName(14, "28_15.jpg");
            this.imgA28_A.Images.SetKeyName(15, "28_16.jpg");
            this.imgA28_A.Images.SetKeyName(16, "28_17.jpg");
            this.imgA28_A.Images.SetKeyName(17, "28_18.jpg");
            this.imgA28_A.Images.SetKeyName(18, "28_19.jpg");
            this.imgA28_A.Images.SetKeyName(19, "28_20.jpg");
            this.imgA28_A.Images.SetKeyName(20, "28_21.jpg");
            this.imgA28_A.Images.SetKeyName(21, "28_22.jpg");
            this.imgA28_A.Images.SetKeyName(22, "28_23.jpg");
            this.imgA28_A.Images.SetKeyName(23, "28_24.jpg");
            this.imgA28_A.Images.SetKeyName(24, "28_25.jpg");
            this.imgA28_A.Images.SetKeyName(25, "28_26.jpg");
            this.imgA28_A.Images.SetKeyName(26, "28_27.jpg");
            this.imgA28_A.Images.SetKeyName(27, "28_28.jpg");
            this.imgA28_A.Images.SetKeyName(28, "28_29.jpg");
            // 
            // imgA20_A
            // 
            this.imgA20_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA20_A.ImageStream")));
            this.imgA20_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA20_A.Images.SetKeyName(0, "20_1.jpg");
            this.imgA20_A.Images.SetKeyName(1, "20_2.jpg");
            this.imgA20_A.Images.SetKeyName(2, "20_3.jpg");
            this.imgA20_A.Images.SetKeyName(3, "20_4.jpg");
            this.imgA20_A.Images.SetKeyName(4, "20_5.jpg");
            this.imgA20_A.Images.SetKeyName(5, "20_6.jpg");
            this.imgA20_A.Images.SetKeyName(6, "20_7.jpg");
            this.imgA20_A.Images.SetKeyName(7, "20_8.jpg");
            this.imgA20_A.Images.SetKeyName(8, "20_9.jpg");
            this.imgA20_A.Images.SetKeyName(9, "20_10.jpg");
            this.imgA20_A.Images.SetKeyName(10, "20_11.jpg");
            this.imgA20_A.Images.SetKeyName(11, "20_12.jpg");
            this.imgA20_A.Images.SetKeyName(12, "20_13.jpg");
            this.imgA20_A.Images.SetKeyName(13, "20_14.jpg");
            this.imgA20_A.Images.SetKeyName(14, "20_15.jpg");
            this.imgA20_A.Images.SetKeyName(15, "20_16.jpg");
            this.imgA20_A.Images.SetKeyName(16, "20_17.jpg");
            this.imgA20_A.Images.SetKeyName(17, "20_18.jpg");
            this.imgA20_A.Images.SetKeyName(18, "20_19.jpg");
            this.imgA20_A.Images.SetKeyName(19, "20_20.jpg");
            this.imgA20_A.Images.SetKeyName(20, "20_21.jpg");
            // 
            // imgA48_A
            // 
            this.imgA48_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA48_A.ImageStream")));
            this.imgA48_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA48_A.Images.SetKeyName(0, "48_1.jpg");
            this.imgA48_A.Images.SetKeyName(1, "48_2.jpg");
            this.imgA48_A.Images.SetKeyName(2, "48_3.jpg");
            this.imgA48_A.Images.SetKeyName(3, "48_4.jpg");
            this.imgA48_A.Images.SetKeyName(4, "48_5.jpg");
            this.imgA48_A.Images.SetKeyName(5, "48_6.jpg");
            this.imgA48_A.Images.SetKeyName(6, "48_7.jpg");
            this.imgA48_A.Images.SetKeyName(7, "48_8.jpg");
            this.imgA48_A.Images.SetKeyName(8, "48_9.jpg");
            this.imgA48_A.Images.SetKeyName(9, "48_10.jpg");
            this.imgA48_A.Images.SetKeyName(10, "48_11.jpg");
            this.imgA48_A.Images.SetKeyName(11, "48_12.jpg");
            this.imgA48_A.Images.SetKeyName(12, "48_13.jpg");
            this.imgA48_A.Images.SetKeyName(13, "48_14.jpg");
            this.imgA48_A.Images.SetKeyName(14, "48_15.jpg");
            this.imgA48_A.Images.SetKeyName(15, "48_16.jpg");
            this.imgA48_A.Images.SetKeyName(16, "48_17.jpg");
            this.imgA48_A.Images.SetKeyName(17, "48_18.jpg");
            this.imgA48_A.Images.SetKeyName(18, "48_19.jpg");
            this.imgA48_A.Images.SetKeyName(19, "48_20.jpg");
            this.imgA48_A.Images.SetKeyName(20, "48_21.jpg");
            this.imgA48_A.Images.SetKeyName(21, "48_22.jpg");
            this.imgA48_A.Images.SetKeyName(22, "48_23.jpg");
            this.imgA48_A.Images.SetKeyName(23, "48_24.jpg");
            this.imgA48_A.Images.SetKeyName(24, "48_25.jpg");
            this.imgA48_A.Images.SetKeyName(25, "48_26.jpg");
            this.imgA48_A.Images.SetKeyName(26, "48_27.jpg");
            this.imgA48_A.Images.SetKeyName(27, "48_28.jpg");
            this.imgA48_A.Images.SetKeyName(28, "48_29.jpg");
            this.imgA48_A.Images.SetKeyName(29, "48_30.jpg");
            this.imgA48_A.Images.SetKeyName(30, "48_31.jpg");
            this.imgA48_A.Images.SetKeyName(31, "48_32.jpg");
            this.imgA48_A.Images.SetKeyName(32, "48_33.jpg");
            this.imgA48_A.Images.SetKeyName(33, "48_34.jpg");
            this.imgA48_A.Images.SetKeyName(34, "48_35.jpg");
            this.imgA48_A.Images.SetKeyName(35, "48_36.jpg");
            this.imgA48_A.Images.SetKeyName(36, "48_37.jpg");
            this.imgA48_A.Images.SetKeyName(37, "48_38.jpg");
            this.imgA48_A.Images.SetKeyName(38, "48_39.jpg");
            this.imgA48_A.Images.SetKeyName(39, "48_40.jpg");
            this.imgA48_A.Images.SetKeyName(40, "48_41.jpg");
            this.imgA48_A.Images.SetKeyName(41, "48_42.jpg");
            this.imgA48_A.Images.SetKeyName(42, "48_43.jpg");
            this.imgA48_A.Images.SetKeyName(43, "48_44.jpg");
            this.imgA48_A.Images.SetKeyName(44, "48_45.jpg");
            this.imgA48_A.Images.SetKeyName(45, "48_46.jpg");
            this.imgA48_A.Images.SetKeyName(46, "48_47.jpg");
            this.imgA48_A.Images.SetKeyName(47, "48_48.jpg");
            this.imgA48_A.Images.SetKeyName(48, "48_49.jpg");
            // 
            // imgS4
            // 
            this.imgS4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS4.ImageStream")));
            this.imgS4.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS4.Images.SetKeyName(0, "2x2_1.jpg");
            this.imgS4.Images.SetKeyName(1, "2x2_2.jpg");
            this.imgS4.Images.SetKeyName(2, "2x2_3.jpg");
            this.imgS4.Images.SetKeyName(3, "2x2_4.jpg");
            // 
            // imgA2_C
            // 
            this.imgA2_C.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA2_C.ImageStream")));
            this.imgA2_C.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA2_C.Images.SetKeyName(0, "2C_1.jpg");
            this.imgA2_C.Images.SetKeyName(1, "2C_2.jpg");
            this.imgA2_C.Images.SetKeyName(2, "2C_3.jpg");
            // 
            // imgA3_B
            // 
            this.imgA3_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA3_B.ImageStream")));
            this.imgA3_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA3_B.Images.SetKeyName(0, "3B_1.jpg");
            this.imgA3_B.Images.SetKeyName(1, "3B_2.jpg");
            this.imgA3_B.Images.SetKeyName(2, "3B_3.jpg");
            this.imgA3_B.Images.SetKeyName(3, "3B_4.jpg");
            // 
            // imgA3_C
            // 
            this.imgA3_C.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA3_C.ImageStream")));
            this.imgA3_C.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA3_C.Images.SetKeyName(0, "3C_1.jpg");
            this.imgA3_C.Images.SetKeyName(1, "3C_2.jpg");
            this.imgA3_C.Images.SetKeyName(2, "3C_3.jpg");
            this.imgA3_C.Images.SetKeyName(3, "3C_4.jpg");
            // 
            // imgA2_B
            // 
            this.imgA2_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA2_B.ImageStream")));
            this.imgA2_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA2_B.Images.SetKeyName(0, "2B_1.jpg");
            this.imgA2_B.Images.SetKeyName(1, "2B_2.jpg");
            this.imgA2_B.Images.SetKeyName(2, "2B_3.jpg");
            // 
            // imgS36
            // 
            this.imgS36.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS36.ImageStream")));
            this.imgS36.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS36.Images.SetKeyName(0, "6x6_1.jpg");
            this.imgS36.Images.SetKeyName(1, "6x6_2.jpg");
            this.imgS36.Images.SetKeyName(2, "6x6_3.jpg");
            this.imgS36.Images.SetKeyName(3, "6x6_4.jpg");
            this.imgS36.Images.SetKeyName(4, "6x6_5.jpg");
            this.imgS36.Images.SetKeyName(5, "6x6_6.jpg");
            this.imgS36.Images.SetKeyName(6, "6x6_7.jpg");
            this.imgS36.Images.SetKeyName(7, "6x6_8.jpg");
            this.imgS36.Images.SetKeyName(8, "6x6_9.jpg");
            this.imgS36.Images.SetKeyName(9, "6x6_10.jpg");
            this.imgS36.Images.SetKeyName(10, "6x6_11.jpg");
            this.imgS36.Images.SetKeyName(11, "6x6_12.jpg");
            this.imgS36.Images.SetKeyName(12, "6x6_13.jpg");
            this.imgS36.Images.SetKeyName(13, "6x6_14.jpg");
            this.imgS36.Images.SetKeyName(14, "6x6_15.jpg");
            this.imgS36.Images.SetKeyName(15, "6x6_16.jpg");
            this.imgS36.Images.SetKeyName(16, "6x6_17.jpg");
            this.imgS36.Images.SetKeyName(17, "6x6_18.jpg");
            this.imgS36.Images.SetKeyName(18, "6x6_19.jpg");
            this.imgS36.Images.SetKeyName(19, "6x6_20.jpg");
            this.imgS36.Images.SetKeyName(20, "6x6_21.jpg");
            this.imgS36.Images.SetKeyName(21, "6x6_22.jpg");
            this.imgS36.Images.SetKeyName(22, "6x6_23.jpg");
            this.imgS36.Images.SetKeyName(23, "6x6_24.jpg");
            this.imgS36.Images.SetKeyName(24, "6x6_25.jpg");
            this.imgS36.Images.SetKeyName(25, "6x6_26.jpg");
            this.imgS36.Images.SetKeyName(26, "6x6_27.jpg");
            this.imgS36.Images.SetKeyName(27, "6x6_28.jpg");
            this.imgS36.Images.SetKeyName(28, "6x6_29.jpg");
            this.imgS36.Images.SetKeyName(29, "6x6_30.jpg");
            this.imgS36.Images.SetKeyName(30, "6x6_31.jpg");
            this.imgS36.Images.SetKeyName(31, "6x6_32.jpg");
            this.imgS36.Images.SetKeyName(32, "6x6_33.jpg");
            this.imgS36.Images.SetKeyName(33, "6x6_34.jpg");
            this.imgS36.Images.SetKeyName(34, "6x6_35.jpg");
            this.imgS36.Images.SetKeyName(35, "6x6_36.jpg");
            // 
            // imgS64
            // 
            this.imgS64.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgS64.ImageStream")));
            this.imgS64.TransparentColor = System.Drawing.Color.Transparent;
            this.imgS64.Images.SetKeyName(0, "8x8_1.jpg");
            this.imgS64.Images.SetKeyName(1, "8x8_2.jpg");
            this.imgS64.Images.SetKeyName(2, "8x8_3.jpg");
            this.imgS64.Images.SetKeyName(3, "8x8_4.jpg");
            this.imgS64.Images.SetKeyName(4, "8x8_5.jpg");
            this.imgS64.Images.SetKeyName(5, "8x8_6.jpg");
            this.imgS64.Images.SetKeyName(6, "8x8_7.jpg");
            this.imgS64.Images.SetKeyName(7, "8x8_8.jpg");
            this.imgS64.Images.SetKeyName(8, "8x8_9.jpg");
            this.imgS64.Images.SetKeyName(9, "8x8_10.jpg");
            this.imgS64.Images.SetKeyName(10, "8x8_11.jpg");
            this.imgS64.Images.SetKeyName(11, "8x8_12.jpg");
            this.imgS64.Images.SetKeyName(12, "8x8_13.jpg");
            this.imgS64.Images.SetKeyName(13, "8x8_14.jpg");
            this.imgS64.Images.SetKeyName(14, "8x8_15.jpg");
            this.imgS64.Images.SetKeyName(15, "8x8_16.jpg");
            this.imgS64.Images.SetKeyName(16, "8x8_17.jpg");
            this.imgS64.Images.SetKeyName(17, "8x8_18.jpg");
            this.imgS64.Images.SetKeyName(18, "8x8_19.jpg");
            this.imgS64.Images.SetKeyName(19, "8x8_20.jpg");
            this.imgS64.Images.SetKeyName(20, "8x8_21.jpg");
            this.imgS64.Images.SetKeyName(21, "8x8_22.jpg");
            this.imgS64.Images.SetKeyName(22, "8x8_23.jpg");
            this.imgS64.Images.SetKeyName(23, "8x8_24.jpg");
            this.imgS64.Images.SetKeyName(24, "8x8_25.jpg");
            this.imgS64.Images.SetKeyName(25, "8x8_26.jpg");
            this.imgS64.Images.SetKeyName(26, "8x8_27.jpg");
            this.imgS64.Images.SetKeyName(27, "8x8_28.jpg");
            this.imgS64.Images.SetKeyName(28, "8x8_29.jpg");
            this.imgS64.Images.SetKeyName(29, "8x8_30.jpg");
            this.imgS64.Images.SetKeyName(30, "8x8_31.jpg");
            this.imgS64.Images.SetKeyName(31, "8x8_32.jpg");
            this.imgS64.Images.SetKeyName(32, "8x8_33.jpg");
            this.imgS64.Images.SetKeyName(33, "8x8_34.jpg");
            this.imgS64.Images.SetKeyName(34, "8x8_35.jpg");
            this.imgS64.Images.SetKeyName(35, "8x8_36.jpg");
            this.imgS64.Images.SetKeyName(36, "8x8_37.jpg");
            this.imgS64.Images.SetKeyName(37, "8x8_38.jpg");
            this.imgS64.Images.SetKeyName(38, "8x8_39.jpg");
            this.imgS64.Images.SetKeyName(39, "8x8_40.jpg");
            this.imgS64.Images.SetKeyName(40, "8x8_41.jpg");
            this.imgS64.Images.SetKeyName(41, "8x8_42.jpg");
            this.imgS64.Images.SetKeyName(42, "8x8_43.jpg");
            this.imgS64.Images.SetKeyName(43, "8x8_44.jpg");
            this.imgS64.Images.SetKeyName(44, "8x8_45.jpg");
            this.imgS64.Images.SetKeyName(45, "8x8_46.jpg");
            this.imgS64.Images.SetKeyName(46, "8x8_47.jpg");
            this.imgS64.Images.SetKeyName(47, "8x8_48.jpg");
            this.imgS64.Images.SetKeyName(48, "8x8_49.jpg");
            this.imgS64.Images.SetKeyName(49, "8x8_50.jpg");
            this.imgS64.Images.SetKeyName(50, "8x8_51.jpg");
            this.imgS64.Images.SetKeyName(51, "8x8_52.jpg");
            this.imgS64.Images.SetKeyName(52, "8x8_53.jpg");
            this.imgS64.Images.SetKeyName(53, "8x8_54.jpg");
            this.imgS64.Images.SetKeyName(54, "8x8_55.jpg");
            this.imgS64.Images.SetKeyName(55, "8x8_56.jpg");
            this.imgS64.Images.SetKeyName(56, "8x8_57.jpg");
            this.imgS64.Images.SetKeyName(57, "8x8_58.jpg");
            this.imgS64.Images.SetKeyName(58, "8x8_59.jpg");
            this.imgS64.Images.SetKeyName(59, "8x8_60.jpg");
            this.imgS64.Images.SetKeyName(60, "8x8_61.jpg");
            this.imgS64.Images.SetKeyName(61, "8x8_62.jpg");
            this.imgS64.Images.SetKeyName(62, "8x8_63.jpg");
            this.imgS64.Images.SetKeyName(63, "8x8_64.jpg");
            // 
            // imgA2_A
            // 
            this.imgA2_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA2_A.ImageStream")));
            this.imgA2_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA2_A.Images.SetKeyName(0, "2A_1.jpg");
            this.imgA2_A.Images.SetKeyName(1, "2A_2.jpg");
            this.imgA2_A.Images.SetKeyName(2, "2A_3.jpg");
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
            this.imgVideoLayout.Images.SetKeyName(0, "0_A1_A.jpg");
            this.imgVideoLayout.Images.SetKeyName(1, "1_2A_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(2, "2_2B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(3, "3_2C_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(4, "4_2x2_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(5, "5_3A_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(6, "6_3B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(7, "7_3C_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(8, "8_4A_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(9, "9_4B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(10, "10_5_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(11, "11_A5_B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(12, "12_6A_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(13, "13_6B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(14, "14_7_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(15, "15_3x3_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(16, "16_8A_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(17, "17_8B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(18, "18_9_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(19, "19_A9_B_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(20, "20_A11_A_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(21, "21_12_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(22, "22_4x4_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(23, "23_16_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(24, "24_20_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(25, "25_5x5_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(26, "26_28_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(27, "27_6x6_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(28, "28_48_0.jpg");
            this.imgVideoLayout.Images.SetKeyName(29, "29_8x8_0.jpg");
            // 
            // imgA5_B
            // 
            this.imgA5_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA5_B.ImageStream")));
            this.imgA5_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA5_B.Images.SetKeyName(0, "A5_B_1.jpg");
            this.imgA5_B.Images.SetKeyName(1, "A5_B_2.jpg");
            this.imgA5_B.Images.SetKeyName(2, "A5_B_3.jpg");
            this.imgA5_B.Images.SetKeyName(3, "A5_B_4.jpg");
            this.imgA5_B.Images.SetKeyName(4, "A5_B_5.jpg");
            this.imgA5_B.Images.SetKeyName(5, "A5_B_6.jpg");
            // 
            // imgA9_B
            // 
            this.imgA9_B.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA9_B.ImageStream")));
            this.imgA9_B.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA9_B.Images.SetKeyName(0, "A9_B_1.jpg");
            this.imgA9_B.Images.SetKeyName(1, "A9_B_2.jpg");
            this.imgA9_B.Images.SetKeyName(2, "A9_B_3.jpg");
            this.imgA9_B.Images.SetKeyName(3, "A9_B_4.jpg");
            this.imgA9_B.Images.SetKeyName(4, "A9_B_5.jpg");
            this.imgA9_B.Images.SetKeyName(5, "A9_B_6.jpg");
            this.imgA9_B.Images.SetKeyName(6, "A9_B_7.jpg");
            this.imgA9_B.Images.SetKeyName(7, "A9_B_8.jpg");
            this.imgA9_B.Images.SetKeyName(8, "A9_B_9.jpg");
            this.imgA9_B.Images.SetKeyName(9, "A9_B_10.jpg");
            // 
            // imgVL2
            // 
            this.imgVL2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL2.ImageStream")));
            this.imgVL2.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL2.Images.SetKeyName(0, "");
            // 
            // imgA1_A
            // 
            this.imgA1_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA1_A.ImageStream")));
            this.imgA1_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA1_A.Images.SetKeyName(0, "A1_1.jpg");
            this.imgA1_A.Images.SetKeyName(1, "A1_2.jpg");
            // 
            // imgA11_A
            // 
            this.imgA11_A.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgA11_A.ImageStream")));
            this.imgA11_A.TransparentColor = System.Drawing.Color.Transparent;
            this.imgA11_A.Images.SetKeyName(0, "A11_A_1.jpg");
            this.imgA11_A.Images.SetKeyName(1, "A11_A_2.jpg");
            this.imgA11_A.Images.SetKeyName(2, "A11_A_3.jpg");
            this.imgA11_A.Images.SetKeyName(3, "A11_A_4.jpg");
            this.imgA11_A.Images.SetKeyName(4, "A11_A_5.jpg");
            this.imgA11_A.Images.SetKeyName(5, "A11_A_6.jpg");
            this.imgA11_A.Images.SetKeyName(6, "A11_A_7.jpg");
            this.imgA11_A.Images.SetKeyName(7, "A11_A_8.jpg");
            this.imgA11_A.Images.SetKeyName(8, "A11_A_9.jpg");
            this.imgA11_A.Images.SetKeyName(9, "A11_A_10.jpg");
            this.imgA11_A.Images.SetKeyName(10, "A11_A_11.jpg");
            this.imgA11_A.Images.SetKeyName(11, "A11_A_12.jpg");
            // 
            // imgVL12
            // 
            this.imgVL12.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgVL12.ImageStream")));
            this.imgVL12.TransparentColor = System.Drawing.Color.Transparent;
            this.imgVL12.Images.SetKeyName(0, "A11_A_0.bmp");

		}

        #endregion

        public static System.Drawing.Bitmap getImage(string sName)
        {
            return (System.Drawing.Bitmap)Properties.Resources.ResourceManager.GetObject(sName);
        }

		public static string getString(string sName)
		{
			return Properties.Resources.ResourceManager.GetString(sName);
		}
	}
}
