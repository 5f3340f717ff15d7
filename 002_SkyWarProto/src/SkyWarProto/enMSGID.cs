namespace SkyWarProto
{
    /// <summary>
    /// Ids of the hero star-up and equipment requests; each reply is the id + 1.
    /// </summary>
    public enum enMSGID
    {
        CS_MSGID_HERO_STARUPLEVEL_REQ = 321,
        CS_MSGID_EQUIP_PUTON_REQ = 323,
        CS_MSGID_EQUIP_PUTOFF_REQ = 325,
        CS_MSGID_EQUIP_SWITCHALL_REQ = 327
    }
}
