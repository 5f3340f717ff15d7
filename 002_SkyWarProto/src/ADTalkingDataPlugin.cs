/*
 * Forwards game analytics events to a Java analytics class through Unity's Android bridge, using
 * one static class handle that every method shares. Each method first returns without doing
 * anything when running in the Unity editor on macOS or Windows. Otherwise it calls the matching
 * static Java method with its own arguments. Init is the only call that also hands over the
 * running Android activity.
 */
using UnityEngine;

public class ADTalkingDataPlugin{
	static AndroidJavaClass m_ajc = new AndroidJavaClass("com.tendcloud.appcpa.TalkingDataAppCpa");
	
	public static void Init(string appKey , string channelId)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
		
		// Reads the running activity from UnityPlayer's static currentActivity field so it can be
		// passed to the Java init method.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		m_ajc.CallStatic("init", jo, appKey, channelId);
	}
	
	public static void onResgister(string UID)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
					
		m_ajc.CallStatic("onRegister", UID);
	}
	
	public static void Login(string UID)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
					
		m_ajc.CallStatic("onLogin", UID);
	}
	
	public static void CreateRole(string rID)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
					
		m_ajc.CallStatic("onCreateRole", rID);
	}
	
	public static void Pay(string UID, string orderID, int price, string currency, string payType)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
		
		m_ajc.CallStatic("onPay", UID, orderID, price, currency, payType);
	}
	
	public static void PaySucc(string UID, string orderID, int price, string currency, string payType)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
		
		m_ajc.CallStatic("onOrderPaySucc", UID, orderID, price, currency, payType);
	}
	
	public static void OnCustEvent(int type)
	{
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
            return;
		
		// Only type values 1 to 10 map to a numbered Java method; any other value, including 0 or
		// a negative, sends nothing.
		switch(type)
		{
			case 1:
				m_ajc.CallStatic("onCustEvent1");
				break;
			case 2:
				m_ajc.CallStatic("onCustEvent2");
				break;
			case 3:
				m_ajc.CallStatic("onCustEvent3");
				break;
			case 4:
				m_ajc.CallStatic("onCustEvent4");
				break;
			case 5:
				m_ajc.CallStatic("onCustEvent5");
				break;
			case 6:
				m_ajc.CallStatic("onCustEvent6");
				break;
			case 7:
				m_ajc.CallStatic("onCustEvent7");
				break;
			case 8:
				m_ajc.CallStatic("onCustEvent8");
				break;
			case 9:
				m_ajc.CallStatic("onCustEvent9");
				break;
			case 10:
				m_ajc.CallStatic("onCustEvent10");
				break;
			default:
				break;
		}
	}
}
