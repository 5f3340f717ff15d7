/*
 * Gives each named game event a fixed integer code, from none at 0 to openani_finish at 32 with no
 * gaps. The codes cover login and startup steps, purchases, card draws, build and craft timers,
 * trades and map connection. Because each value is written out, moving a name keeps its number.
 */
namespace SGame
{
    public enum AppsFlyerEvent
    {
        /// <summary>
        /// Being 0, none is what an unset field of this type holds.
        /// </summary>
        none = 0,
        login = 1,
        revenue = 2,
        levelup = 3,
        stage = 4,
        tutorial_complete = 5,
        bind_FB = 6,
        bind_GP = 7,
        // 购买6元礼包
        sale_first = 8,
        // 金币抽卡(黄金转盘)
        gacha_gold = 9,
        // 钻石抽卡(铂金转盘)
        gacha_gem = 10,
        seekpurchase = 11,
        task = 12,
        // 下单（商店服装,外卖买东西，CD加速，领取装备，升级装备）
        order = 13,
        plunder = 14,
        CD_build = 15,
        CD_craft = 16,
        // 升级装备，
        craft = 17,
        // 出售
        trade_sell = 18,
        // 购买
        trade_buy = 19,
        patrol = 20,
        // 前往大地图
        map = 21,
        /// <summary>
        /// Request code 22 is followed by its success code 23 and failure code 24.
        /// </summary>
        login_fetch_update_cfg	   = 22,
        // 成功获取更新配置
        login_fetch_update_cfg_succ  = 23,
        // 获取更新配置失败
        login_fetch_update_cfg_fail   = 24,
        // 登录进入主界面
        enter_mainland	       = 25,
        // 登录完成（从连接Auth开始计时）
        login_finish				= 26,
        // 加载场景
        gamestart            = 27,
        // 游戏创建socket
        creat_map_connect           = 28,
        // socket连接成功
        map_connect_success         = 29,
        // socket连接失败
        map_connect_fail             = 30,
        //  开场动画 开始
	    openani_begin        = 31,
        // 开场动画 结束
	    openani_finish           = 32,
    }
}
