/*
 * Stores ResOutputInfo models under the Production driven data type.
 */
using ProtoBuf;

[RegisterDrivenDataMgr(DrivenDataType.Production)]
public class ResOutputMgr : DrivenDataMgr<ResOutputInfo>
{

}
