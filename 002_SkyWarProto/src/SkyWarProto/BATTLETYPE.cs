namespace SkyWarProto
{
    /// <summary>
    /// Kind of battle (BattleMgrSnapshoot.cbatType).
    /// </summary>
    public enum BATTLETYPE
    {
        EBATTLETYPE_TRAIN = 1
    }
}
