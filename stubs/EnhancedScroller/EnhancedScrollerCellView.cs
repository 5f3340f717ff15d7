// Stand-in for the EnhancedScroller asset (project-modified): a cell of a scroller, a BaseUI of the game.
namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : BaseUI
    {
        /// <summary>The cell's position in the scroller.</summary>
        [System.NonSerialized]
        public int cellIndex;

        /// <summary>The index of the data the cell shows.</summary>
        [System.NonSerialized]
        public int dataIndex;

        /// <summary>Called by EnhancedScroller.RefreshActiveCellViews.</summary>
        public virtual void RefreshCellView() { }

        /// <summary>Called when the scroller takes the cell back for reuse.</summary>
        public virtual void OnRecycled() { }
    }
}
