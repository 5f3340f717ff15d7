namespace SkyWarProto
{
    /// <summary>
    /// Message ids named after the body member they select: equipment making and the role's
    /// auction info.
    /// </summary>
    public enum CSMsgBodyChoice
    {
        _CSEQUIPMAKEREQ = 251,
        _CSEQUIPMAKERSP = 252,
        _CSIMMAKEREQ = 253,
        _CSREFRESHMAKERREQ = 255,
        _CSCANCELMAKEREQ = 257,
        _CSCANCELMAKERSP = 258,
        _CSEQUIPGETCOMPLETEREQ = 259,
        _CSEQUIPGETCOMPLETERSP = 260,
        _CSEQUIPMAKEUNLOCKREQ = 261,
        _CSUPDATABUILDINGRSP = 264,             // push: CSUpDataBuildingRsp
        _CSAUCTIONROLEINFOREQ = 713             // no body, reply 714 CSAuctionRoleInfoRsp
    }
}
