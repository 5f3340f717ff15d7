/*
 * Fills the home base's info window with the limits that come with its current level. Opening the
 * window runs InitWindowdetail, which calls the base setup first, then InitData, then InitLimits.
 * InitData reads the upgrade table row for the building's level into m_limit_info. InitLimits uses
 * that row together with the base class's m_build_info to fill the right panel with per-type
 * building limits, the visitor cap and the description. The upgrade button opens a separate
 * upgrade window and passes it the current building.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using zenrelin;

public class HandleHomeBaseInfoWindow : BuildingWindowBase
{
	/// <summary>
	/// Upgrade table row keyed by the building's level; it is null when the table has no row for
	/// that level.
	/// </summary>
	private ResHomeBaseUpgrade m_limit_info;

	#region OVERRIDE
	public enum RefreshType
	{
		OnlyBase = 0,
		All = 1,
	}
	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
		InitWindowdetail();
	}

	protected override void OnClickUpgrade(Transform trans)
	{
		base.OnClickUpgrade(trans);
		TCoreSystem<UISys>.Instance.OpenWindow("HomeBase/HomeBaseUpgrade_ui_window", true, UILayer.Dynamic, m_currentBuilding);
	}

	public override void RefreshWindow(params object[] theParams)
	{
		base.RefreshWindow(theParams);
	}

	protected override void InitWindowdetail()
	{
		base.InitWindowdetail();
		// InitData must run before InitLimits, because InitLimits reads m_limit_info.
		InitData();
		InitLimits();
	}
	#endregion

	#region INIT
	protected override void InitData()
	{
		base.InitData();
		m_limit_info = (ResHomeBaseUpgrade)TCoreSystem<TableLoader>.Instance.GetEntry<ResHomeBaseUpgradeList>(m_data.Level);
	}

	private void InitLimits()
	{
		// If either lookup is missing, the panel is left unfilled and the log names the table
		// lacking the key, checking the building info first.
		if (m_build_info == null || m_limit_info == null) {
			if (m_build_info == null) {
				Debug.LogError("BuildingShop.xls doesn't have ID " + m_data.Config.ID);
			}
			else {
				Debug.LogError("HomeBaseUpgrade.xls doesn't have ID " + m_data.Level);
			}
			return;
		}
		Transform right = Find ("panelRight/right");
		HomeBaseBuilding baseBuilding = m_currentBuilding.GetActorComponent<HomeBaseBuilding> ();
		SetLabel (right.Find ("make_limit/Text"), TextData.GetText (200001, string.Empty));
		SetLabel (right.Find ("make_limit/Text/number"), TextData.GetText (200012,baseBuilding.GetBuildingTypeLimit (1, m_data.Level).ToString ()));
		SetLabel (right.Find ("res_limit/Text"), TextData.GetText (200002, string.Empty));
		SetLabel (right.Find ("res_limit/Text/number"), TextData.GetText (200012,baseBuilding.GetBuildingTypeLimit (2, m_data.Level).ToString ()));
		SetLabel (right.Find ("res_store_limit/Text"), TextData.GetText (200003, string.Empty));
		// The storage limit is shown as a bare number, while the other limit values go through
		// text 200012.
		SetLabel (right.Find ("res_store_limit/Text/number"), baseBuilding.GetBuildingTypeLimit (3, m_data.Level).ToString ());
		SetLabel (right.Find ("visit_limit/Text"), TextData.GetText (200005, string.Empty));
		SetLabel (right.Find ("visit_limit/Text/number"), TextData.GetText (200012, m_limit_info.visitor_max.ToString ()));
		SetLabel (right.Find ("describe/Text"), m_build_info.desc);
	}
	#endregion
}
