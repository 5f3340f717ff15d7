/*
 * Shows error notices that the server pushes, whatever window is open. RegisterMessageHandlers
 * hooks one handler to message 8 on both the game server and the world map server connections, and
 * it unregisters that pair first. Disable only suppresses the on-screen tip; the error is still
 * logged.
 */
using zenrelin;
using UnityEngine;

/// <summary>
/// 处理可能在任意界面出现的消息
/// </summary>
[RegisterSystemAttribute(typeof(GlobalNetMsgHandler))]
public class GlobalNetMsgHandler : TCoreSystem<GlobalNetMsgHandler>
{
    // 有些界面希望屏蔽任意位置弹出的消息框，可暂时禁用
    private bool m_isEnabled = true;

    public GlobalNetMsgHandler()
    {
    }

    public void Enable()
    {
        Debug.Log("Enable GlobalNetMsgHandler");
        m_isEnabled = true;
    }

    public void Disable()
    {
        Debug.Log("Disable GlobalNetMsgHandler");
        m_isEnabled = false;
    }

    public void RegisterMessageHandlers()
    {
        UnRegisterMessageHandlers();

        // 服务器主动下发错误信息(战斗系统除外)
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(8u, OnReceiveErrorMsg,
            NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(8u, OnReceiveErrorMsg,
            NetConnectionType.WorldMapServer);
    }

    public void UnRegisterMessageHandlers()
    {
        // 服务器主动下发错误信息(战斗系统除外)
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(8u,
            OnReceiveErrorMsg, NetConnectionType.GameServer);
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(8u,
            OnReceiveErrorMsg, NetConnectionType.WorldMapServer);
    }

    private void OnReceiveErrorMsg(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        SkyWarProto.CSNotifyRsp resp = msg.stBody.stNotifyRsp;
        Debug.LogError("Serer Notify Error Code:" + resp.iResult);
        // The result code doubles as a text table key; a code with no text row falls back to
        // showing the raw number.
        ResText cfg = (ResText)TCoreSystem<TableLoader>.Instance.GetEntry<ResTextList>(resp.iResult);

        // This check comes after the lookup, so the disabled path can still log the readable text.
        if (!m_isEnabled)
        {
            Debug.LogError("global msg handler is disabled. receive error text:" + (cfg != null ? cfg.text : resp.iResult.ToString()));
            return;
        }

        if (cfg != null)
        {
            Debug.LogError("Error(" + resp.iResult + "):" + cfg.text);
            TCoreSystem<UISys>.Instance.ShowTip(cfg.text);
        }
        else
        {
            TCoreSystem<UISys>.Instance.ShowTip("Error:" + resp.iResult);
        }
    }
}
