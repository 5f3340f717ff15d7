/*
 * Press-and-hold tip for a resource item. Start takes the item from the IResItemDataSoure
 * component and rebuilds it as a Goods carrying the current bag count. Pressing instantiates the
 * tip prefab, renders the item into it, and hands it to TapTipSys anchored at this RectTransform.
 * Releasing closes the tip for the same transform; pointer exit does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using zenrelin;

[RequireComponent(typeof(IResItemDataSoure))]
public class ResItemTipper : MonoBehaviour , IPointerUpHandler ,IPointerDownHandler, IPointerExitHandler
{
    private RectTransform m_tr;
    private Goods m_dataSource;
    void Start()
    {
        m_tr = GetComponent<RectTransform>();
        // The data source must return a Goods, or this cast throws.
        m_dataSource = (Goods)GetComponent<IResItemDataSoure>().GetDisplayableItem();
        ResItem item = m_dataSource.Item;
        var num = TCoreSystem<BagSys>.Instance.GetItemNumByID(item.ID);
        // The bag count is read once here, so later changes to it are not shown in the tip.
        m_dataSource = new Goods(item, num);
    }

    #region IEventBtnHandlers

    public void OnPointerDown(PointerEventData eventData)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        GameObject go = GameUtils.LoadResource<GameObject>("UI/Item/fuben/TipPanel/ResItemTipPanel.prefab");
        // Instantiated with no parent; TapTipSys.ShowTip receives it together with the anchor
        // transform.
        GameObject res_tip_go = GameUtils.InstantiateGameObject(go, null);
        ResTipViewPanel panel = res_tip_go.GetComponent<ResTipViewPanel>();
        panel.Render(m_dataSource);

        // default(Vector2) passes a zero offset.
        TCoreSystem<TapTipSys>.Instance.ShowTip(m_tr, res_tip_go, default(Vector2));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TCoreSystem<TapTipSys>.Instance.CloseTip(m_tr);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    #endregion
}
