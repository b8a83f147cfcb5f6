namespace ObdaNor
{
    // Page 1 of the laser beam adjustment guide (pages 2 and 3: HaloLaserBeamForm, Page3Form):
    // the purpose of the adjustment and the beam direction.
    public class GuidanceForm : GuidePageForm
    {
        public System.Windows.Forms.Label labelP1Left;
        public System.Windows.Forms.Label labelP1Right;

        public GuidanceForm()
        {
            this.labelP1Left = this.NewGuideLabel("labelP1Left", 30, 21);
            this.labelP1Right = this.NewGuideLabel("labelP1Right", 410, 21);
            base.Name = "GuidanceForm";
        }
    }
}
