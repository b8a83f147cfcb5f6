// Stands in for AForge.NET's VideoCaptureDevice: frames come from the image file named by OBDANOR_CAMERA_IMAGE (black when unset).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

namespace AForge.Video.DirectShow
{
    public class VideoCapabilities
    {
        public readonly Size FrameSize;

        internal VideoCapabilities(Size frameSize)
        {
            FrameSize = frameSize;
        }
    }

    public class VideoCaptureDevice
    {
        private static readonly VideoCapabilities[] capabilities = { new VideoCapabilities(new Size(1280, 720)) };
        private Thread thread;
        private volatile bool stopRequested;

        /// <summary>
        /// The moniker is ignored, unlike AForge, which opens the DirectShow device it names, so
        /// every instance behaves the same.
        /// </summary>
        public VideoCaptureDevice(string deviceMoniker)
        {
        }

        public event NewFrameEventHandler NewFrame;

        /// <summary>
        /// This is a fixed 1280x720 mode, whereas AForge reports the modes the device offers.
        /// </summary>
        public VideoCapabilities[] VideoCapabilities
        {
            get { return capabilities; }
        }

        // the camera has no still pin
        public VideoCapabilities[] SnapshotCapabilities
        {
            get { return new VideoCapabilities[0]; }
        }

        public VideoCapabilities VideoResolution { get; set; }

        /// <summary>
        /// This is only stored, and no snapshot frames are raised, unlike AForge's still-pin
        /// snapshots.
        /// </summary>
        public VideoCapabilities SnapshotResolution { get; set; }

        public bool ProvideSnapshots { get; set; }

        public bool IsRunning
        {
            get { return thread != null && thread.IsAlive; }
        }

        public void Start()
        {
            if (IsRunning)
                return;
            stopRequested = false;
            thread = new Thread(WorkerThread) { IsBackground = true, Name = "VideoCaptureDevice" };
            thread.Start();
        }

        public void SignalToStop()
        {
            stopRequested = true;
        }

        public void WaitForStop()
        {
            if (thread != null)
            {
                thread.Join();
                thread = null;
            }
        }

        // ~15 frames a second; the image file is read again whenever it changes
        private void WorkerThread()
        {
            Size size = (VideoResolution ?? capabilities[0]).FrameSize;
            Bitmap frame = null;
            string loadedKey = null;
            while (!stopRequested)
            {
                string file = Environment.GetEnvironmentVariable("OBDANOR_CAMERA_IMAGE");
                string key = string.IsNullOrEmpty(file) ? "" : file + "|" + File.GetLastWriteTimeUtc(file).Ticks + "|" + new FileInfo(file).Length;
                if (key != loadedKey)
                {
                    if (frame != null)
                        frame.Dispose();
                    frame = new Bitmap(size.Width, size.Height, PixelFormat.Format24bppRgb);
                    using (Graphics g = Graphics.FromImage(frame))
                    {
                        g.Clear(Color.Black);
                        if (key != "")
                            using (Image image = Image.FromFile(file))
                                g.DrawImage(image, new Rectangle(Point.Empty, size));
                    }
                    loadedKey = key;
                }
                NewFrameEventHandler handler = NewFrame;
                if (handler != null)
                    using (Bitmap copy = frame.Clone(new Rectangle(Point.Empty, size), PixelFormat.Format24bppRgb))
                        handler(this, new NewFrameEventArgs(copy));
                Thread.Sleep(66);
            }
            if (frame != null)
                frame.Dispose();
        }
    }
}
