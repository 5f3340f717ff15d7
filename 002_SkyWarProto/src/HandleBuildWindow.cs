/*
 * Confirm and cancel window for placing a building. It shows the price and price-type icon of the
 * building held in the main land context, and turns button clicks into ConfirmBuildEvent or
 * CancelBuildEvent. The listener added on open is removed on close, so each open must be matched
 * by a close.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandleBuildWindow: BaseWindow
{
    public Text priceLabel;
    public Image icon;
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        var config = TCoreSystem<MainLandSys>.Instance.Context.BuildingObject.Actor.Config;
        int price = config.price;
        priceLabel.text = price.ToString();
        icon.sprite = UIUtility.GetItemIcon(config.pricetype);

        TCoreSystem<EventSys>.Instance.AddListener<OpenWindowCancelBuildOrEditStateEvent>(OnClickWindowCancelBuildOrEditStateEvent);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        TCoreSystem<EventSys>.Instance.RemoveListener<OpenWindowCancelBuildOrEditStateEvent>(OnClickWindowCancelBuildOrEditStateEvent);
    }

    public void OnClickConfirm()
    {
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.BUILDING_BACK, 1f);
        var e = GameEvents.Get<ConfirmBuildEvent>();
        e.BuildingObject = TCoreSystem<MainLandSys>.Instance.Context.BuildingObject;
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    public void OnClickCancel()
    {
		TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        var e = GameEvents.Get<CancelBuildEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    /// <summary>
    /// A request to cancel the build or edit state is handled like pressing cancel, but without the
    /// click sound.
    /// </summary>
    private void OnClickWindowCancelBuildOrEditStateEvent(OpenWindowCancelBuildOrEditStateEvent evt)
    {
        var e = GameEvents.Get<CancelBuildEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);
    }
}
