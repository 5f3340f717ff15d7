/*
 * Command centre building window that lists troop slots as CCTroopView cells in a scroll view and
 * opens the troop editing window for a selected slot. OnCreateWindow loads the cell prefab and
 * hides building buttons this window does not show. OnOpenWindow builds the list and subscribes to
 * hero-assignment events. Those events only set a reload flag; the list is rebuilt when the window
 * next becomes visible, in OnWindowWillAppear. Selecting a cell is refused for locked slots and
 * for troops that have a map state or any other troop state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class HandleCommandCenterWindow : BuildingWindowBase, IStackableWindow
{

	public List<Troop> m_troopList;
	public ScrollRect m_troopScrollView;

	private GameObject m_troopViewPrefab;
	public Text DesTxt;
	/// <summary>
	/// Set by hero-assignment events and cleared after the rebuild in OnWindowWillAppear.
	/// </summary>
	bool m_needReloadTroops;


	public override void OnCreateWindow()
	{
		base.OnCreateWindow();
		m_troopViewPrefab = GameUtils.LoadResource<GameObject>("UI/Item/zuozhanzhongxin/CCTroopView.prefab");
        SetActive(m_root.Find("upgrade_btn"), false);
        SetActive(m_root.Find("finish_btn"), false);
        SetActive(m_root.Find("restore_btn"), false);
        SetActive(m_root.Find("cancle_btn"), false);
        SetActive(m_root.Find("free_btn"), false);
        var moveBtn = m_root.Find("move_btn");
        // The move button takes the fixed upgrade button position. Its animator's start and end x
        // are set to that same x so the animation keeps the new column, while the original y
        // values are kept.
        moveBtn.localPosition = FIXED_UPGRADE_BTN_POS;
        GeneralUIAnimator anim = moveBtn.GetComponent<GeneralUIAnimator>();
        anim.fromPosition = new Vector3(FIXED_UPGRADE_BTN_POS.x , anim.fromPosition.y , 0f);
        anim.toPosition = new Vector3(FIXED_UPGRADE_BTN_POS.x, anim.toPosition.y , 0f);
    }
	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
		InitWindowdetail();
		m_troopList = TCoreSystem<TroopSys>.Instance.GetTroops();
		LayoutTroops();
        DesTxt.text = TextData.GetText(201001);
		TCoreSystem<EventSys>.Instance.AddListener<AdjustHeroToCurrentTroopEvent>(OnAdjustHeroToCurrentTroopEvt);
        TCoreSystem<EventSys>.Instance.AddListener<RemoveHeroFromCurrentTroopEvent>(OnRemoveHeroFromCurrentTroopEvent);
    }

	public override void OnCloseWindow()
	{
		base.OnCloseWindow();
		TCoreSystem<EventSys>.Instance.RemoveListener<AdjustHeroToCurrentTroopEvent>(OnAdjustHeroToCurrentTroopEvt);
		TCoreSystem<EventSys>.Instance.RemoveListener<RemoveHeroFromCurrentTroopEvent>(OnRemoveHeroFromCurrentTroopEvent);

        // Each cell hides its leader model on close; the cells stay under the content until
        // LayoutTroops removes them.
        var contentTr = m_troopScrollView.content;
        for (int i = 0; i < contentTr.childCount; i++)
        {
            var cellTr = contentTr.GetChild(i);
            var cell = cellTr.GetComponent<CCTroopView>();
            cell.OnCellHide();
        }
	}

	public override void OnWindowWillAppear()
	{
		base.OnWindowWillAppear();

		// The rebuild waits until the window reappears, so several events that arrive while it is
		// covered lead to a single rebuild.
		if (m_needReloadTroops)
		{
			LayoutTroops();
			m_needReloadTroops = false;
		}
	}

	void OnAdjustHeroToCurrentTroopEvt(AdjustHeroToCurrentTroopEvent evt)
	{
		m_needReloadTroops = true;
	}

	void OnRemoveHeroFromCurrentTroopEvent(RemoveHeroFromCurrentTroopEvent evt)
	{
		m_needReloadTroops = true;
	}

	void OnSwapHeroesInSameTroopEvent(SwapHeroesInSameTroopEvent evt)
	{
		m_needReloadTroops = true;
	}

	void LayoutTroops()
	{
		// Clears the old cells, then creates one cell per slot, up to the troop system's current
		// maximum.
		GameUtils.RemoveChildren(m_troopScrollView.content);
		var unlockedTroopCount = TCoreSystem<TroopSys>.Instance.GetCurrentMaxTroop();
		var maxTroopCount = TCoreSystem<TroopSys>.Instance.GetSystemMaxTroop();
		for (int i = 0,troopCount = unlockedTroopCount; i < troopCount; i++)
		{
            var troopIndex = i;
			var cell = GameUtils.InstantiateGameObject(m_troopViewPrefab, m_troopScrollView.content);
			var troopView = cell.GetComponent<CCTroopView>();
			if (i < unlockedTroopCount)
			{
				troopView.IsUnlocked = true;
				var troop = TCoreSystem<TroopSys>.Instance.GetTroop(i);
				// The default name comes from the slot index and is shown while the slot has no
				// members.
				troopView.NameWhenTroopIsEmpty = Troop.GetDefaultTroopName(troopIndex);
                
                troopView.Render(troop == null ? null : troop);

			}
			else
			{
				troopView.IsUnlocked = false;
				troopView.NameWhenTroopIsEmpty = Troop.GetDefaultTroopName(troopIndex);
				troopView.LockedTipDes = TextData.GetText(201011, new string[] { TCoreSystem<TroopSys>.Instance.GetUnlockLevel(troopIndex).ToString() });
				troopView.Render(null);
			}

			// Each cell reports back to OnSelectTroopCell with its view and its troop.
			troopView.SetOnSelectListener(OnSelectTroopCell);
		}

	}

	void OnSelectTroopCell(BaseSelectableCellView<Troop> view, Troop data)
	{
		// The view is cast back to CCTroopView so its IsUnlocked flag can be read.
		var troopView = view as CCTroopView;
		if (!troopView.IsUnlocked)
		{
			Debug.LogError("upgrade the Command Center to unlock");
			return;
		}
		// A troop with a map state, or else with any troop state, gets its own tip and is not
		// opened for editing.
		if (data.MapState != MapTroopState.None)
		{
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(202033));
			return;
		}
		if(data.State != TroopState.None)
		{
			TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201028));
			return;
		}
        // The editing window receives the editable troops and the chosen troop as its parameters.
        var allTroops = TCoreSystem<TroopSys>.Instance.GetEditableTroops();

        TCoreSystem<UISys>.Instance.OpenWindow("zuozhanzhongxin/troops_compile_window", true, UILayer.Dynamic, allTroops , data);

	}

	protected override void OnClickUpgrade(Transform trans)
    {
	}

	/// <summary>
	/// Ignores the status and only hides the upgrade progress object.
	/// </summary>
	protected override void SetUpgradeStatus(BtnStatus status)
    {
        SetActive(m_root.Find("upgrade_progress"), false);
	}

	public string GetStackKey()
	{
		return "CommandCenterWindow";
	}
}
