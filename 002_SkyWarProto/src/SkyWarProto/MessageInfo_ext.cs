/*
 * Marks a message as the player's own when the sender uid equals the uid stored in GameDataMgr.
 */
namespace SkyWarProto
{
	public static class MessageInfo_ext
	{
		public static bool IsSelf(this MessageInfo info)
		{
			return info.stSenderInfo.uiUid == TCoreSystem<GameDataMgr>.Instance.UID;
		}
	}
}
