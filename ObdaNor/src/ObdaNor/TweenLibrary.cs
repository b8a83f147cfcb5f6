using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObdaNor
{
    /// <summary>
    /// Moves a control to a target location over a number of frames, easing the motion as named
    /// ("easeoutexpo"; any other name moves at a constant speed). One move at a time: a new call
    /// replaces the running one.
    /// </summary>
    public class TweenLibrary
    {
        private Timer timer;
        private Control control;
        private Point start, end;
        private string easing;
        private int frames, frame;

        public void startTweenEvent(Control target, int x, int y, string easingName, int frameCount)
        {
            if (timer != null)
                timer.Stop();
            control = target;
            start = target.Location;
            end = new Point(x, y);
            easing = easingName;
            frames = Math.Max(1, frameCount);
            frame = 0;
            timer = new Timer();
            timer.Interval = 15;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            frame++;
            double t = (double)frame / frames;
            double k = (easing == "easeoutexpo") ? (frame == frames ? 1.0 : 1.0 - Math.Pow(2, -10 * t)) : t;
            control.Location = new Point(start.X + (int)Math.Round((end.X - start.X) * k), start.Y + (int)Math.Round((end.Y - start.Y) * k));
            if (frame >= frames)
                ((Timer)sender).Stop();
        }
    }
}
