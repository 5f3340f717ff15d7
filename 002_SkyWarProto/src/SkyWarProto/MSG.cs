namespace SkyWarProto
{
    /// <summary>
    /// Ids of the login reply and of the role data the server pushes after it; the enter-game
    /// push comes last and carries no body.
    /// </summary>
    public enum MSG
    {
        MSG_LOGIN_RSP = 2,
        MSG_LOGIN_ACTOR_RSP = 11,
        MSG_LOGIN_MAP_BUILD_MGR_RSP = 12,
        MSG_LOGIN_BUILDING_MAKEINFO_MGR_RSP = 13,
        MSG_LOGIN_BACKPACKET_MGR_RSP = 14,
        MSG_LOGIN_EQUIP_MAKEINFO_MGR_RSP = 15,
        MSG_LOGIN_HERO_INFO = 16,
        MSG_LOGIN_TROOPS_MGR_RSP = 17,
        MSG_LOGIN_ORDERLIST_RSP = 18,
        MSG_LOGIN_DEMANDS_RSP = 19,
        MSG_LOGIN_ENTER_GAME_RSP = 20
    }
}
