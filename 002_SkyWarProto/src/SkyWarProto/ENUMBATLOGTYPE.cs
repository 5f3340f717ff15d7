namespace SkyWarProto
{
    /// <summary>
    /// Kind of a battle order (BatOrder.ceLogType): it names the list the order's index points
    /// into.
    /// </summary>
    public enum ENUMBATLOGTYPE
    {
        EBATLOGTYPE_ROUND = 1,          // astround
        EBATLOGTYPE_HeroAction = 2,     // astheroAction
        EBATLOGTYPE_BuffTigger = 3,     // astbuffTigger
        EBATLOGTYPE_BuffRemove = 4      // astbuffRemove
    }
}
