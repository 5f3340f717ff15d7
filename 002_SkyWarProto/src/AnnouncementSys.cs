/*
 * Caches the login announcement sent by the game server and shows it at most once per login.
 * Initialize registers OnRecvAnnouncementData for the announcement response, and a successful
 * response stores the announcement in m_data. TryPopAnnouncement opens the notice window with that
 * data, and Reset re-arms the one-time flag and drops the cached data.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using SkyWarProto;
using DG.Tweening;
using System.Security.Cryptography;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

[RegisterSystem(typeof(AnnouncementSys))]
public class AnnouncementSys : TCoreSystem<AnnouncementSys>, IInitializeable
{
    private Announcement m_data;
    private bool m_recent_login = true;
	public void Initialize()
	{
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler((uint)CSMSGID.CS_MSGID_LOGIN_ANNOUNCEMENT_RSP, OnRecvAnnouncementData, NetConnectionType.GameServer);
    }
    

	public void UnInitialize()
	{
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler((uint)CSMSGID.CS_MSGID_LOGIN_ANNOUNCEMENT_RSP, OnRecvAnnouncementData, NetConnectionType.GameServer);
    }
    public override void Reset()
    {
        base.Reset();
        m_recent_login = true;
        m_data = null;
    }
    private void OnRecvAnnouncementData(CSMsgResult result, CSMsg msg)
    {
        // Failed responses leave any previously stored announcement in place.
        if (result == CSMsgResult.Success)
        {
            m_data = msg.stBody.stLoginAnnouncementRsp.stAnnouncement;
        }
        else
        {
            return;
        }
    }
    public void TryPopAnnouncement()
    {
        // The flag is cleared before the null check, so a call made before the response arrives
        // uses up the single pop, and nothing is shown until Reset.
        if (m_recent_login)
        {
            m_recent_login = false;
        }
        else
        {
            return;
        }
        if (m_data == null)
        {
            return;
        }
        TCoreSystem<UISys>.Instance.OpenWindow("setting/notice_ui_window", true, UILayer.Invalid, new object[] { m_data });
    }
}
