/*
 * Draws an element's own appearance again through a VisualBrush, framed by a 2-unit border that is
 * yellow for pen 1 and cyan for any other number.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace twoCanvas
{
    /// <summary>
    /// 橡皮擦圖示的裝飾層：把圖示畫在墨跡之上，並隨圖示顯示或隱藏。
    /// pen 為筆號，決定外框顏色。
    /// </summary>
    public class MyAdorner : Adorner
    {
        private int penNo;

        public MyAdorner(UIElement adornedElement, int pen)
            : base(adornedElement)
        {
            penNo = pen;
            // Hit testing is off so pointer input passes through to the ink below.
            IsHitTestVisible = false;
            // The binding makes the adorner hide and show along with its element.
            BindingOperations.SetBinding(this, VisibilityProperty, new Binding("Visibility") { Source = adornedElement });
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Rect rect = new Rect(AdornedElement.RenderSize);
            drawingContext.DrawRectangle(new VisualBrush(AdornedElement), new Pen(penNo == 1 ? Brushes.Yellow : Brushes.Cyan, 2), rect);
        }
    }
}
