/*
 * Declares the platform-neutral contract that game code uses to reach a native SDK:
 * initialisation, login and logout, purchases and restoring them, role events, exit, device id and
 * guest-id lookup. Subclasses either forward each call to native code or stub it out, so callers
 * can hold a BELNELIO without knowing the platform. Apart from GetDeviceID every method returns
 * void, so any result has to come back through some other channel than a return value.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace zenderix.unity3d
{
    /// <summary>
    /// Holds no state of its own; each subclass decides where InitSDK keeps its handle, and the
    /// Android subclass needs InitSDK to have run before any other call. Optional parameters such
    /// as strLogin and strServerParam default to an empty string, and the shown overrides repeat
    /// that default.
    /// </summary>
    abstract class BELNELIO
    {
        /// <summary>
        /// 初始化EZSDK
        /// </summary>
        public abstract void InitSDK(string strPackageName);

        /// <summary>
        /// 单服登录
        /// </summary>
        /// <param name="strLogin"></param>
        public abstract void Login(string strLogin = "");

        /// <summary>
        /// 恢复购买 
        /// isSandBox 0:true 1:false
        /// </summary>
        /// <param name="isSandBox"></param>
        public abstract void Restore(bool isSandBox);

        /// <summary>
        /// 恢复购买指定商品
        /// </summary>
        /// <param name="strProductID"></param>
        public abstract void RestoreProductID(string strProductID);

        /// <summary>
        /// 计费接口
        /// </summary>
        /// <param name="strOrder"></param>
        /// <param name="strJson"></param>
        /// <param name="strCustom"></param>
        /// <param name="strParam"></param>
        /// <param name="strServerParam"></param>
        public abstract void Pay(string strOrder, string strJson, string strCustom, string strParam,string strServerParam = "");

        /// <summary>
        /// 完成支付,向渠道通知完成订单
        /// </summary>
        /// <param name="strProductID"></param>
        /// <param name="strSerialnumber"></param>
        public abstract void PayFinishSuc(string strProductID, string strSerialnumber);

        /// <returns>deviceid</returns>
        public abstract string GetDeviceID();

        /// <summary>
        /// 注销
        /// </summary>
        public abstract void Logout();

        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="strJson"></param>
        public abstract void CreatRole(string strJson);

        /// <summary>
        /// 角色进入游戏
        /// </summary>
        /// <param name="strJosn"></param>
        public abstract void EnterGame(string strJosn);

        /// <summary>
        /// 角色升级
        /// </summary>
        /// <param name="strJson"></param>
        public abstract void GameUpdeteLevel(string strJson);

        /// <summary>
        /// 退出游戏
        /// </summary>
        public abstract void ExitGame();

        /// <summary>
        /// 根据 Guid 获得 Uid
        /// </summary>
        /// <param name="strGuid"></param>
        public abstract void GetGuestUUIDByGuid(string strGuid);
    }
}
