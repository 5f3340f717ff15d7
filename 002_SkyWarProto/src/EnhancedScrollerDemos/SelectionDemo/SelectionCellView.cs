/*
 * Declares the callback type that carries a selection cell's selected flag as a bool.
 */
using EnhancedUI;
using EnhancedUI.EnhancedScroller;

namespace EnhancedScrollerDemos.SelectionDemo
{
	public delegate void SelectedChangedDelegate(bool val);
}
