using System;
using System.Windows.Forms;

namespace Nonosweeper2011
{
    /// <summary>
    /// The strip above the board: mines left, the face button and the game clock.
    /// </summary>
    public partial class StatusPanel : UserControl
    {
        public enum FaceState { Normal = 1, Won, Lost, AllMarked }

        public event EventHandler FaceButtonClicked;

        /// <summary>
        /// When the clock was last started.
        /// </summary>
        public DateTime startTime;
        public bool clockRunning;

        private int face = 1;
        private int stoppedMS;

        public StatusPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 1 normal, 2 won, 3 lost, 4 all marked: shows the current skin's face image.
        /// </summary>
        public int Face
        {
            get { return face; }
            set
            {
                face = value;
                switch (face)
                {
                    case 2: faceButton.Image = Globals.skin.FaceImage2; break;
                    case 3: faceButton.Image = Globals.skin.FaceImage3; break;
                    case 4: faceButton.Image = Globals.skin.FaceImage4; break;
                    default: faceButton.Image = Globals.skin.FaceImage1; break;
                }
            }
        }

        public int Mines
        {
            get { return mineCounter.CounterValue; }
            set { mineCounter.CounterValue = value; }
        }

        /// <summary>
        /// Milliseconds since StartTimer while the clock runs; the time it stopped at after StopTimer.
        /// </summary>
        public int ClockTimeMS
        {
            get
            {
                if (clockRunning)
                    return (int)(DateTime.Now - startTime).TotalMilliseconds;
                return stoppedMS;
            }
        }

        public void StartTimer()
        {
            startTime = DateTime.Now;
            clockRunning = true;
            timeCounter.CounterValue = 0;
            clockTimer.Start();
        }

        public void StopTimer()
        {
            stoppedMS = ClockTimeMS;
            clockRunning = false;
            clockTimer.Stop();
            timeCounter.CounterValue = stoppedMS / 1000;
        }

        private void clockTimer_Tick(object sender, EventArgs e)
        {
            if (clockRunning)
                timeCounter.CounterValue = ClockTimeMS / 1000;
        }

        private void faceButton_Click(object sender, EventArgs e)
        {
            if (FaceButtonClicked != null)
                FaceButtonClicked(this, e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Counters at the two ends, the face in the middle.
            int w = ClientSize.Width, h = ClientSize.Height;
            mineCounter.Location = new System.Drawing.Point(Padding.Left, (h - mineCounter.Height) / 2);
            timeCounter.Location = new System.Drawing.Point(w - Padding.Right - timeCounter.Width, (h - timeCounter.Height) / 2);
            faceButton.Location = new System.Drawing.Point((w - faceButton.Width) / 2, (h - faceButton.Height) / 2);
        }
    }
}
