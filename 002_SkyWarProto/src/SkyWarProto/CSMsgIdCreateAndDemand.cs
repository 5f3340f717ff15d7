namespace SkyWarProto
{
    /// <summary>
    /// Ids of role creation and of the hero demand requests.
    /// </summary>
    public enum CSMsgId
    {
        CreateRequestID = 3,                    // CSCreateReq, reply 4
        EN_MSGID_DEMAND_NEW_LIST_REQ = 441,     // no body, reply 442 CSDemandNewListRsp
        EN_MSGID_DEMAND_SUBMIT_REQ = 443        // CSDemandSubmitReq, reply 444
    }
}
