namespace zenderix.unity3d
{
    #region 常量
    #region 返回错误码
    //返回错误码

    public enum eResultInfo
    {
        Result_Success,//成功返回码，订单信息返回成功都会出现这个
        Result_Fail,// 订单信息返回失败
        Result_Login_SDK_Fail,//登录失败
        Result_SDK_Param,//参数错误，必须先预定义参数
        Result_SDK_Timeout,//请求超时
        Result_SDK_Server_Fail,//服务器返回错误
        Result_Create_Order_Fail,//创建订单失败
        Result_Pay_Cancel, //支付取消
        Result_Pay_Server_Fail,
        Result_GameCenter_Fail,//登录appleGameCenter失败
        Result_Account_Has_Bind,//帐号已被其他帐号绑定
    }

    #endregion

    #region 登录信息
    public enum eLoginInfo
    {

        Login_Type,//登录接口标识

    }

    #endregion

    #region 角色扩展字段
    //角色扩展字段
    public enum eExtInfo
    {
        GameName,
        OpenID,                 // 平台openId
        RoleID,                 // 角色ID
        RoleName,               // 角色名称
        RoleLev,                // 角色等级
        ServerID,               // 分区ID
        ZoneID,
        ZoneName,
        Balance,                // 角色余额
        VipLev,                 // 角色VIP等级
        PartyName,              // 工会名称
        CreatRoleTimes,
    }
    #endregion

    #region 支付信息
    //支付扩展字段
    public enum ePayInfo
    {
        GameName,
        OpenID,                 // 平台openId
        /// <summary>
        /// Amount in yuan, with 0.1 precision, matching the product price.
        /// </summary>
        MoneyAmount,            //充值额度，单位为元,必须精确到0.1元(与支付的商品价格一致)
        RoleID,                 // 角色ID
        RoleName,               // 角色名称
        RoleLev,                // 角色等级
        ServerID,               // 分区ID
        ZoneID,
        PartyName,              // 工会名称
        Balance,                // 角色余额
        ProductName,
        ProductID,//产品ID
        TableProductID,
        ProductNum,//产品数量
        CallBackUrl,//支付成功或失败回调接口
        VipLev,                 // 角色VIP等级
        IsSandBox,              // 是否是沙盒环境 true代表沙盒   
        // Fields the game sends that have no name above; Pay passes every key on as JSON.
        iCurServer,
        iPromoteType,
        iPayChannel,
        iRoleFigure,
        iDiamond,
    }
    #endregion

    #endregion


    /// <summary>
    /// Values index BELNELIOPlatform's name array one to one; platform_end has no name.
    /// </summary>
    public enum ePlatformChannel
    {
        auto,
        guest,
        google,
        facebook,
        gamecenter,
        yyb,
        debug,
        platform_end,
    }

    /// <summary>
    /// The explicit values start at 1; GetCurHttpInfoByType gives any unmapped value an empty path.
    /// </summary>
    internal enum HttpType
    {
        m_nLogin = 1,
        m_nCreateOrder = 2,
        m_nPayInfo = 3,
        m_nBind = 4,
        m_unBind = 5,
        m_productid = 6,
        m_productlist = 7,
    }

    /// <summary>
    /// Config_Max is a bound only; GetGameDataConfigByType returns an empty string for it.
    /// </summary>
    internal enum GameDataConfig
    {
        eGameID = 0,//游戏ID
        eType = 1,//类型
        ePackageName = 2,
        eHttps = 3,
        eHttps_Debug = 4,
        eLoginChannel = 5,
        ePayChannel = 6,
        Config_Max,
    }
}
