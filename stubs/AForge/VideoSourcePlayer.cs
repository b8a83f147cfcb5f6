// Stands in for AForge.NET's VideoSourcePlayer: a control that runs its video source and paints its latest frame.
using System;
using System.Drawing;
using System.Windows.Forms;
using AForge.Video;
using AForge.Video.DirectShow;

namespace AForge.Controls
{
    public class VideoSourcePlayer : Control
    {
        private readonly object sync = new object();
        private VideoCaptureDevice videoSource;
        private Bitmap currentFrame;

        public VideoSourcePlayer()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        public VideoCaptureDevice VideoSource
        {
            get { return videoSource; }
            set
            {
                if (videoSource != null)
                    videoSource.NewFrame -= videoSource_NewFrame;
                lock (sync)
                {
                    if (currentFrame != null)
                        currentFrame.Dispose();
                    currentFrame = null;
                }
                videoSource = value;
                if (videoSource != null)
                    videoSource.NewFrame += videoSource_NewFrame;
                Invalidate();
            }
        }

        public void Start()
        {
            if (videoSource != null)
                videoSource.Start();
        }

        public void SignalToStop()
        {
            if (videoSource != null)
                videoSource.SignalToStop();
        }

        public void WaitForStop()
        {
            if (videoSource != null)
            {
                videoSource.SignalToStop();
                videoSource.WaitForStop();
            }
        }

        public Bitmap GetCurrentVideoFrame()
        {
            lock (sync)
                return currentFrame == null ? null : Copy(currentFrame);
        }

        /// <summary>
        /// This only stretches the latest frame over the client area, whereas AForge's player also
        /// draws a border and status text such as Not connected.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            lock (sync)
                if (currentFrame != null)
                    e.Graphics.DrawImage(currentFrame, ClientRectangle);
            base.OnPaint(e);
        }

        /// <summary>
        /// This keeps the frame without raising a player-level NewFrame event, which AForge's
        /// player offers for changing each frame before display.
        /// </summary>
        private void videoSource_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            lock (sync)
            {
                if (currentFrame != null)
                    currentFrame.Dispose();
                currentFrame = Copy(eventArgs.Frame);
            }
            try
            {
                if (IsHandleCreated)
                    BeginInvoke(new MethodInvoker(Invalidate));
            }
            catch (InvalidOperationException)
            {
                // the control's window went away meanwhile
            }
        }

        private static Bitmap Copy(Bitmap frame)
        {
            return frame.Clone(new Rectangle(Point.Empty, frame.Size), frame.PixelFormat);
        }
    }
}
