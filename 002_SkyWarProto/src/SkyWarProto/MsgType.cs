namespace SkyWarProto
{
    /// <summary>
    /// Id of the world-map enter message (CSEnterBigMapNC2S).
    /// </summary>
    public enum MsgType
    {
        MSGTYPE_CS_ENTERBIGMAP_NC = 465
    }
}
