using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Cell view model.
/// </summary>
public class CellViewModel : EnhancedScrollerCellView
{
    /// <summary>
    /// Sets the data.
    /// </summary>
    /// <param name="data">Data.</param>
    public virtual void SetData(int data)
    {
    }
}
