using System.Windows.Controls;

namespace LightPenIII
{
    /// <summary>
    /// The drawing state the toolbars share: the editing mode and pen colour last chosen,
    /// the pen width kept while the marker is in use, and the size of one toolbar button.
    /// </summary>
    public static class InkCanvasStatus
    {
        public static InkCanvasEditingMode EditingMode = InkCanvasEditingMode.Ink;
        public static string CurrentPenColor = EditingModeId.RedPen.ToString();
        public static double CurrentPenWidth = 5;
        public static double btnWidth = 40;
        public static double btnHeight = 40;
    }

    /// <summary>
    /// The pens, by the name kept in InkCanvasStatus.CurrentPenColor.
    /// </summary>
    public enum EditingModeId
    {
        RedPen,
        GreenPen,
        BluePen,
        MarkerPen
    }
}
