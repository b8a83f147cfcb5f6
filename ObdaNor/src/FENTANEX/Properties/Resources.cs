// Image resources of the FENTANEX forms and dialogs. The original images are not in the repository:
// every name returns the driver's blank placeholder image.
namespace FENTANEX.Properties {
    using System.Drawing;

    internal class Resources {
        internal static Bitmap btn_cancel_n { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap btn_ok_p { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap EDI_Curtain_Front { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap icon_popup_warning { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap ins_ico_done { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap Privora_Curtain_Front { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap S4_2_1 { get { return ObdaNor.Properties.Resources.Placeholder; } }
        internal static Bitmap win_popup_warning_1 { get { return ObdaNor.Properties.Resources.Placeholder; } }
    }
}
