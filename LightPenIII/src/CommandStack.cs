using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace LightPenIII
{
    /// <summary>
    /// Stack of the edits made on the strokes of the drawing InkCanvas.
    /// </summary>
    public class CommandStack
    {
        private Stack<CommandItem> _undoStack = new Stack<CommandItem>();

        public void Enqueue(CommandItem item)
        {
            _undoStack.Push(item);
        }
    }

    /// <summary>
    /// One edit on the stack.
    /// </summary>
    public abstract class CommandItem
    {
        protected CommandStack _commandStack;
        protected int _editingOperationCount;

        protected CommandItem(CommandStack commandStack, int editingOperationCount)
        {
            _commandStack = commandStack;
            _editingOperationCount = editingOperationCount;
        }
    }

    /// <summary>
    /// Strokes drawn, erased or cleared.
    /// </summary>
    public class StrokesAddedOrRemovedCI : CommandItem
    {
        private InkCanvasEditingMode _editingMode;
        private StrokeCollection _added;
        private StrokeCollection _removed;

        public StrokesAddedOrRemovedCI(CommandStack commandStack, InkCanvasEditingMode editingMode, StrokeCollection added, StrokeCollection removed, int editingOperationCount)
            : base(commandStack, editingOperationCount)
        {
            _editingMode = editingMode;
            _added = added;
            _removed = removed;
        }
    }

    /// <summary>
    /// Selected strokes moved or resized from one rectangle to another.
    /// </summary>
    public class SelectionMovedOrResizedCI : CommandItem
    {
        private StrokeCollection _selection;
        private Rect _newRect;
        private Rect _oldRect;

        public SelectionMovedOrResizedCI(CommandStack commandStack, StrokeCollection selection, Rect newRect, Rect oldRect, int editingOperationCount)
            : base(commandStack, editingOperationCount)
        {
            _selection = selection;
            _newRect = newRect;
            _oldRect = oldRect;
        }
    }
}
