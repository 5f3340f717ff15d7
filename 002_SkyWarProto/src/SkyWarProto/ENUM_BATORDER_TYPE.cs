namespace SkyWarProto
{
    /// <summary>
    /// The order that starts a new round; its index is the round's number.
    /// </summary>
    public enum ENUM_BATORDER_TYPE
    {
        ENUM_BATORDER_TYPE_NEXTROUND = (int)ENUMBATLOGTYPE.EBATLOGTYPE_ROUND
    }
}
