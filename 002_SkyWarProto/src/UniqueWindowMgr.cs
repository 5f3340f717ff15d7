/*
 * Plugin that keeps keyed windows unique. Before a window opens, it closes the earlier window
 * registered under the same key. It also closes the last "any"-key window whenever another window
 * opens, unless the new one reports the except key. Closes go through UISys.CloseWindow, so the
 * other plugins see them too.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniqueWindowMgr : UISysPluginBase
{
	public static string ANY_KEY = "_Any";

	public static string EXCEPT_KEY = "_Except";

	/// <summary>
	/// Holds the most recent window opened for each key; entries are overwritten, never removed.
	/// </summary>
	public Dictionary<string, BaseWindow> m_dict = new Dictionary<string, BaseWindow>();

	private BaseWindow m_previousOpenedAnyKeyWin;

	public override void OnWillOpenWindow(BaseWindow win, UILayer layer, params object[] theParams)
	{
		IUniqueWindow uniqueWindow = win as IUniqueWindow;
		if (this.m_previousOpenedAnyKeyWin != null)
		{
			if (uniqueWindow != null && uniqueWindow.GetUniqueWindowKey() == UniqueWindowMgr.EXCEPT_KEY)
			{
				return;
			}
			TCoreSystem<UISys>.Instance.CloseWindow(this.m_previousOpenedAnyKeyWin, WindowFlag.None);
			this.m_previousOpenedAnyKeyWin = null;
		}
		if (uniqueWindow == null)
		{
			return;
		}
		string text = uniqueWindow.GetUniqueWindowKey();
		if (text == UniqueWindowMgr.ANY_KEY)
		{
			this.m_previousOpenedAnyKeyWin = win;
		}
		else
		{
			BaseWindow value = null;
			if (this.m_dict.TryGetValue(text, out value))
			{
				TCoreSystem<UISys>.Instance.CloseWindow(value, WindowFlag.None);
			}
			this.m_dict[text] = win;
		}
	}
}
