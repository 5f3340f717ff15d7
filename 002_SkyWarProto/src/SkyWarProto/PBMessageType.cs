namespace SkyWarProto
{
    /// <summary>
    /// Message ids passed uncast as a ushort id, hence constants.
    /// </summary>
    public static class PBMessageType
    {
        public const ushort RESOURCE_GET = 131;    // CSResourceGetReq, reply 132
        public const ushort REFRESH_MAKE_INFO = (ushort)CSMsgBodyChoice._CSREFRESHMAKERREQ;
    }
}
