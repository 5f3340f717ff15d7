/// <summary>
/// Message ids under the command names, numbered as in SkyWarProto's id enums. Global,
/// as its callers do not import SkyWarProto.
/// </summary>
public enum CSMsgCmd
{
    CMD_LOGIN = (int)SkyWarProto.ECSMsgType.CS_MSG_LOGIN,
    CS_UPDATEOBJ_HEROINFO_RSP = 171,    // push: CSUpdateObjHeroInfoRsp
    CS_HERO_RECRUIT_INFO_REQ = 331,     // no body, reply 332 CSHeroRecruitInfoRsp
    CS_HERO_RECRUIT_LIST_REQ = 333,     // CSHeroRecruitListReq, reply 334
    CS_HERO_RECRUIT_REQ = 335           // CSHeroRecruitReq, reply 336
}
