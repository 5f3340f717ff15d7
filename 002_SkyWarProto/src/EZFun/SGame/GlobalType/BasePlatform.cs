namespace EZFun.SGame.GlobalType
{
    /// <summary>
    /// 游戏平台对应SDK渠道定义
    /// </summary>
    public enum BasePlatform
    {
        general = 0,               // 通用渠道
        sgame_appstore = 1,        // IOS原包渠道
        sgame_googleplay = 2,      // Android原包渠道
        sgame_debug = 4,           // debug渠道
        /// <summary>
        /// Real channels use 0, 1, 2 and 4, and this bound sits well above them.
        /// </summary>
        sgame_max = 99,
    }
}
