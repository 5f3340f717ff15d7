namespace SkyWarProto
{
    /// <summary>
    /// How a login request identifies the player (CSLoginReq.iType).
    /// </summary>
    public enum ELoginType
    {
        LOGIN_TYPE_BELNELIO = 1     // by SDK token and open id
    }
}
