namespace SkyWarProto
{
    /// <summary>
    /// Ids of the role properties the server updates.
    /// </summary>
    public enum ENUMPROPERTY
    {
        EPRO_ROLE_LEVEL = 1,
        EPRO_ROLE_EXP = 2,
        EPRO_ROLE_COMPLETEGATEID = 3
    }
}
