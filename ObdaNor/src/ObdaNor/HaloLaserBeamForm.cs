namespace ObdaNor
{
    using System.Drawing;
    using System.Windows.Forms;

    // Page 2 of the laser beam adjustment guide: beam too high / too low, screw directions,
    // and what an acceptable beam looks like.
    public class HaloLaserBeamForm : GuidePageForm
    {
        public Button buttonprevious;
        public Label labelP2Left1;
        public Label labelP2Left2;
        public Label labelP2M1;
        public Label labelP2M2;
        public Label labelP2R1;
        public Label labelP2R2;
        public Label labelP2R3;
        public Label label1;

        public HaloLaserBeamForm()
        {
            this.buttonprevious = new Button();
            this.buttonprevious.Location = new Point(19, 17);
            this.buttonprevious.Name = "buttonprevious";
            this.buttonprevious.Size = new Size(100, 32);
            this.buttonprevious.UseVisualStyleBackColor = true;
            this.groupBox1.Controls.Add(this.buttonprevious);
            this.labelP2Left1 = this.NewGuideLabel("labelP2Left1", 30, 21);
            this.labelP2Left2 = this.NewGuideLabel("labelP2Left2", 30, 200);
            this.labelP2M1 = this.NewGuideLabel("labelP2M1", 280, 21);
            this.labelP2M2 = this.NewGuideLabel("labelP2M2", 280, 200);
            this.labelP2R1 = this.NewGuideLabel("labelP2R1", 530, 21);
            this.labelP2R2 = this.NewGuideLabel("labelP2R2", 530, 120);
            this.labelP2R3 = this.NewGuideLabel("labelP2R3", 530, 200);
            this.label1 = this.NewGuideLabel("label1", 30, 360);
            base.Name = "HaloLaserBeamForm";
        }
    }
}
