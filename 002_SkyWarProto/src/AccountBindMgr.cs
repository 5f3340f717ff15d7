/*
 * Links the current game account to Facebook, Google Play or Game Center through
 * SetAccountBinding, and records each successful link in PlayerPrefs. Bind reports its result
 * through a callback. On success it also stores the flag, sends message 753 to the game server and
 * fires an AppsFlyer event. UnBind only logs the outcome. CheckBindTask sends the same server
 * message once per ResetBindTaskFlag cycle, for any login channel except Visitor.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SkyWarProto;
using SGame;

[RegisterSystem(typeof(AccountBindMgr))]
public class AccountBindMgr : TCoreSystem<AccountBindMgr>
{
	/// <summary>
	/// The enum values are also cast to int in the PlayerPrefs key, so renumbering them would
	/// separate the stored flags from their platforms.
	/// </summary>
	public enum Platform
	{
		Facebook = 0, 
		GooglePlay = 1, 
		GameCenter = 2, 
	}
	
	public delegate void OnBindSuccess(Platform pla);
	public event OnBindSuccess OnBindSuccessHandler;
	public delegate void OnBindError(Platform pla, string errmsg);
	public event OnBindError OnBindErrorHandler;
	
	public void Bind(Platform platform, Action<bool, string> cb)
	{
		// The SDK request carries only one entry: the login type string for the chosen platform.
		Dictionary<zenderix.unity3d.eLoginInfo, string> dict = new Dictionary<zenderix.unity3d.eLoginInfo, string>();
		string strParam = GetPlatformStrParams(platform);
		dict.Add(zenderix.unity3d.eLoginInfo.Login_Type, strParam);
		zenderix.unity3d.BELNELIOMgr.Instance.SetAccountBinding(true, dict, delegate (zenderix.unity3d.BELNELIOBindAccount data) {
			// A null result counts as failure. Only Result_Account_Has_Bind gets its own text; every
			// other failure code shares the generic one.
			if (data == null || data.m_eErrorCode != zenderix.unity3d.eResultInfo.Result_Success) {
				if (data != null && data.m_eErrorCode == zenderix.unity3d.eResultInfo.Result_Account_Has_Bind) {
					UnityEngine.Debug.LogError("account has bind");
					if (cb != null)
						cb(false, TextData.GetText(18));
				} else {
					if (data != null)
						UnityEngine.Debug.LogError("bind error:" + data.m_eErrorCode + "," + data.m_strErrorInfo);
					else
						UnityEngine.Debug.LogError("bind error:null");
					if (cb != null)
						cb(false, TextData.GetText(20));
				}
			} else {
				UnityEngine.Debug.Log("bind success");
				// The flag is saved before the server notice and the callback, so IsBinded already
				// returns true by the time cb runs.
				PlayerPrefs.SetInt(KeyForPlatform(platform), 1);
				PlayerPrefs.Save();
				SendBindSuccNotify2Server();
				if (cb != null)
					cb(true, null);
				SendAfEvent(platform);
			}
		});
	}

	public void NotifyServerBindSucc()
	{
		var notifyMsg = NetworkSys.Instance.BuildCSMsg(753);
		NetworkSys.Instance.SendCSMsg(notifyMsg, NetConnectionType.GameServer);
	}

	void SendAfEvent(Platform platform)
	{
		var pla = platform;
		// GameCenter has no case here, so a Game Center bind sends no AppsFlyer event.
		switch (pla) {
		case Platform.Facebook:
			AppsFlyerMgr.AFEvent(AppsFlyerEvent.bind_FB);
			break;
		case Platform.GooglePlay:
			AppsFlyerMgr.AFEvent(AppsFlyerEvent.bind_GP);
			break;
		}
	}

	void SendBindSuccNotify2Server()
	{
		var notifyMsg = NetworkSys.Instance.BuildCSMsg(753);
		NetworkSys.Instance.SendCSMsg(notifyMsg, NetConnectionType.GameServer);
	}

	public void UnBind(Platform platform)
	{
		Dictionary<zenderix.unity3d.eLoginInfo, string> dict = new Dictionary<zenderix.unity3d.eLoginInfo, string>();
		string strParam = GetPlatformStrParams(platform);
		dict.Add(zenderix.unity3d.eLoginInfo.Login_Type, strParam);
		// Passing false asks the SDK to unlink. The result is only logged; the PlayerPrefs flag
		// written by Bind is left as it is, and no callback is called.
		zenderix.unity3d.BELNELIOMgr.Instance.SetAccountBinding(false, dict, delegate (zenderix.unity3d.BELNELIOBindAccount data) {
			if (data == null || data.m_eErrorCode != zenderix.unity3d.eResultInfo.Result_Success) {
				if (data != null)
					UnityEngine.Debug.LogError("bind error:" + data.m_eErrorCode + "," + data.m_strErrorInfo);
				else
					UnityEngine.Debug.LogError("bind error:null");
			} else {
				UnityEngine.Debug.Log("bind success");
			}
		});
	}

	public bool IsBinded(Platform plat)
	{
		// GetInt returns 0 for a missing key, so a platform that was never bound reads as false.
		int val = PlayerPrefs.GetInt(KeyForPlatform(plat));
		return val > 0;
	}

	string KeyForPlatform(Platform plat)
	{
		// Example: GooglePlay gives the key "bindmgr_1".
		return "bindmgr_" + (int)plat;
	}

	string GetPlatformStrParams(Platform plat)
	{
		string strParam = String.Empty;
		switch (plat) {
		case AccountBindMgr.Platform.Facebook:
			strParam = zenderix.unity3d.BELNELIOParam.m_strLoginFaceBook;
			break;
		case AccountBindMgr.Platform.GooglePlay:
			strParam = zenderix.unity3d.BELNELIOParam.m_strLoginGoogle;
			break;
		case AccountBindMgr.Platform.GameCenter:
			strParam = zenderix.unity3d.BELNELIOParam.m_strLoginGameCenter;
			break;
		}
		return strParam;
	}

	/// <summary>
	/// Guards CheckBindTask; only ResetBindTaskFlag clears it.
	/// </summary>
	bool m_hasNotifyBindTask = false;
	public void ResetBindTaskFlag()
	{
		m_hasNotifyBindTask = false;
	}

	public void CheckBindTask()
	{
		// The notice goes out at most once until ResetBindTaskFlag. The flag is set even when the
		// channel is Visitor, so that case is not retried.
		if (!m_hasNotifyBindTask) {
			m_hasNotifyBindTask = true;
			var channel = LoginMgr.Instance.GetCurrentLoginChannel();
			if (channel != LoginChannel.Visitor)
				NotifyServerBindSucc();
		}
	}

}
