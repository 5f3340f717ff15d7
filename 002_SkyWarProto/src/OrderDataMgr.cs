/*
 * Stores Order models under the BuildingOrder driven data type.
 */
using SkyWarProto;

[RegisterDrivenDataMgr(DrivenDataType.BuildingOrder)]
public class OrderDataMgr : DrivenDataMgr<Order>
{
}
