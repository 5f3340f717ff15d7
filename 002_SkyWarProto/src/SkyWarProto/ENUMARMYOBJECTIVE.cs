namespace SkyWarProto
{
    /// <summary>
    /// What a world-map army is doing.
    /// </summary>
    public enum ENUMARMYOBJECTIVE
    {
        EARMYOBJECTIVE_NULL = 0,        // at home in its city
        EARMYOBJECTIVE_ATTACK = 1,
        EARMYOBJECTIVE_RECALL = 2,
        EARMYOBJECTIVE_ATTACKMINING = 3,
        EARMYOBJECTIVE_MINEING = 4,
        EARMYOBJECTIVE_RECALLMINE = 5
    }
}
