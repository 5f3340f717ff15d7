/*
 * Maps integer keys to callbacks and runs the matching one when the game server sends an RPC
 * notify message carrying that key. Initialize registers the message handler. Callers register one
 * call per key and must remove it themselves, because a call stays registered after it runs.
 */
using System.Collections.Generic;
using UnityEngine;

[RegisterSystem(typeof(RpcSystem))]
public class RpcSystem : TCoreSystem<RpcSystem>, IInitializeable {
    Dictionary<int, IRpcCall> m_rpcDict = new Dictionary<int, IRpcCall> ();

    public void Initialize ()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler ((uint)SkyWarProto.CSMsgID.CSMsgID_RpcNotify, OnRpcCallNotify, NetConnectionType.GameServer);
    }

    public void UnInitialize ()
    {
    }

    void OnRpcCallNotify (CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        int key = msg.stBody.stRpcNotifyRsp.iKey;

        IRpcCall call = null;
        // Keys with no registered call are ignored.
        m_rpcDict.TryGetValue (key, out call);
        if (call != null) {
            call.Invoke ();
        }
    }

    #region public api
    public void RegisterRpcCall (int id, IRpcCall rpcCall)
    {
        // A second registration for the same id is logged and dropped, and the first call stays.
        if (m_rpcDict.ContainsKey (id)) {
            Debug.LogError ("rpc call registered.");
            return;
        }

        m_rpcDict.Add (id, rpcCall);
    }

    public void UnRegisterRpcCall (int id)
    {
        m_rpcDict.Remove (id);
    }
    #endregion

}

/// <summary>
/// Wraps a parameterless delegate as an IRpcCall; with a null handler, Invoke does nothing.
/// </summary>
public class SimpleRpcCall : IRpcCall {
    public delegate void SimpleRpcCallHandler ();

    SimpleRpcCallHandler m_call;

    public SimpleRpcCall (SimpleRpcCallHandler handler)
    {
        m_call = handler;
    }

    public void Invoke ()
    {
        if (m_call != null) {
            m_call ();
        }
    }
}
