/*
 * Forwards each SDK call to a static method of one Java class, chosen by the package name passed
 * to the constructor, through Unity's AndroidJavaClass bridge. Arguments cross as strings, so
 * Restore turns its boolean into text. GetDeviceID alone skips that class and asks the Android
 * telephony service directly.
 */
using UnityEngine;
using LitJson;
using System;

namespace zenderix.unity3d
{
    class BELNELIOAndroid : BELNELIO
    {
        /// <summary>
        /// Static, so every instance shares one Java class handle and the latest InitSDK wins;
        /// until one has run it is null and every forwarding call throws NullReferenceException.
        /// </summary>
        private static AndroidJavaClass m_ajc = null;

        public BELNELIOAndroid(string strPackageName)
        {
            InitSDK(strPackageName);
        }

        public override void InitSDK(string strPackageName)
        {
            m_ajc = new AndroidJavaClass(strPackageName);
        }

        public override void Login(string strLogin = "")
        {
            m_ajc.CallStatic("Login",strLogin);
        }

        public override void Restore(bool isSandBox)
        {
            // bool.ToString yields "True" or "False", so the Java side receives that text rather
            // than a Java boolean.
            m_ajc.CallStatic("Restore",isSandBox.ToString());
        }

        public override void RestoreProductID(string strProductID)
        {
            m_ajc.CallStatic("RestoreProductID", strProductID);
        }

        public override void Pay(string strOrder, string strJson,string strCustom,string strParam, string strServerParam = "")
        {
            m_ajc.CallStatic("Pay",strOrder, strJson, strCustom, strParam, strServerParam);
        }

        public override void PayFinishSuc(string strProductID, string strSerialnumber)
        {
            m_ajc.CallStatic("PayFinishSuc", strProductID, strSerialnumber);
        }

        public override string GetDeviceID()
        {
            string oDeviceID = "";
            // Gets the current activity from UnityPlayer, reads the TELEPHONY_SERVICE constant
            // from Context and calls getDeviceId on that service; nothing is cached, so each call
            // repeats all these lookups.
            AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
            string str = context.GetStatic<string>("TELEPHONY_SERVICE");
            AndroidJavaObject TelephonyMgr = currentActivity.Call<AndroidJavaObject>("getSystemService", str);
            oDeviceID = TelephonyMgr.Call<string>("getDeviceId");
            return oDeviceID;
        }

        public override void Logout()
        {
           m_ajc.CallStatic("Logout");                                              
        }

        public override void CreatRole(string strJson)
        {
            m_ajc.CallStatic("CreatRole", strJson);
        }

        public override void EnterGame(string strJson)
        {
            m_ajc.CallStatic("EnterGame", strJson);
        }

        public override void GameUpdeteLevel(string strJson)
        {
            // The Java method called is named GameUpdateLevel, spelled differently from this C#
            // override.
            m_ajc.CallStatic("GameUpdateLevel", strJson);
        }

        public override void ExitGame()
        {
            m_ajc.CallStatic("ExitGame");
        }

        public override void GetGuestUUIDByGuid(string Guid)
        {
            m_ajc.CallStatic("GetGuestUUIDByGuid", Guid);
        }
    }
}
