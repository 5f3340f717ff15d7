/*
 * Stands in for the SDK where no native bridge is used: every call does nothing except Pay, which
 * answers at once, and GetDeviceID, which returns an empty string.
 */
using UnityEngine;

namespace zenderix.unity3d
{
    class BELNELIODebug : BELNELIO
    {
        public override void CreatRole(string strJson)
        {
            
        }

        public override void EnterGame(string strJosn)
        {
            
        }

        public override void ExitGame()
        {
           
        }

        public override void GameUpdeteLevel(string strJson)
        {
            
        }

        public override void GetGuestUUIDByGuid(string strGuid)
        {
           
        }

        public override void InitSDK(string strPackageName)
        {
           
        }

        public override void Login(string strLoginJson = "")
        {
            
        }

        public override void Logout()
        {
            
        }

        public override void Pay(string strOrder, string strJson, string strCustom, string strParam, string strServerParam = "")
        {
            // Reports the purchase straight back by sending the PayCallBack message with argument
            // "0" through BELNELIOMgr.Instance, so flows that wait for that callback still carry
            // on without any native payment step.
            BELNELIOMgr.Instance.SendMessage("PayCallBack","0");
        }

        public override void PayFinishSuc(string strProductID, string strSerialnumber)
        {
          
        }

        public override string GetDeviceID()
        {
            return "";
        }

        public override void Restore(bool isSandBox)
        {
            
        }

        public override void RestoreProductID(string strProductID)
        {
             
        }
    }
}
