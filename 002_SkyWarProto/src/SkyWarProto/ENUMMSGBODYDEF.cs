namespace SkyWarProto
{
    /// <summary>
    /// Body ids under their definition names.
    /// </summary>
    public enum ENUMMSGBODYDEF
    {
        rspUpDataBuilding = (int)CSMsgBodyChoice._CSUPDATABUILDINGRSP
    }
}
