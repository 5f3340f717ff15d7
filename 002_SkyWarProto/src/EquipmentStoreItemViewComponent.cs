/*
 * Row view type that the store scroller recycles; it adds no members.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class EquipmentStoreItemViewComponent : BaseEnhancedSelectableCellView<UserEquipment>
{
}
