/*
 * Shows a popup menu for one demanded goods item at a given position, letting the player open a
 * trade-buy window for its equipment or jump to the factory that makes it. Show must run before
 * either click handler, since both read the goods it stores. Closing by click animates first and
 * deactivates afterwards, while Hide deactivates at once.
 */
using UnityEngine;
using UnityEngine.UI;

using EZFun;
using zenrelin;
using LitJson;

public class DemandMenuPanel : MonoBehaviour 
{
	public RectTransform menuTr;
	/// <summary>
	/// Set by Show and read by both click handlers.
	/// </summary>
	private Goods m_demandGoods;
    private UIAnimation uiAni;
	
	private void Awake()
	{
        uiAni = new UIAnimation(transform);
	}

	public void Show(Goods g, Vector3 pos)
	{
		gameObject.SetActive(true);
		m_demandGoods = g;
		menuTr.position = pos;
        uiAni.OnStartOpenWindowAnimation(null);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnClickHide()
	{
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        uiAni.OnStartCloseWindowAnimation(delegate()
        {
            gameObject.SetActive(false);
        });
	}

    public void OnClickTransaction()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        UserEquipment equip = m_demandGoods.Equip;

        // The buy window opens only inside the callback, after a successful request; on failure
        // the error is logged and nothing opens.
        TCoreSystem<TradeSys>.Instance.RequestTradeInfoForEquip(equip, delegate(bool succ, string errmsg, TradeInfo tradeInfo)
        {
            if (!succ)
            {
                Debug.LogError(errmsg);
                return;
            }
            TCoreSystem<UISys>.Instance.OpenWindow("trade/trade_buy_window", true, UILayer.Dynamic, new object[] { tradeInfo });
        });
    }

    public void OnClickMake()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        if (m_demandGoods.Equip == null || m_demandGoods.Equip.Equip == null)
        {
            Debug.LogError("Equip is null");
            return;
        }

        ResEquipment resEquip = m_demandGoods.Equip.Equip;
        Building building = TCoreSystem<BuildingSys>.Instance.GetEquipmentFactory(resEquip.type);
        // Tells the factory window which equipment type to select and which ID to jump to.
        HandleEquipmentFactoryWindow.OpenParams param = new HandleEquipmentFactoryWindow.OpenParams
        {
            LocateEquipType = resEquip.type,
            JumpToEquipId =resEquip.ID
        };
        TCoreSystem<UISys>.Instance.OpenWindow("zhizao/zhizao_window", true, UILayer.Dynamic, new object[] { building, param });

        // Runs after the factory window opens.
        TCoreSystem<UISys>.Instance.CloseWindow("Task/order_ui_window", true, WindowFlag.None);
    }
}
