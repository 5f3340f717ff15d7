namespace SkyWarProto
{
    /// <summary>
    /// Kind of a buff effect (the type of a ResBuff effect).
    /// </summary>
    public enum ENUMEFFECTTYPE
    {
        EEFFECTTYPE_HURT = 1,
        EEFFECTTYPE_TREATMENT = 2,
        EEFFECTTYPE_AttPer = 3,
        EEFFECTTYPE_SPREAD = 4
    }
}
