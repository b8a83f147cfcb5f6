using System.Windows.Forms;

namespace ObdaNor
{
    public partial class DriverForm : Form
    {
        #region Dialog windows
        private Form CalibrationForm;
        private MaskCalibrationForm MaskCalibrationForm;
        // Its settings (gain, AE, mask points) are read whether or not it has been shown.
        private FullPreviewForm fullpreviewDialog = new FullPreviewForm();
        private PreviewForm previewDialog;
        private GuidanceForm guidancePageDialog;
        private HaloLaserBeamForm adjustPageDialog;
        private Page3Form haloPageDialog;
        private LaserBeamForm laseradjustDialog;
        private AutoMsgForm autoMsgDialg;
        private AutoForm autopopupDialg;
        #endregion
    }
}
