namespace SkyWarProto
{
    /// <summary>
    /// Message ids of role, rpc and building messages. Constants rather than an enum, because
    /// callers pass them uncast as a ushort id.
    /// </summary>
    public static class CSMsgID
    {
        public const ushort CSMsgID_UpdateObjRoleNotif = 172;          // push: CSUpdateObjRoleRsp
        public const ushort CSMsgID_RpcNotify = 180;                   // push: CSRpcNotifyRsp
        public const ushort CS_MSGID_BUILDINGUPLEVEL_REQ = 201;
        public const ushort CS_MSGID_CANCELUPLEVEL_REQ = 203;
        public const ushort CS_WORLD_MSGID_IM_UP_LEVEL_REQ = 205;
        public const ushort CS_MSGID_BUILDINGUPLEVELCOMPLETE_REQ = 207;
        public const ushort CS_MSGID_BUILDINGUPLEVELCOMPLETE_RSP = 208;
        public const ushort CS_MSGID_BUILDINGBUILD_REQ = 211;          // MainLandSys: CSBuildingBuildReq, reply 212
        public const ushort CS_MSGID_BUILDINGMOVE_REQ = 213;           // MainLandSys: CSBuildingMoveReq, reply 214
        public const ushort CSMsgID_ChangeHeadID_NW_C2S = 467;         // world map: CSBMChangeHeadIdNC2S
    }
}
