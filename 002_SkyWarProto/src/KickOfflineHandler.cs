/*
 * Shows a quit prompt when the server sends message 10 on either the game-server or the
 * world-map-server connection. Nothing is handled until RegisterMessageHandlers runs; it removes
 * this handler from both connections and then adds it back. UnRegisterMessageHandlers removes it
 * from both again.
 */
using UnityEngine;

/// <summary>
/// 系统，处理被踢掉线的协议消息管理器
/// </summary>
[RegisterSystem(typeof(KickOfflineHandler))]
public class KickOfflineHandler : TCoreSystem<KickOfflineHandler>
{
    public KickOfflineHandler()
    {
    }

    public void RegisterMessageHandlers()
    {
        // 注意顺序
        UnRegisterMessageHandlers();
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(10u, OnReceiveOfflineMsg, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(10u, OnReceiveOfflineMsg, NetConnectionType.WorldMapServer);
    }

    public void UnRegisterMessageHandlers()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(10u, OnReceiveOfflineMsg, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(10u, OnReceiveOfflineMsg, NetConnectionType.WorldMapServer);
    }



    private void OnReceiveOfflineMsg(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        // The confirm window shows text entry 19, and its confirm action quits the application; no
        // cancel action is passed.
        TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(19), () => { Application.Quit(); }, null,"Common/confirm_ui_window_ok_only",true);
    }

}
