/*
 * When clicked, looks up the text for text_id and instantiates the one-line label tip prefab. It
 * sets that text on the tip, anchored to this element's RectTransform, and passes the tip to the
 * tap-tip system, which shows it next to this element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickTipComponent : BaseUI
{
    public int text_id;

    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        base.OnPointerClick(eventData, sender, data);
        ShowAttrTip(TextData.GetText(text_id));
    }

    private void ShowAttrTip(string text)
    {
        var tipReferenceTransform = GetComponent<RectTransform>();

        var uiresource = TCoreSystem<ResourceManager>.Instance.GetInstantiate("Assets/XGame/Resources/UI/Item/hero/OneLineLabelTip.prefab", typeof(GameObject));

        var labelTip = uiresource.GetComponent<LabelTip>();
        labelTip.SetText(tipReferenceTransform, text);

        TCoreSystem<TapTipSys>.Instance.ShowTip(tipReferenceTransform, uiresource);

    }
}
