/*
 * Shows a scout report popup with the scouted coordinates and a grid of goods. Fixed labels,
 * buttons and the item prefab are set up once at creation. Each open reads an OpenParams from the
 * first parameter and rebuilds the goods grid.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
public class HandleScoutReportWindow : BaseWindow
{

    Transform m_goodsParentTr;
    GameObject m_itemPrefab;

    /// <summary>
    /// Passed by the caller as the first open parameter; only the position and the goods list are
    /// read here.
    /// </summary>
    public class OpenParams
    {
        public int PosX;
        public int PosY;
        public string Who;
        public List<Goods> GoodsList;
    }

    public HandleScoutReportWindow()
    {
    }

    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        RegistBtnAction("panel/close", OnClickClose);
        RegistBtnAction("panel/btn/btn_OK", OnClickClose);
        SetLabel("panel/bg/label", TextData.GetText(202016));
        SetLabel("panel/text", TextData.GetText(202024));
        SetLabel("panel/btn/btn_OK/Text", TextData.GetText(202019));
        m_goodsParentTr = Find("panel/container");
        m_itemPrefab = GameUtils.LoadResource<GameObject>("UI/Item/World/ConfirmWithGoods/goods_item.prefab");
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);

    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        OpenParams op = GetParams<OpenParams>(theParams, 0);

        SetLabel("panel/zuobiao/text_x/x", op.PosX.ToString());
        SetLabel("panel/zuobiao/text_y/y", op.PosY.ToString());

        LayoutGoods(op.GoodsList);
    }

    private void LayoutGoods(List<Goods> goods)
    {
        // Old rows are cleared first, so reopening the window shows only the new list and not the
        // old items as well.
        GameUtils.RemoveChildren(m_goodsParentTr);

        if (goods != null && goods.Count > 0)
        {
            for (int i = 0; i < goods.Count; i++)
            {
                Goods gd = goods[i];

                // Goods with a count of zero are skipped, so a list holding only zeros leaves the
                // container empty.
                if (gd.Count == 0)
                    continue;

                GameObject gameObj = GameUtils.InstantiateGameObject(m_itemPrefab, m_goodsParentTr);
                GoodsViewComponent gvc = gameObj.GetComponent<GoodsViewComponent>();
                gvc.Render(goods[i]);
            }
        }
    }
}
