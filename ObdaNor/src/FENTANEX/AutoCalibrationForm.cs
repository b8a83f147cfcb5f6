/*
 * Builds a borderless form with a five-by-five grid of hidden picture boxes, a hidden message
 * label and a timer, all created in InitializeComponent from the constructor. Once timershow is
 * started, each tick fades the whole form out by lowering its opacity in steps of 5 percent until
 * it is fully transparent, and then the timer stops itself.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace FENTANEX
{
    public class AutoCalibrationForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds the timer, which is constructed with this container, so disposing the container
        /// also disposes timershow.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// All 25 target boxes start hidden and are 100 by 50. Their columns sit at x 12, 130, 292,
        /// 410 and 557, and their rows at y 12, 68, 124, 180 and 236.
        /// </summary>
        public System.Windows.Forms.PictureBox target2;
        public System.Windows.Forms.PictureBox target;
        public System.Windows.Forms.PictureBox target4;
        public System.Windows.Forms.PictureBox target3;
        public System.Windows.Forms.PictureBox target6;
        public System.Windows.Forms.PictureBox target5;
        public System.Windows.Forms.PictureBox target8;
        public System.Windows.Forms.PictureBox target7;
        public System.Windows.Forms.PictureBox target9;
        /// <summary>
        /// Starts hidden. Its text asks the user to press ESC to leave calibration.
        /// </summary>
        public System.Windows.Forms.Label DisplayMSG;
        public System.Windows.Forms.PictureBox target10;
        public System.Windows.Forms.PictureBox target20;
        public System.Windows.Forms.PictureBox target19;
        public System.Windows.Forms.PictureBox target18;
        public System.Windows.Forms.PictureBox target17;
        public System.Windows.Forms.PictureBox target16;
        public System.Windows.Forms.PictureBox target15;
        public System.Windows.Forms.PictureBox target14;
        public System.Windows.Forms.PictureBox target13;
        public System.Windows.Forms.PictureBox target12;
        public System.Windows.Forms.PictureBox target11;
        public System.Windows.Forms.PictureBox target25;
        public System.Windows.Forms.PictureBox target24;
        public System.Windows.Forms.PictureBox target23;
        public System.Windows.Forms.PictureBox target22;
        public System.Windows.Forms.PictureBox target21;
        public System.Windows.Forms.Timer timershow;

        /// <summary>
        /// Disposes the container only when disposing is true, which releases the timer before the
        /// base form cleans up its controls.
        /// </summary>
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.target2 = new System.Windows.Forms.PictureBox();
            this.target = new System.Windows.Forms.PictureBox();
            this.target4 = new System.Windows.Forms.PictureBox();
            this.target3 = new System.Windows.Forms.PictureBox();
            this.target6 = new System.Windows.Forms.PictureBox();
            this.target5 = new System.Windows.Forms.PictureBox();
            this.target8 = new System.Windows.Forms.PictureBox();
            this.target7 = new System.Windows.Forms.PictureBox();
            this.target9 = new System.Windows.Forms.PictureBox();
            this.DisplayMSG = new System.Windows.Forms.Label();
            this.target10 = new System.Windows.Forms.PictureBox();
            this.target20 = new System.Windows.Forms.PictureBox();
            this.target19 = new System.Windows.Forms.PictureBox();
            this.target18 = new System.Windows.Forms.PictureBox();
            this.target17 = new System.Windows.Forms.PictureBox();
            this.target16 = new System.Windows.Forms.PictureBox();
            this.target15 = new System.Windows.Forms.PictureBox();
            this.target14 = new System.Windows.Forms.PictureBox();
            this.target13 = new System.Windows.Forms.PictureBox();
            this.target12 = new System.Windows.Forms.PictureBox();
            this.target11 = new System.Windows.Forms.PictureBox();
            this.target25 = new System.Windows.Forms.PictureBox();
            this.target24 = new System.Windows.Forms.PictureBox();
            this.target23 = new System.Windows.Forms.PictureBox();
            this.target22 = new System.Windows.Forms.PictureBox();
            this.target21 = new System.Windows.Forms.PictureBox();
            this.timershow = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.target2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.target21)).BeginInit();
            this.SuspendLayout();
            // 
            // target2
            // 
            this.target2.Location = new System.Drawing.Point(12, 68);
            this.target2.Name = "target2";
            this.target2.Size = new System.Drawing.Size(100, 50);
            this.target2.TabIndex = 4;
            this.target2.TabStop = false;
            this.target2.Visible = false;
            // 
            // target
            // 
            this.target.Location = new System.Drawing.Point(12, 12);
            this.target.Name = "target";
            this.target.Size = new System.Drawing.Size(100, 50);
            this.target.TabIndex = 3;
            this.target.TabStop = false;
            this.target.Visible = false;
            // 
            // target4
            // 
            this.target4.Location = new System.Drawing.Point(12, 180);
            this.target4.Name = "target4";
            this.target4.Size = new System.Drawing.Size(100, 50);
            this.target4.TabIndex = 6;
            this.target4.TabStop = false;
            this.target4.Visible = false;
            // 
            // target3
            // 
            this.target3.Location = new System.Drawing.Point(12, 124);
            this.target3.Name = "target3";
            this.target3.Size = new System.Drawing.Size(100, 50);
            this.target3.TabIndex = 5;
            this.target3.TabStop = false;
            this.target3.Visible = false;
            // 
            // target6
            // 
            this.target6.Location = new System.Drawing.Point(130, 12);
            this.target6.Name = "target6";
            this.target6.Size = new System.Drawing.Size(100, 50);
            this.target6.TabIndex = 8;
            this.target6.TabStop = false;
            this.target6.Visible = false;
            // 
            // target5
            // 
            this.target5.Location = new System.Drawing.Point(12, 236);
            this.target5.Name = "target5";
            this.target5.Size = new System.Drawing.Size(100, 50);
            this.target5.TabIndex = 7;
            this.target5.TabStop = false;
            this.target5.Visible = false;
            // 
            // target8
            // 
            this.target8.Location = new System.Drawing.Point(130, 124);
            this.target8.Name = "target8";
            this.target8.Size = new System.Drawing.Size(100, 50);
            this.target8.TabIndex = 10;
            this.target8.TabStop = false;
            this.target8.Visible = false;
            // 
            // target7
            // 
            this.target7.Location = new System.Drawing.Point(130, 68);
            this.target7.Name = "target7";
            this.target7.Size = new System.Drawing.Size(100, 50);
            this.target7.TabIndex = 9;
            this.target7.TabStop = false;
            this.target7.Visible = false;
            // 
            // target9
            // 
            this.target9.Location = new System.Drawing.Point(130, 180);
            this.target9.Name = "target9";
            this.target9.Size = new System.Drawing.Size(100, 50);
            this.target9.TabIndex = 11;
            this.target9.TabStop = false;
            this.target9.Visible = false;
            // 
            // DisplayMSG
            // 
            this.DisplayMSG.AutoSize = true;
            this.DisplayMSG.ForeColor = System.Drawing.Color.White;
            this.DisplayMSG.Location = new System.Drawing.Point(148, 300);
            this.DisplayMSG.Name = "DisplayMSG";
            this.DisplayMSG.Size = new System.Drawing.Size(201, 12);
            this.DisplayMSG.TabIndex = 12;
            this.DisplayMSG.Text = "To exit calibration, please press “ESC”.";
            this.DisplayMSG.Visible = false;
            // 
            // target10
            // 
            this.target10.Location = new System.Drawing.Point(130, 236);
            this.target10.Name = "target10";
            this.target10.Size = new System.Drawing.Size(100, 50);
            this.target10.TabIndex = 13;
            this.target10.TabStop = false;
            this.target10.Visible = false;
            // 
            // target20
            // 
            this.target20.Location = new System.Drawing.Point(410, 236);
            this.target20.Name = "target20";
            this.target20.Size = new System.Drawing.Size(100, 50);
            this.target20.TabIndex = 23;
            this.target20.TabStop = false;
            this.target20.Visible = false;
            this.target20.Click += new System.EventHandler(this.target20_Click);
            // 
            // target19
            // 
            this.target19.Location = new System.Drawing.Point(410, 180);
            this.target19.Name = "target19";
            this.target19.Size = new System.Drawing.Size(100, 50);
            this.target19.TabIndex = 22;
            this.target19.TabStop = false;
            this.target19.Visible = false;
            this.target19.Click += new System.EventHandler(this.target19_Click);
            // 
            // target18
            // 
            this.target18.Location = new System.Drawing.Point(410, 124);
            this.target18.Name = "target18";
            this.target18.Size = new System.Drawing.Size(100, 50);
            this.target18.TabIndex = 21;
            this.target18.TabStop = false;
            this.target18.Visible = false;
            this.target18.Click += new System.EventHandler(this.target18_Click);
            // 
            // target17
            // 
            this.target17.Location = new System.Drawing.Point(410, 68);
            this.target17.Name = "target17";
            this.target17.Size = new System.Drawing.Size(100, 50);
            this.target17.TabIndex = 20;
            this.target17.TabStop = false;
            this.target17.Visible = false;
            // 
            // target16
            // 
            this.target16.Location = new System.Drawing.Point(410, 12);
            this.target16.Name = "target16";
            this.target16.Size = new System.Drawing.Size(100, 50);
            this.target16.TabIndex = 19;
            this.target16.TabStop = false;
            this.target16.Visible = false;
            // 
            // target15
            // 
            this.target15.Location = new System.Drawing.Point(292, 236);
            this.target15.Name = "target15";
            this.target15.Size = new System.Drawing.Size(100, 50);
            this.target15.TabIndex = 18;
            this.target15.TabStop = false;
            this.target15.Visible = false;
            this.target15.Click += new System.EventHandler(this.target15_Click);
            // 
            // target14
            // 
            this.target14.Location = new System.Drawing.Point(292, 180);
            this.target14.Name = "target14";
            this.target14.Size = new System.Drawing.Size(100, 50);
            this.target14.TabIndex = 17;
            this.target14.TabStop = false;
            this.target14.Visible = false;
            this.target14.Click += new System.EventHandler(this.target14_Click);
            // 
            // target13
            // 
            this.target13.Location = new System.Drawing.Point(292, 124);
            this.target13.Name = "target13";
            this.target13.Size = new System.Drawing.Size(100, 50);
            this.target13.TabIndex = 16;
            this.target13.TabStop = false;
            this.target13.Visible = false;
            this.target13.Click += new System.EventHandler(this.target13_Click);
            // 
            // target12
            // 
            this.target12.Location = new System.Drawing.Point(292, 68);
            this.target12.Name = "target12";
            this.target12.Size = new System.Drawing.Size(100, 50);
            this.target12.TabIndex = 15;
            this.target12.TabStop = false;
            this.target12.Visible = false;
            this.target12.Click += new System.EventHandler(this.target12_Click);
            // 
            // target11
            // 
            this.target11.Location = new System.Drawing.Point(292, 12);
            this.target11.Name = "target11";
            this.target11.Size = new System.Drawing.Size(100, 50);
            this.target11.TabIndex = 14;
            this.target11.TabStop = false;
            this.target11.Visible = false;
            this.target11.Click += new System.EventHandler(this.target11_Click);
            // 
            // target25
            // 
            this.target25.Location = new System.Drawing.Point(557, 236);
            this.target25.Name = "target25";
            this.target25.Size = new System.Drawing.Size(100, 50);
            this.target25.TabIndex = 28;
            this.target25.TabStop = false;
            this.target25.Visible = false;
            this.target25.Click += new System.EventHandler(this.target25_Click);
            // 
            // target24
            // 
            this.target24.Location = new System.Drawing.Point(557, 180);
            this.target24.Name = "target24";
            this.target24.Size = new System.Drawing.Size(100, 50);
            this.target24.TabIndex = 27;
            this.target24.TabStop = false;
            this.target24.Visible = false;
            this.target24.Click += new System.EventHandler(this.target24_Click);
            // 
            // target23
            // 
            this.target23.Location = new System.Drawing.Point(557, 124);
            this.target23.Name = "target23";
            this.target23.Size = new System.Drawing.Size(100, 50);
            this.target23.TabIndex = 26;
            this.target23.TabStop = false;
            this.target23.Visible = false;
            // 
            // target22
            // 
            this.target22.Location = new System.Drawing.Point(557, 68);
            this.target22.Name = "target22";
            this.target22.Size = new System.Drawing.Size(100, 50);
            this.target22.TabIndex = 25;
            this.target22.TabStop = false;
            this.target22.Visible = false;
            // 
            // target21
            // 
            this.target21.Location = new System.Drawing.Point(557, 12);
            this.target21.Name = "target21";
            this.target21.Size = new System.Drawing.Size(100, 50);
            this.target21.TabIndex = 24;
            this.target21.TabStop = false;
            this.target21.Visible = false;
            // 
            // timershow
            // 
            this.timershow.Interval = 5;
            this.timershow.Tick += new System.EventHandler(this.timershow_Tick);
            // 
            // AutoCalibrationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(715, 335);
            this.Controls.Add(this.target25);
            this.Controls.Add(this.target24);
            this.Controls.Add(this.target23);
            this.Controls.Add(this.target22);
            this.Controls.Add(this.target21);
            this.Controls.Add(this.target20);
            this.Controls.Add(this.target19);
            this.Controls.Add(this.target18);
            this.Controls.Add(this.target17);
            this.Controls.Add(this.target16);
            this.Controls.Add(this.target15);
            this.Controls.Add(this.target14);
            this.Controls.Add(this.target13);
            this.Controls.Add(this.target12);
            this.Controls.Add(this.target11);
            this.Controls.Add(this.target10);
            this.Controls.Add(this.DisplayMSG);
            this.Controls.Add(this.target9);
            this.Controls.Add(this.target8);
            this.Controls.Add(this.target7);
            this.Controls.Add(this.target6);
            this.Controls.Add(this.target5);
            this.Controls.Add(this.target4);
            this.Controls.Add(this.target3);
            this.Controls.Add(this.target2);
            this.Controls.Add(this.target);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AutoCalibrationForm";
            this.Text = "Auto Calibtation";
            this.Load += new System.EventHandler(this.AutoCalibrationForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.target2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.target21)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary>
        /// Holds the current opacity in percent, starting at 100. It is only ever lowered and never
        /// reset, so restarting the timer after a finished fade stops it on the first tick and
        /// leaves the form transparent.
        /// </summary>
        private int displaypercent=100;
        public AutoCalibrationForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        private void AutoCalibrationForm_Load(object sender, System.EventArgs e)
        {
        }

        private void target11_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target25_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target20_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target19_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target18_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target13_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target12_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target14_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target15_Click(object sender, System.EventArgs e)
        {
        
        }

        private void target24_Click(object sender, System.EventArgs e)
        {
        
        }


        /// <summary>
        /// While the value is in 1..100 it drops by 5 each tick, so 100 becomes 95 and opacity
        /// 0.95. After twenty ticks it reaches 0, and the next tick takes the else branch and stops
        /// the timer. A value above 100 also lands in the else branch.
        /// </summary>
        private void timershow_Tick(object sender, System.EventArgs e)
        {
            if(displaypercent<=100&&displaypercent>0)
            {
                displaypercent=displaypercent-5;
                // Divides as double so that 95 gives 0.95 rather than the integer result 0.
                this.Opacity=(double)((double)((double)displaypercent/100));
            }
            else
            {
                this.Opacity=0.0;
                displaypercent=0;
                timershow.Stop();

            }
            
        }
    }
}
