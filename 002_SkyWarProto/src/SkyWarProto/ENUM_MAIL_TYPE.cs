namespace SkyWarProto
{
    /// <summary>
    /// Mail type as the mail requests send it.
    /// </summary>
    public enum ENUM_MAIL_TYPE
    {
        MAIL_TYPE_SYSTEM = 1
    }
}
