/*
 * Draws a scrolling line graph of values pushed in through addData over a moving grid background.
 * Samples go into a ring buffer that init sizes on the first resize, so a sample added before then
 * hits the catch in addData and is dropped. A one-second timer invalidates the control. Each paint
 * draws the grid, then the buffered samples with the newest at the right, and then shifts the grid
 * offsets so the grid appears to scroll left.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace weltedex.ui.tools
{
	/// <summary>
	/// 실시간 데이터를 선 그래프로 보여주는 모니터 차트입니다.
	/// </summary>
	public class MonitorChart : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Ring buffer of samples, indexed by dataCount modulo totalDataItem; slots never written
        /// hold -1.
        /// </summary>
        public double[] chartData = null;
        private uint	dataCount = 0;		// 현재 data 수
        private double maxDataValue;
        public int dataresolution = 5;		// 데이터 해상도
        private int totalDataItem = 1;		// 보여지는 x축 갯수
        public int gridxresolution = 10;	// grid x resolution
        public int gridyresolution = 10;	// grid y resolution
        /// <summary>
        /// Added to gridxstartpos on every paint, so -1 moves the vertical grid lines one pixel
        /// left per repaint.
        /// </summary>
        public int gridscrollxspeed = -1;	// grid데이터 스크롤 스피드 x
        public int gridscrollyspeed = 0;	// grid데이터 스크롤 스피드 y
        public  int gridxstartpos = 0;		// grid 출발 x
        public int gridystartpos = 0;		// grid 출발 y

        public int datastartXpos = 0;		// 실제 데이터 출발 x
        public int datastartYpos = 0;		// 실제 데이터 출발 y



        public Color graphColor;
        public Color bgColor;

		private System.Windows.Forms.Timer timerRepaint;
		/// <summary> 
		/// 필수 디자이너 변수입니다.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public MonitorChart()
		{

			// 이 호출은 Windows.Forms 폼 디자이너에 필요합니다.
			InitializeComponent();
            graphColor = Color.Chartreuse;
		}

		/// <summary> 
		/// 사용 중인 모든 리소스를 정리합니다.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns timerRepaint, so disposing it also releases the timer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public void init()
        {
            // Only the first call allocates, so later resizes keep the original buffer length and
            // the current maxDataValue.
            if (chartData != null) return;
            maxDataValue = 100;
            // For example, a control 264 px wide with resolution 5 gets 52 slots, one per 5-pixel
            // step.
            totalDataItem = Width / dataresolution;
            chartData = new double[totalDataItem];
            for (int i = 0; i < totalDataItem; i++)
            {
                // getDataToGraph maps anything below 1 to the bottom edge, so empty slots draw as
                // a flat line there.
                chartData[i] = -1;
            }
        }






		#region Component Designer generated code
		/// <summary> 
		/// 디자이너 지원에 필요한 메서드입니다.
		/// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.timerRepaint = new System.Windows.Forms.Timer(this.components);
            // 
            // timerRepaint
            // 
            this.timerRepaint.Enabled = true;
            this.timerRepaint.Interval = 1000;
            this.timerRepaint.Tick += new System.EventHandler(this.timerRepaint_Tick);
            // 
            // MonitorChart
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(7)))), ((int)(((byte)(78)))));
            this.Name = "MonitorChart";
            this.Size = new System.Drawing.Size(264, 88);
            this.SizeChanged += new System.EventHandler(this.MonitorChart_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MonitorChart_Paint);

		}
        #endregion

		public Color ChartColor
		{
            get { return graphColor; }
            set { graphColor = value; }
		}


        /// <summary>
        /// A value set before the first init is overwritten, because init resets the maximum to
        /// 100.
        /// </summary>
        public void setMaxValue(double val)
        {
            maxDataValue = val;
        }

        public void addData(double val)
        {
            // Values above the maximum are dropped without being counted, which keeps plotted
            // points inside the control.
            if (maxDataValue  < val) return;
            try
            {
                // Once dataCount passes the buffer length, this overwrites the oldest slot.
                chartData[(int)(dataCount % totalDataItem)] = val;
                Console.WriteLine("데이터 카운트 = " + dataCount + "[" + chartData[(int)(dataCount % totalDataItem)] + "]");
                dataCount++;
            }
            catch (Exception)
            {
                // dataCount is not incremented here, so the failed sample is simply lost.
                Console.WriteLine("데이터 카운트 = " + dataCount);
            }
        }


        private void MonitorChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Graphics dc = e.Graphics;
            drawBackGround(dc);
            drawItem(dc);

            // 이동 패턴 지정
            gridxstartpos = gridxstartpos + gridscrollxspeed;
            gridystartpos = gridystartpos + gridscrollyspeed;
            // With resolution 10, the offset goes 0, then -1 resets to 10, then 9 down to 0, so
            // the grid pattern repeats seamlessly.
            if (gridxstartpos < 0) gridxstartpos = gridxresolution;
            if (gridxstartpos > gridxresolution) gridxstartpos = 0;

            if (gridystartpos < 0) gridystartpos = gridyresolution;
            if (gridystartpos > gridyresolution) gridystartpos = 0;

            // 실체 데이터 이동 패턴
            datastartXpos = datastartXpos + gridscrollxspeed;
            datastartYpos = datastartYpos + gridscrollyspeed;
            if (datastartXpos < -Width) datastartXpos = Width;
            if (datastartXpos > Width) datastartXpos = -Width;

            if (gridystartpos < 0) gridystartpos = Height;
            if (gridystartpos > Height) gridystartpos = 0;

        }


        private void drawBackGround(Graphics dc)
        {
            // 배경 화면 그리기
            Pen wpen = new Pen(Color.DarkGreen);

            int xGridNumber = this.Width / gridxresolution;
            int yGridNumber = this.Height / gridyresolution;
            for (int i = 0; i <= xGridNumber; i++)
            {
                dc.DrawLine(wpen, i * gridxresolution + gridxstartpos, 0, i * gridxresolution + gridxstartpos, Height);
            }

            for (int i = 0; i <= yGridNumber; i++)
            {
                // Horizontal lines are counted upward from 2 px above the bottom edge and shifted
                // by gridystartpos.
                dc.DrawLine(wpen, 0, gridystartpos + Height - (i * gridyresolution) - 2, Width, gridystartpos + Height - (i * gridyresolution) - 2);
            }


        }

        private void drawItem(Graphics dc)
        {
            int xpos = Width;
            int n = 0;
            uint total = 0;


            // 그래프를 그리는 Pen
            Pen wpen = new Pen(graphColor,1); 

            // At most as many samples as the buffer holds are drawn.
            if (dataCount < totalDataItem) total = dataCount; else total = Convert.ToUInt32(totalDataItem);
           
            for (int i = 1; i < total; i++)
            {
                // cur runs over the last total samples in arrival order; with dataCount 3 and
                // total 3, i=1 gives cur 1 and i=2 gives cur 2.
                long cur = dataCount - total + i;
                // Each step of age moves a sample dataresolution pixels left: at resolution 5 the
                // newest sits at Width-5 and the one before at Width-10.
                xpos = Width - Convert.ToInt32((dataCount - cur) * dataresolution);
                if (xpos < 0) xpos =  Width + (xpos % Width);
                // Joins sample cur-1 to sample cur; both indices wrap modulo the buffer length.
                dc.DrawLine(wpen, xpos - dataresolution,  getDataToGraph( chartData[(cur - 1) % totalDataItem]), xpos, getDataToGraph(chartData[cur % totalDataItem]));
            }

        }


        private int getDataToGraph(double val)
        {
            
            if (val < 1) return Height;
            // For example, with Height 88, max 100 and value 50, the result is 88 - 44 = 44,
            // halfway up.
            return Height - Convert.ToInt32(Height * val  / maxDataValue);

        }


        // 차트 Chart Timer Event
        private void timerRepaint_Tick(object sender, System.EventArgs e)
        {
        
             // Each repaint also advances the scroll offsets, so the grid moves once per tick.
             Invalidate();
        }

        private void MonitorChart_SizeChanged(object sender, System.EventArgs e)
        {
            init();
            
        }
	}
}
