/*
 * Runs a login round trip as an integration test. Start registers the login-response handler,
 * stores the uid in GameDataMgr and sends a login request to the game server. OnLoginRsp then
 * passes or fails the test from the result code.
 */
using System;
using UnityEngine;
using SkyWarProto;

public class LoginTest : MonoBehaviour
{
	// Use this for initialization
	void Start() 
	{
		var ns = TCoreSystem<NetworkSys>.Instance;
		// The handler is registered before the request is sent, so the reply has a handler waiting
		// when it arrives.
		ns.RegisterMsgHandler((uint)MSG.MSG_LOGIN_RSP, OnLoginRsp, NetConnectionType.GameServer);
		UInt32 uid = 963963;
		// Storing the uid here lets other code, such as MessageInfo.IsSelf, compare senders
		// against it.
		TCoreSystem<GameDataMgr>.Instance.UID = uid;
		var msg = ns.BuildCSMsg((int)CSMsgCmd.CMD_LOGIN);
		msg.stHead.uiUid = uid;
		msg.stBody.stLoginReq.szToken = "tester";
		ns.SendCSMsg(msg, NetConnectionType.GameServer);
	}
	
	void OnLoginRsp(CSMsgResult r, CSMsg msg)
	{
		var rsp = msg.stBody.stLoginRsp;
		// A result of 0 counts as success; any other code fails the test and is shown in the
		// message.
		if (rsp.nResult == 0)
		{
			IntegrationTest.Pass(gameObject);
		}
		else
		{
			IntegrationTest.Fail(gameObject, "errcode:" + rsp.nResult);
		}
	}
}
