/*
 * Resource panel that shows the bag count of each resource item. The counts are read once when the
 * window opens. While it is open, any TapSceneEvent plays a click sound and closes the window.
 */
using UnityEngine;
using UnityEngine.UI;
using SkyWarProto;

public class HandleResourceUIWindow:BaseWindow
{
	public override void OnOpenWindow(params object[] theParams)
	{
        base.OnOpenWindow(theParams);
        // Each label is paired with its item id by hand, so adding a resource needs both a
        // hierarchy entry and a line here.
        RefreshResource();
        // Subscribed after the labels are filled and removed in OnCloseWindow, so a scene tap
        // closes the panel only while it is open.
        TCoreSystem<EventSys>.Instance.AddListener<TapSceneEvent>(OnTapEmptyEvent);
	}

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<TapSceneEvent>(OnTapEmptyEvent);
    }

    private void RefreshResource()
    {
        BagSys bag = TCoreSystem<BagSys>.Instance;
        SetLabel("bg/Alloy/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.Mineral).ToString());
        SetLabel("bg/Crystal/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.SilicaOre).ToString());
        SetLabel("bg/Oil/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.Oil).ToString());
        SetLabel("bg/Aerogel/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.Aerogel).ToString());
        SetLabel("bg/Carbon/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.Carbon).ToString());
        SetLabel("bg/Superalloy/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.Superalloy).ToString());
        SetLabel("bg/AmorphousMetal/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.AmorphousMetal).ToString());
        SetLabel("bg/PlasmaSphere/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.PlasmaSphere).ToString());
        SetLabel("bg/PowerCore/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.PowerCore).ToString());
        SetLabel("bg/IonicLiquid/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.IonicLiquid).ToString());
        SetLabel("bg/Superconductor/label", bag.GetItemNumByID((int)BagSys.ITEM_ID.Superconductor).ToString());
    }
	
    private void OnTapEmptyEvent(TapSceneEvent evt)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Closes this window with WindowFlag.None.
        TCoreSystem<UISys>.Instance.CloseWindow(this, true, WindowFlag.None);
    }
}
