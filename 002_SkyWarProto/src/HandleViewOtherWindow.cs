/*
 * Shows another player's profile taken from a ranking entry. Opening reads a RankRoleInfo from the
 * first parameter, then fills the icon, name, level, power and prosperity widgets. The inspector
 * assigns those widgets through ViewOtherWindowParam. Clicking the object named "close" closes the
 * window.
 */
using SkyWarProto;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class HandleViewOtherWindow : BaseWindow
{
	#region 界面属性
	public ViewOtherWindowParam UsedUI;
	#endregion

	#region 界面数据
	RankRoleInfo m_data;
	#endregion

	#region IM3Window Imp
	//窗口打开
	public override void OnOpenWindow(params object[] theParams)
	{
		base.OnOpenWindow(theParams);
		InitWindowData(theParams);
		InitWindowDetail();
	}

	//窗口关闭
	public override void OnCloseWindow()
	{
		base.OnCloseWindow();
	}
	#endregion

	#region Method
	void InitWindowData(params object[] theParams)
	{
		if(theParams != null && theParams.Length > 0)
		{
			// A parameter of another type gives null here, and InitWindowDetail then returns
			// without touching the labels.
			m_data = theParams[0] as RankRoleInfo;
		}
	}

	void InitWindowDetail()
	{
		// With no data, the labels keep whatever they showed before.
		if(m_data == null) return;
		LoadHeroIcon(UsedUI.Icon, (int)m_data.uiIcon);
		SetLabel(UsedUI.Name, m_data.szName);
		// The level number is inserted into a formatted text entry rather than shown on its own.
		SetLabel(UsedUI.Level, TextData.GetText(203210, new string[] { m_data.iLevel.ToString() }));
		SetLabel(UsedUI.Power, m_data.iPower.ToString());
		SetLabel(UsedUI.Prosperity, m_data.iBuild.ToString());
		
	}
	#endregion

	#region 数据
	/// <summary>
	/// Serializable so the Unity inspector can assign these transforms on the window's UsedUI
	/// field.
	/// </summary>
	[System.Serializable]
	public class ViewOtherWindowParam
	{
		public Transform Icon;
		public Transform Name;
		public Transform Level;
		public Transform Power;
		public Transform Prosperity;
	}
	#endregion

	#region 监听Imp
	public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
	{
		base.OnPointerClick(eventData, sender, data);
		switch (sender.name)
		{
			case "close":
				{
					TCoreSystem<UISys>.Instance.CloseWindow(this, WindowFlag.None);
				}
				break;

		}
	}
	#endregion
}
