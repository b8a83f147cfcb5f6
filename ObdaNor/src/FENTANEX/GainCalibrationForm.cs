/*
 * Serves as the gain calibration screen. InitializeComponent, in the designer part, lays out
 * sixteen point buttons in three rows, sixteen value labels in a grid, a hidden hint label and
 * picture box, and cancel and confirm buttons. All of these controls are public fields, so other
 * code can read or change them directly. When the form loads, it sets all sixteen point buttons to
 * 50 by 50 and clears all sixteen value labels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FENTANEX
{
    public partial class GainCalibrationForm : Form
    {
        public GainCalibrationForm()
        {
            // Must run before any control field is used: it creates the controls and subscribes
            // GainCalibrationForm_Load, so the fields are null until it returns.
            InitializeComponent();
        }
        #region 20210528 Gain
        public Button buttonPCancel;
        public Label labelGText;
        public PictureBox pictureBox1G;
        public Label labelV12;
        public Label labelV11;
        public Label labelV10;
        public Label labelV9;
        public Label labelV8;
        public Label labelV7;
        public Label labelV6;
        public Label labelV5;
        public Label labelV4;
        public Label labelV3;
        public Label labelV2;
        public Label labelV1;
        public Label labelV16;
        public Label labelV15;
        public Label labelV14;
        public Label labelV13;
        public Button buttonGP16S;
        public Button buttonGP15S;
        public Button buttonGP14S;
        public Button buttonGP13S;
        public Button buttonGP12S;
        public Button buttonGP11S;
        public Button buttonGP10S;
        public Button buttonGP9S;
        public Button buttonGP8S;
        public Button buttonGP7S;
        public Button buttonGP6S;
        public Button buttonGP5S;
        public Button buttonGP4S;
        public Button buttonGP3S;
        public Button buttonGP2S;
        public Button buttonGP1S;
        public Label labelAllData;
        public Button buttonPSave;
        #endregion

        /// <summary>
        /// Runs on the form's Load event, after construction and before first display, so changes
        /// made here are what the user first sees.
        /// </summary>
        private void GainCalibrationForm_Load(object sender, EventArgs e)
        {
            // Sets again the same 50 by 50 size the designer gave these buttons.
            buttonGP1S.Size = new System.Drawing.Size(50, 50);
            buttonGP2S.Size = new System.Drawing.Size(50, 50);
            buttonGP3S.Size = new System.Drawing.Size(50, 50);
            buttonGP4S.Size = new System.Drawing.Size(50, 50);
            buttonGP5S.Size = new System.Drawing.Size(50, 50);
            buttonGP6S.Size = new System.Drawing.Size(50, 50);
            buttonGP7S.Size = new System.Drawing.Size(50, 50);
            buttonGP8S.Size = new System.Drawing.Size(50, 50);
            buttonGP9S.Size = new System.Drawing.Size(50, 50);
            buttonGP10S.Size = new System.Drawing.Size(50, 50);
            buttonGP11S.Size = new System.Drawing.Size(50, 50);
            buttonGP12S.Size = new System.Drawing.Size(50, 50);
            buttonGP13S.Size = new System.Drawing.Size(50, 50);
            buttonGP14S.Size = new System.Drawing.Size(50, 50);
            buttonGP15S.Size = new System.Drawing.Size(50, 50);
            buttonGP16S.Size = new System.Drawing.Size(50, 50);
            // Clears the designer placeholders "Text1" to "Text16". The labels are AutoSize, so an
            // empty label shrinks to fit until a value is written.
            labelV1.Text = labelV2.Text = labelV3.Text = labelV4.Text = "";
            labelV5.Text = labelV6.Text = labelV7.Text = labelV8.Text = "";
            labelV9.Text = labelV10.Text = labelV11.Text = labelV12.Text = "";
            labelV13.Text = labelV14.Text = labelV15.Text = labelV16.Text = "";
        }
    }
}
