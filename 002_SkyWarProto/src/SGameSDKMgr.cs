/*
 * Wraps a payment and login SDK manager as a lazily created singleton. The first access to
 * Instance creates the object and starts the SDK in test mode unless Constants.RELEASE is set. Pay
 * gathers role, server, product and balance fields from several game systems into a dictionary. It
 * hands them to the SDK along with a callback, which logs the result code and reports a purchase
 * to AppsFlyer on success. Restore uses the same test flag.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using zenderix.unity3d;
using zenrelin;

public class SGameSDKMgr
{
	static SGameSDKMgr m_instance;

    TortaDorTokenData m_token;

    public static SGameSDKMgr Instance
    {
        get
        {
            // SDK initialisation runs once, when the single instance is first created.
            if(m_instance == null)
            {
                m_instance = new SGameSDKMgr();
                m_instance.InitZendeRixManager();
            }

            return m_instance;
        }
    }

    public TortaDorTokenData GetToken()
    {
        return m_token;
    }

	public void InitZendeRixManager()
	{
        var isTest = !Constants.RELEASE;
        BELNELIOMgr.Instance.InitBELNELIO(isTest, false);
	}

    /// <summary>
    /// Does nothing; the attribute points callers to LoginMgr.
    /// </summary>
    [Obsolete("please use LoginMgr")]
	public void SDK_Login(Action call_back)
	{
        
	}
	
	public void SDK_ReStore()
	{
        var isTest = !Constants.RELEASE;
        BELNELIOMgr.Instance.Restore(isTest, string.Empty);
	}

    public void Pay(ResDiamond diamond_cfg)
    {
        // A null product config makes Pay return without contacting the SDK.
        if (diamond_cfg == null)
            return;

        // Dictionary.Add throws on a repeated key, so each ePayInfo key must appear only once in
        // this list.
        Dictionary<zenderix.unity3d.ePayInfo, string> pay_ary = new Dictionary<zenderix.unity3d.ePayInfo, string>();
        pay_ary.Add(zenderix.unity3d.ePayInfo.GameName, "Hero Force");
        pay_ary.Add(zenderix.unity3d.ePayInfo.RoleID, TCoreSystem<LoginMgr>.Instance.GetOpenID());
        pay_ary.Add(zenderix.unity3d.ePayInfo.MoneyAmount, diamond_cfg.RMB.ToString());
        pay_ary.Add(zenderix.unity3d.ePayInfo.ServerID, TCoreSystem<GameDataMgr>.Instance.UID.ToString());
        pay_ary.Add(zenderix.unity3d.ePayInfo.iCurServer, TCoreSystem<GameDataMgr>.Instance.Name);
        pay_ary.Add(zenderix.unity3d.ePayInfo.RoleLev, TCoreSystem<RoleSys>.Instance.RoleLevel.ToString());
        pay_ary.Add(zenderix.unity3d.ePayInfo.iPromoteType, string.Empty);
        pay_ary.Add(zenderix.unity3d.ePayInfo.iPayChannel, "1");
        pay_ary.Add(zenderix.unity3d.ePayInfo.iRoleFigure, string.Empty);
        pay_ary.Add(zenderix.unity3d.ePayInfo.Balance, TCoreSystem<BagSys>.Instance.GetItemNumByID(10020).ToString());
        pay_ary.Add(zenderix.unity3d.ePayInfo.ProductName, diamond_cfg.name);
        pay_ary.Add(zenderix.unity3d.ePayInfo.ProductID, diamond_cfg.ProductID);
        pay_ary.Add(zenderix.unity3d.ePayInfo.CallBackUrl, this.GetPayCallbackUrl());
        pay_ary.Add(zenderix.unity3d.ePayInfo.iDiamond, diamond_cfg.diamond.ToString());
        pay_ary.Add(zenderix.unity3d.ePayInfo.TableProductID, diamond_cfg.ID.ToString());
        // The sandbox flag is sent as the text form of a bool, "True" in test builds and "False"
        // in release.
        pay_ary.Add(zenderix.unity3d.ePayInfo.IsSandBox, (!Constants.RELEASE).ToString());
        Debug.Log("call sdk pay");
        BELNELIOMgr.Instance.Pay(diamond_cfg.ID.ToString(), pay_ary, (TortaDorPayData data) =>
        {
            if (data == null)
                Debug.LogError("Pay Call back!!! data == null !!!");
            else
            {
                // Every callback logs its code at error level, but only Result_Success triggers
                // the AppsFlyer purchase event with the product's RMB amount.
                Debug.LogError("Pay Call back!!! code = " + data.m_eErrorCode);

                if(data.m_eErrorCode == eResultInfo.Result_Success)
                {
                    AppsFlyerMgr.AFPurchaseEvent(diamond_cfg.RMB.ToString(), "1");
                }
            }
        }, string.Empty, string.Empty);
    }

    string GetPayCallbackUrl()
    {
        string ip = TCoreSystem<GameDataMgr>.Instance.IP;
        string url = Constants.TEST_PAY_CALLBACK_URL;
        // Every {ip} placeholder in the template is replaced with the server IP held by
        // GameDataMgr.
        string callback_url = url.Replace("{ip}", ip);
        Debug.LogError("pay callback url:" + callback_url);
        return callback_url;
    }
}
