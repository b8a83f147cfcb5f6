namespace WindowsFormsUI
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            this.picturetitle = new System.Windows.Forms.PictureBox();
            this.pictureTouch = new System.Windows.Forms.PictureBox();
            this.pictureSetting = new System.Windows.Forms.PictureBox();
            this.pictureInfo = new System.Windows.Forms.PictureBox();
            this.pictureBoxTouchMode = new System.Windows.Forms.PictureBox();
            this.pictureBoxTouchModeSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxTouchModeBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxTouchArea = new System.Windows.Forms.PictureBox();
            this.pictureBoxTouchAreaSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxTouchAreaBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxcalibration = new System.Windows.Forms.PictureBox();
            this.pictureBoxcalibrationSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxCalibrationBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxsensitivity = new System.Windows.Forms.PictureBox();
            this.pictureBoxSensitivitySelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxsensitivityBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxInstallation = new System.Windows.Forms.PictureBox();
            this.pictureBoxInstallSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxInstallationBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxTrouble = new System.Windows.Forms.PictureBox();
            this.pictureBoxTroubleSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxTroubleBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxDefault = new System.Windows.Forms.PictureBox();
            this.pictureBoxDefaultSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxDefaultBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxLanguage = new System.Windows.Forms.PictureBox();
            this.pictureBoxLangsSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxLanguageBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxLangsShow = new System.Windows.Forms.PictureBox();
            this.pictureBoxAbout = new System.Windows.Forms.PictureBox();
            this.pictureBoxAboutSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxAboutBar = new System.Windows.Forms.PictureBox();
            this.pictureBoxSupport = new System.Windows.Forms.PictureBox();
            this.pictureBoxSupportSelect = new System.Windows.Forms.PictureBox();
            this.pictureBoxSupportBar = new System.Windows.Forms.PictureBox();
            this.labelTouchMode = new System.Windows.Forms.Label();
            this.labelTouchModeSelect = new System.Windows.Forms.Label();
            this.labelTouchArea = new System.Windows.Forms.Label();
            this.labelTouchAreaSelect = new System.Windows.Forms.Label();
            this.labelCalibration = new System.Windows.Forms.Label();
            this.labelCalibrationSelect = new System.Windows.Forms.Label();
            this.labelsensitivity = new System.Windows.Forms.Label();
            this.labelSensivity = new System.Windows.Forms.Label();
            this.labelInstallation = new System.Windows.Forms.Label();
            this.labelTrouble = new System.Windows.Forms.Label();
            this.labelDefault = new System.Windows.Forms.Label();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.labelAbout = new System.Windows.Forms.Label();
            this.labelSupport = new System.Windows.Forms.Label();
            this.comboBoxTouchMode = new System.Windows.Forms.ComboBox();
            this.ThresholdtrackBar = new System.Windows.Forms.TrackBar();
            this.picturetitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // picturetitle
            // 
            this.picturetitle.BackColor = System.Drawing.Color.White;
            this.picturetitle.Image = global::ObdaNor.Properties.Resources.bar1;
            this.picturetitle.Controls.Add(this.pictureTouch);
            this.picturetitle.Controls.Add(this.pictureSetting);
            this.picturetitle.Controls.Add(this.pictureInfo);
            this.picturetitle.Location = new System.Drawing.Point(0, 0);
            this.picturetitle.Name = "picturetitle";
            this.picturetitle.Size = new System.Drawing.Size(400, 64);
            this.picturetitle.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureTouch
            // 
            this.pictureTouch.BackColor = System.Drawing.Color.Transparent;
            this.pictureTouch.Location = new System.Drawing.Point(0, 0);
            this.pictureTouch.Name = "pictureTouch";
            this.pictureTouch.Size = new System.Drawing.Size(133, 64);
            this.pictureTouch.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureSetting
            // 
            this.pictureSetting.BackColor = System.Drawing.Color.Transparent;
            this.pictureSetting.Location = new System.Drawing.Point(133, 0);
            this.pictureSetting.Name = "pictureSetting";
            this.pictureSetting.Size = new System.Drawing.Size(133, 64);
            this.pictureSetting.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureInfo
            // 
            this.pictureInfo.BackColor = System.Drawing.Color.Transparent;
            this.pictureInfo.Location = new System.Drawing.Point(266, 0);
            this.pictureInfo.Name = "pictureInfo";
            this.pictureInfo.Size = new System.Drawing.Size(134, 64);
            this.pictureInfo.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxTouchMode
            // 
            this.pictureBoxTouchMode.BackColor = System.Drawing.Color.White;
            this.pictureBoxTouchMode.Location = new System.Drawing.Point(10, 70);
            this.pictureBoxTouchMode.Name = "pictureBoxTouchMode";
            this.pictureBoxTouchMode.Size = new System.Drawing.Size(32, 32);
            // 
            // labelTouchMode
            // 
            this.labelTouchMode.AutoSize = true;
            this.labelTouchMode.BackColor = System.Drawing.Color.White;
            this.labelTouchMode.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTouchMode.Location = new System.Drawing.Point(50, 77);
            this.labelTouchMode.Name = "labelTouchMode";
            this.labelTouchMode.Text = "Touch Mode";
            // 
            // labelTouchModeSelect
            // 
            this.labelTouchModeSelect.AutoSize = true;
            this.labelTouchModeSelect.BackColor = System.Drawing.Color.White;
            this.labelTouchModeSelect.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTouchModeSelect.Location = new System.Drawing.Point(180, 77);
            this.labelTouchModeSelect.Name = "labelTouchModeSelect";
            this.labelTouchModeSelect.Text = "Finger";
            this.labelTouchModeSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // comboBoxTouchMode
            // 
            this.comboBoxTouchMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTouchMode.Font = new System.Drawing.Font("Arial", 9F);
            this.comboBoxTouchMode.Items.AddRange(new object[] {
            "Finger",
            "Pen"});
            this.comboBoxTouchMode.Location = new System.Drawing.Point(260, 74);
            this.comboBoxTouchMode.Name = "comboBoxTouchMode";
            this.comboBoxTouchMode.Size = new System.Drawing.Size(90, 23);
            // 
            // pictureBoxTouchModeSelect
            // 
            this.pictureBoxTouchModeSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxTouchModeSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxTouchModeSelect.Location = new System.Drawing.Point(360, 76);
            this.pictureBoxTouchModeSelect.Name = "pictureBoxTouchModeSelect";
            this.pictureBoxTouchModeSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxTouchModeBar
            // 
            this.pictureBoxTouchModeBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxTouchModeBar.Location = new System.Drawing.Point(0, 64);
            this.pictureBoxTouchModeBar.Name = "pictureBoxTouchModeBar";
            this.pictureBoxTouchModeBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxTouchModeBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTouchModeBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxTouchArea
            // 
            this.pictureBoxTouchArea.BackColor = System.Drawing.Color.White;
            this.pictureBoxTouchArea.Location = new System.Drawing.Point(10, 114);
            this.pictureBoxTouchArea.Name = "pictureBoxTouchArea";
            this.pictureBoxTouchArea.Size = new System.Drawing.Size(32, 32);
            // 
            // labelTouchArea
            // 
            this.labelTouchArea.AutoSize = true;
            this.labelTouchArea.BackColor = System.Drawing.Color.White;
            this.labelTouchArea.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTouchArea.Location = new System.Drawing.Point(50, 121);
            this.labelTouchArea.Name = "labelTouchArea";
            this.labelTouchArea.Text = "Touch Area";
            // 
            // labelTouchAreaSelect
            // 
            this.labelTouchAreaSelect.AutoSize = true;
            this.labelTouchAreaSelect.BackColor = System.Drawing.Color.White;
            this.labelTouchAreaSelect.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTouchAreaSelect.Location = new System.Drawing.Point(180, 121);
            this.labelTouchAreaSelect.Name = "labelTouchAreaSelect";
            this.labelTouchAreaSelect.Text = "Auto";
            this.labelTouchAreaSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxTouchAreaSelect
            // 
            this.pictureBoxTouchAreaSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxTouchAreaSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxTouchAreaSelect.Location = new System.Drawing.Point(360, 120);
            this.pictureBoxTouchAreaSelect.Name = "pictureBoxTouchAreaSelect";
            this.pictureBoxTouchAreaSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxTouchAreaBar
            // 
            this.pictureBoxTouchAreaBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxTouchAreaBar.Location = new System.Drawing.Point(0, 108);
            this.pictureBoxTouchAreaBar.Name = "pictureBoxTouchAreaBar";
            this.pictureBoxTouchAreaBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxTouchAreaBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTouchAreaBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxcalibration
            // 
            this.pictureBoxcalibration.BackColor = System.Drawing.Color.White;
            this.pictureBoxcalibration.Location = new System.Drawing.Point(10, 158);
            this.pictureBoxcalibration.Name = "pictureBoxcalibration";
            this.pictureBoxcalibration.Size = new System.Drawing.Size(32, 32);
            // 
            // labelCalibration
            // 
            this.labelCalibration.AutoSize = true;
            this.labelCalibration.BackColor = System.Drawing.Color.White;
            this.labelCalibration.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCalibration.Location = new System.Drawing.Point(50, 165);
            this.labelCalibration.Name = "labelCalibration";
            this.labelCalibration.Text = "Calibration";
            // 
            // labelCalibrationSelect
            // 
            this.labelCalibrationSelect.AutoSize = true;
            this.labelCalibrationSelect.BackColor = System.Drawing.Color.White;
            this.labelCalibrationSelect.Font = new System.Drawing.Font("Arial", 10F);
            this.labelCalibrationSelect.Location = new System.Drawing.Point(180, 165);
            this.labelCalibrationSelect.Name = "labelCalibrationSelect";
            this.labelCalibrationSelect.Text = "Auto";
            this.labelCalibrationSelect.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxcalibrationSelect
            // 
            this.pictureBoxcalibrationSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxcalibrationSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxcalibrationSelect.Location = new System.Drawing.Point(360, 164);
            this.pictureBoxcalibrationSelect.Name = "pictureBoxcalibrationSelect";
            this.pictureBoxcalibrationSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxCalibrationBar
            // 
            this.pictureBoxCalibrationBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxCalibrationBar.Location = new System.Drawing.Point(0, 152);
            this.pictureBoxCalibrationBar.Name = "pictureBoxCalibrationBar";
            this.pictureBoxCalibrationBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxCalibrationBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCalibrationBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxsensitivity
            // 
            this.pictureBoxsensitivity.BackColor = System.Drawing.Color.White;
            this.pictureBoxsensitivity.Location = new System.Drawing.Point(10, 202);
            this.pictureBoxsensitivity.Name = "pictureBoxsensitivity";
            this.pictureBoxsensitivity.Size = new System.Drawing.Size(32, 32);
            // 
            // labelsensitivity
            // 
            this.labelsensitivity.AutoSize = true;
            this.labelsensitivity.BackColor = System.Drawing.Color.White;
            this.labelsensitivity.Font = new System.Drawing.Font("Arial", 10F);
            this.labelsensitivity.Location = new System.Drawing.Point(50, 209);
            this.labelsensitivity.Name = "labelsensitivity";
            this.labelsensitivity.Text = "Sensitivity";
            // 
            // ThresholdtrackBar
            // 
            this.ThresholdtrackBar.AutoSize = false;
            this.ThresholdtrackBar.BackColor = System.Drawing.Color.White;
            this.ThresholdtrackBar.Location = new System.Drawing.Point(170, 202);
            this.ThresholdtrackBar.Maximum = 10;
            this.ThresholdtrackBar.Name = "ThresholdtrackBar";
            this.ThresholdtrackBar.Size = new System.Drawing.Size(150, 32);
            this.ThresholdtrackBar.Value = 4;
            // 
            // labelSensivity
            // 
            this.labelSensivity.AutoSize = true;
            this.labelSensivity.BackColor = System.Drawing.Color.White;
            this.labelSensivity.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSensivity.Location = new System.Drawing.Point(330, 209);
            this.labelSensivity.Name = "labelSensivity";
            this.labelSensivity.Text = "4";
            // 
            // pictureBoxSensitivitySelect
            // 
            this.pictureBoxSensitivitySelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxSensitivitySelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxSensitivitySelect.Location = new System.Drawing.Point(360, 208);
            this.pictureBoxSensitivitySelect.Name = "pictureBoxSensitivitySelect";
            this.pictureBoxSensitivitySelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxsensitivityBar
            // 
            this.pictureBoxsensitivityBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxsensitivityBar.Location = new System.Drawing.Point(0, 196);
            this.pictureBoxsensitivityBar.Name = "pictureBoxsensitivityBar";
            this.pictureBoxsensitivityBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxsensitivityBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxsensitivityBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxInstallation
            // 
            this.pictureBoxInstallation.BackColor = System.Drawing.Color.White;
            this.pictureBoxInstallation.Location = new System.Drawing.Point(10, 246);
            this.pictureBoxInstallation.Name = "pictureBoxInstallation";
            this.pictureBoxInstallation.Size = new System.Drawing.Size(32, 32);
            // 
            // labelInstallation
            // 
            this.labelInstallation.AutoSize = true;
            this.labelInstallation.BackColor = System.Drawing.Color.White;
            this.labelInstallation.Font = new System.Drawing.Font("Arial", 10F);
            this.labelInstallation.Location = new System.Drawing.Point(50, 253);
            this.labelInstallation.Name = "labelInstallation";
            this.labelInstallation.Text = "Installation Guide";
            // 
            // pictureBoxInstallSelect
            // 
            this.pictureBoxInstallSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxInstallSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxInstallSelect.Location = new System.Drawing.Point(360, 252);
            this.pictureBoxInstallSelect.Name = "pictureBoxInstallSelect";
            this.pictureBoxInstallSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxInstallationBar
            // 
            this.pictureBoxInstallationBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxInstallationBar.Location = new System.Drawing.Point(0, 240);
            this.pictureBoxInstallationBar.Name = "pictureBoxInstallationBar";
            this.pictureBoxInstallationBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxInstallationBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxInstallationBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxTrouble
            // 
            this.pictureBoxTrouble.BackColor = System.Drawing.Color.White;
            this.pictureBoxTrouble.Location = new System.Drawing.Point(10, 290);
            this.pictureBoxTrouble.Name = "pictureBoxTrouble";
            this.pictureBoxTrouble.Size = new System.Drawing.Size(32, 32);
            // 
            // labelTrouble
            // 
            this.labelTrouble.AutoSize = true;
            this.labelTrouble.BackColor = System.Drawing.Color.White;
            this.labelTrouble.Font = new System.Drawing.Font("Arial", 10F);
            this.labelTrouble.Location = new System.Drawing.Point(50, 297);
            this.labelTrouble.Name = "labelTrouble";
            this.labelTrouble.Text = "Trouble Viewer";
            // 
            // pictureBoxTroubleSelect
            // 
            this.pictureBoxTroubleSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxTroubleSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxTroubleSelect.Location = new System.Drawing.Point(360, 296);
            this.pictureBoxTroubleSelect.Name = "pictureBoxTroubleSelect";
            this.pictureBoxTroubleSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxTroubleBar
            // 
            this.pictureBoxTroubleBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxTroubleBar.Location = new System.Drawing.Point(0, 284);
            this.pictureBoxTroubleBar.Name = "pictureBoxTroubleBar";
            this.pictureBoxTroubleBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxTroubleBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTroubleBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxDefault
            // 
            this.pictureBoxDefault.BackColor = System.Drawing.Color.White;
            this.pictureBoxDefault.Location = new System.Drawing.Point(10, 334);
            this.pictureBoxDefault.Name = "pictureBoxDefault";
            this.pictureBoxDefault.Size = new System.Drawing.Size(32, 32);
            // 
            // labelDefault
            // 
            this.labelDefault.AutoSize = true;
            this.labelDefault.BackColor = System.Drawing.Color.White;
            this.labelDefault.Font = new System.Drawing.Font("Arial", 10F);
            this.labelDefault.Location = new System.Drawing.Point(50, 341);
            this.labelDefault.Name = "labelDefault";
            this.labelDefault.Text = "Default";
            // 
            // pictureBoxDefaultSelect
            // 
            this.pictureBoxDefaultSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxDefaultSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxDefaultSelect.Location = new System.Drawing.Point(360, 340);
            this.pictureBoxDefaultSelect.Name = "pictureBoxDefaultSelect";
            this.pictureBoxDefaultSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxDefaultBar
            // 
            this.pictureBoxDefaultBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxDefaultBar.Location = new System.Drawing.Point(0, 328);
            this.pictureBoxDefaultBar.Name = "pictureBoxDefaultBar";
            this.pictureBoxDefaultBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxDefaultBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxDefaultBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxLanguage
            // 
            this.pictureBoxLanguage.BackColor = System.Drawing.Color.White;
            this.pictureBoxLanguage.Location = new System.Drawing.Point(10, 378);
            this.pictureBoxLanguage.Name = "pictureBoxLanguage";
            this.pictureBoxLanguage.Size = new System.Drawing.Size(32, 32);
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.BackColor = System.Drawing.Color.White;
            this.labelLanguage.Font = new System.Drawing.Font("Arial", 10F);
            this.labelLanguage.Location = new System.Drawing.Point(50, 385);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Text = "Language";
            // 
            // pictureBoxLangsShow
            // 
            this.pictureBoxLangsShow.BackColor = System.Drawing.Color.White;
            this.pictureBoxLangsShow.Image = global::ObdaNor.Properties.Resources.ico_lang_eng_n;
            this.pictureBoxLangsShow.Location = new System.Drawing.Point(180, 378);
            this.pictureBoxLangsShow.Name = "pictureBoxLangsShow";
            this.pictureBoxLangsShow.Size = new System.Drawing.Size(120, 32);
            this.pictureBoxLangsShow.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            // 
            // pictureBoxLangsSelect
            // 
            this.pictureBoxLangsSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxLangsSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxLangsSelect.Location = new System.Drawing.Point(360, 384);
            this.pictureBoxLangsSelect.Name = "pictureBoxLangsSelect";
            this.pictureBoxLangsSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxLanguageBar
            // 
            this.pictureBoxLanguageBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxLanguageBar.Location = new System.Drawing.Point(0, 372);
            this.pictureBoxLanguageBar.Name = "pictureBoxLanguageBar";
            this.pictureBoxLanguageBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxLanguageBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxLanguageBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxAbout
            // 
            this.pictureBoxAbout.BackColor = System.Drawing.Color.White;
            this.pictureBoxAbout.Location = new System.Drawing.Point(10, 422);
            this.pictureBoxAbout.Name = "pictureBoxAbout";
            this.pictureBoxAbout.Size = new System.Drawing.Size(32, 32);
            // 
            // labelAbout
            // 
            this.labelAbout.AutoSize = true;
            this.labelAbout.BackColor = System.Drawing.Color.White;
            this.labelAbout.Font = new System.Drawing.Font("Arial", 10F);
            this.labelAbout.Location = new System.Drawing.Point(50, 429);
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.Text = "About";
            // 
            // pictureBoxAboutSelect
            // 
            this.pictureBoxAboutSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxAboutSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxAboutSelect.Location = new System.Drawing.Point(360, 428);
            this.pictureBoxAboutSelect.Name = "pictureBoxAboutSelect";
            this.pictureBoxAboutSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxAboutBar
            // 
            this.pictureBoxAboutBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxAboutBar.Location = new System.Drawing.Point(0, 416);
            this.pictureBoxAboutBar.Name = "pictureBoxAboutBar";
            this.pictureBoxAboutBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxAboutBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxAboutBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // pictureBoxSupport
            // 
            this.pictureBoxSupport.BackColor = System.Drawing.Color.White;
            this.pictureBoxSupport.Location = new System.Drawing.Point(10, 466);
            this.pictureBoxSupport.Name = "pictureBoxSupport";
            this.pictureBoxSupport.Size = new System.Drawing.Size(32, 32);
            // 
            // labelSupport
            // 
            this.labelSupport.AutoSize = true;
            this.labelSupport.BackColor = System.Drawing.Color.White;
            this.labelSupport.Font = new System.Drawing.Font("Arial", 10F);
            this.labelSupport.Location = new System.Drawing.Point(50, 473);
            this.labelSupport.Name = "labelSupport";
            this.labelSupport.Text = "Support";
            // 
            // pictureBoxSupportSelect
            // 
            this.pictureBoxSupportSelect.BackColor = System.Drawing.Color.White;
            this.pictureBoxSupportSelect.Image = global::ObdaNor.Properties.Resources.icon_arrow_dw;
            this.pictureBoxSupportSelect.Location = new System.Drawing.Point(360, 472);
            this.pictureBoxSupportSelect.Name = "pictureBoxSupportSelect";
            this.pictureBoxSupportSelect.Size = new System.Drawing.Size(20, 20);
            // 
            // pictureBoxSupportBar
            // 
            this.pictureBoxSupportBar.BackColor = System.Drawing.Color.White;
            this.pictureBoxSupportBar.Location = new System.Drawing.Point(0, 460);
            this.pictureBoxSupportBar.Name = "pictureBoxSupportBar";
            this.pictureBoxSupportBar.Size = new System.Drawing.Size(400, 44);
            this.pictureBoxSupportBar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxSupportBar.Cursor = System.Windows.Forms.Cursors.Hand;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 504);
            this.Controls.Add(this.picturetitle);
            this.Controls.Add(this.pictureBoxTouchMode);
            this.Controls.Add(this.labelTouchMode);
            this.Controls.Add(this.labelTouchModeSelect);
            this.Controls.Add(this.comboBoxTouchMode);
            this.Controls.Add(this.pictureBoxTouchModeSelect);
            this.Controls.Add(this.pictureBoxTouchModeBar);
            this.Controls.Add(this.pictureBoxTouchArea);
            this.Controls.Add(this.labelTouchArea);
            this.Controls.Add(this.labelTouchAreaSelect);
            this.Controls.Add(this.pictureBoxTouchAreaSelect);
            this.Controls.Add(this.pictureBoxTouchAreaBar);
            this.Controls.Add(this.pictureBoxcalibration);
            this.Controls.Add(this.labelCalibration);
            this.Controls.Add(this.labelCalibrationSelect);
            this.Controls.Add(this.pictureBoxcalibrationSelect);
            this.Controls.Add(this.pictureBoxCalibrationBar);
            this.Controls.Add(this.pictureBoxsensitivity);
            this.Controls.Add(this.labelsensitivity);
            this.Controls.Add(this.ThresholdtrackBar);
            this.Controls.Add(this.labelSensivity);
            this.Controls.Add(this.pictureBoxSensitivitySelect);
            this.Controls.Add(this.pictureBoxsensitivityBar);
            this.Controls.Add(this.pictureBoxInstallation);
            this.Controls.Add(this.labelInstallation);
            this.Controls.Add(this.pictureBoxInstallSelect);
            this.Controls.Add(this.pictureBoxInstallationBar);
            this.Controls.Add(this.pictureBoxTrouble);
            this.Controls.Add(this.labelTrouble);
            this.Controls.Add(this.pictureBoxTroubleSelect);
            this.Controls.Add(this.pictureBoxTroubleBar);
            this.Controls.Add(this.pictureBoxDefault);
            this.Controls.Add(this.labelDefault);
            this.Controls.Add(this.pictureBoxDefaultSelect);
            this.Controls.Add(this.pictureBoxDefaultBar);
            this.Controls.Add(this.pictureBoxLanguage);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.pictureBoxLangsShow);
            this.Controls.Add(this.pictureBoxLangsSelect);
            this.Controls.Add(this.pictureBoxLanguageBar);
            this.Controls.Add(this.pictureBoxAbout);
            this.Controls.Add(this.labelAbout);
            this.Controls.Add(this.pictureBoxAboutSelect);
            this.Controls.Add(this.pictureBoxAboutBar);
            this.Controls.Add(this.pictureBoxSupport);
            this.Controls.Add(this.labelSupport);
            this.Controls.Add(this.pictureBoxSupportSelect);
            this.Controls.Add(this.pictureBoxSupportBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainForm";
            this.picturetitle.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public System.Windows.Forms.PictureBox picturetitle;
        public System.Windows.Forms.PictureBox pictureTouch;
        public System.Windows.Forms.PictureBox pictureSetting;
        public System.Windows.Forms.PictureBox pictureInfo;
        public System.Windows.Forms.PictureBox pictureBoxTouchMode;
        public System.Windows.Forms.PictureBox pictureBoxTouchModeSelect;
        public System.Windows.Forms.PictureBox pictureBoxTouchModeBar;
        public System.Windows.Forms.PictureBox pictureBoxTouchArea;
        public System.Windows.Forms.PictureBox pictureBoxTouchAreaSelect;
        public System.Windows.Forms.PictureBox pictureBoxTouchAreaBar;
        public System.Windows.Forms.PictureBox pictureBoxcalibration;
        public System.Windows.Forms.PictureBox pictureBoxcalibrationSelect;
        public System.Windows.Forms.PictureBox pictureBoxCalibrationBar;
        public System.Windows.Forms.PictureBox pictureBoxsensitivity;
        public System.Windows.Forms.PictureBox pictureBoxSensitivitySelect;
        public System.Windows.Forms.PictureBox pictureBoxsensitivityBar;
        public System.Windows.Forms.PictureBox pictureBoxInstallation;
        public System.Windows.Forms.PictureBox pictureBoxInstallSelect;
        public System.Windows.Forms.PictureBox pictureBoxInstallationBar;
        public System.Windows.Forms.PictureBox pictureBoxTrouble;
        public System.Windows.Forms.PictureBox pictureBoxTroubleSelect;
        public System.Windows.Forms.PictureBox pictureBoxTroubleBar;
        public System.Windows.Forms.PictureBox pictureBoxDefault;
        public System.Windows.Forms.PictureBox pictureBoxDefaultSelect;
        public System.Windows.Forms.PictureBox pictureBoxDefaultBar;
        public System.Windows.Forms.PictureBox pictureBoxLanguage;
        public System.Windows.Forms.PictureBox pictureBoxLangsSelect;
        public System.Windows.Forms.PictureBox pictureBoxLanguageBar;
        public System.Windows.Forms.PictureBox pictureBoxLangsShow;
        public System.Windows.Forms.PictureBox pictureBoxAbout;
        public System.Windows.Forms.PictureBox pictureBoxAboutSelect;
        public System.Windows.Forms.PictureBox pictureBoxAboutBar;
        public System.Windows.Forms.PictureBox pictureBoxSupport;
        public System.Windows.Forms.PictureBox pictureBoxSupportSelect;
        public System.Windows.Forms.PictureBox pictureBoxSupportBar;
        public System.Windows.Forms.Label labelTouchMode;
        public System.Windows.Forms.Label labelTouchModeSelect;
        public System.Windows.Forms.Label labelTouchArea;
        public System.Windows.Forms.Label labelTouchAreaSelect;
        public System.Windows.Forms.Label labelCalibration;
        public System.Windows.Forms.Label labelCalibrationSelect;
        public System.Windows.Forms.Label labelsensitivity;
        public System.Windows.Forms.Label labelSensivity;
        public System.Windows.Forms.Label labelInstallation;
        public System.Windows.Forms.Label labelTrouble;
        public System.Windows.Forms.Label labelDefault;
        public System.Windows.Forms.Label labelLanguage;
        public System.Windows.Forms.Label labelAbout;
        public System.Windows.Forms.Label labelSupport;
        public System.Windows.Forms.ComboBox comboBoxTouchMode;
        public System.Windows.Forms.TrackBar ThresholdtrackBar;
    }
}
