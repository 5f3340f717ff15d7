namespace SkyWarProto
{
    /// <summary>
    /// Id of the announcement list pushed at login.
    /// </summary>
    public enum CSMSGID
    {
        CS_MSGID_LOGIN_ANNOUNCEMENT_RSP = 21
    }
}
