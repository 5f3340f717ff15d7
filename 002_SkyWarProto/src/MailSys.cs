using UnityEngine;
using System;
using System.Collections.Generic;
using zenrelin;
using SkyWarProto;
using UnityEngine.UI;

[RegisterSystemAttribute(typeof(MailSys))]
public class MailSys : TCoreSystem<MailSys>, IInitializeable
{
    private int m_system_start_index;
    private int m_report_start_index;

    private int m_curMailType;

    private bool _m_none_showed_change = false;

    public int m_report_unread_num;
    public int m_system_unread_num;

    private bool m_requested_unread_num;

    private List<SkyWarProto.CSMailBriefInfo> m_system_mails = new List<CSMailBriefInfo>();
    private List<SkyWarProto.CSMailBriefInfo> m_report_mails = new List<CSMailBriefInfo>();
    private List<uint> m_mailIndexs= new List<uint>();

    public void Initialize()
    {
        TCoreSystem<NetworkSys>.Instance.RegisterMsgHandler(421, OnRecvNewMsg, NetConnectionType.GameServer);
    }

    public void UnInitialize()
    {
        TCoreSystem<NetworkSys>.Instance.UnRegisterMsgHandler(421, OnRecvNewMsg, NetConnectionType.GameServer);
    }

    public override void Reset()
    {
        m_system_mails.Clear();
        m_report_mails.Clear();
        m_report_unread_num = 0;
        m_system_unread_num = 0;
        // The next role's lists and counts are asked again from the start.
        m_mailIndexs.Clear();
        m_system_start_index = m_report_start_index = 0;
        m_requested_unread_num = false;
    }

    public List<SkyWarProto.CSMailBriefInfo> GetMails(int mail_type)
    {
        m_curMailType = mail_type;
        if (mail_type == 2) return m_report_mails;

        return m_system_mails;
    }

    private void RestoreMailBriefs(int mail_type, int page, List<SkyWarProto.CSMailBriefInfo> list)
    {
        List<SkyWarProto.CSMailBriefInfo> mail_briefs = GetMails(mail_type);
        for (int i=0; i<list.Count; i++) {
            if(m_mailIndexs.Contains(list[i].uimail_id)){
                continue;
            }
            m_mailIndexs.Add(list[i].uimail_id);
            mail_briefs.Add (list [i]);
            if (mail_type == 2) {
                m_report_start_index++;
            } else {
                m_system_start_index++;
            }
        }
    }

    private int GetStartIndex(int mail_type)
    {
        if (mail_type == 2) return m_report_start_index;
            
        return m_system_start_index;
    }

    public void GetNewMailList(int mail_type, Action<List<SkyWarProto.CSMailBriefInfo>> callback)
    {
        int start_index = GetStartIndex(mail_type);
        SendGetMails ((uint)mail_type, (uint)start_index, () => {
            callback(GetMails(mail_type));
        });
    }

    public void TryGetMailList(int mail_type, Action<List<SkyWarProto.CSMailBriefInfo>> callback)
    {
        int start_index = GetStartIndex(mail_type);
        if (start_index == 0) {
            SendGetMails ((uint)mail_type, (uint)start_index, () => {
                callback(GetMails(mail_type));
            });
            return;
        }
        SafeGetMails (mail_type, () => {
            callback(GetMails(mail_type));
        });
       
    }

    public void SafeGetMails(int mail_type, Action callback)
    {
        if (mail_type == 2) {
            if (m_report_mails.Count <= 0) {
                SendGetMails ((uint)mail_type, (uint)m_report_start_index, callback);
            } else {
                callback ();
            }
        }
        if (mail_type == 1) {
            if (m_system_mails.Count <= 0) {
                SendGetMails ((uint)mail_type, (uint)m_system_start_index, callback);
            } else {
                callback ();
            }
        }
    }

    private void OpenMailWindow()
    {
            TCoreSystem<UISys>.Instance.OpenWindow("mail/mail_ui_window",  true, UILayer.Dynamic, m_system_mails);
    }

    private void SendGetMails(uint type, uint startIndex, Action callback)
    {
        SkyWarProto.CSMsg req_msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(422);
        req_msg.stBody.stMailListReq.uitype = type;
        req_msg.stBody.stMailListReq.uistart = startIndex;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req_msg, (CSMsgResult result, CSMsg recv_msg) => {

            if (result == CSMsgResult.Success) {
                if (recv_msg != null && recv_msg.stBody != null &&
                    recv_msg.stBody.stMailListRsp != null && recv_msg.stBody.stMailListRsp.astbrief != null) {

                    RestoreMailBriefs((int)type, (int)startIndex, GameUtils.Clone<CSMailBriefInfo>(recv_msg.stBody.stMailListRsp.astbrief));
                    if (callback != null) {
                        callback ();
                    }
                }
            }
        },this , NetConnectionType.GameServer);
    }

    public bool m_none_showed_change{
        get {
            bool temp_show_mail_hint = _m_none_showed_change;
            if (_m_none_showed_change == true) _m_none_showed_change = false; 
            return temp_show_mail_hint;
        }
    }

    public int m_unread_count
    {
        get {
            return m_report_unread_num + m_system_unread_num;
        }
    }

    public void SendGetUnreadMailCount(Action<int> callback)
    {
        if (m_requested_unread_num) {
            callback (m_unread_count);
            return;
        }

        SkyWarProto.CSMsg req_msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(426);
        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req_msg, (CSMsgResult result, CSMsg recv_msg) => {

            if (result == CSMsgResult.Success) {
                if (recv_msg != null &&
                    recv_msg.stBody != null && recv_msg.stBody.stMailUnreadNumRsp != null) {
                    m_requested_unread_num = true;
                    m_report_unread_num = recv_msg.stBody.stMailUnreadNumRsp.ireport_num;
                    m_system_unread_num = recv_msg.stBody.stMailUnreadNumRsp.isystem_num;

                }
            }
            callback (m_unread_count);
        },this , NetConnectionType.GameServer);
    }

    private void SetMailReaded(SkyWarProto.CSMailBriefInfo brief, SkyWarProto.CSMailInfo detail)
    {
        uint lastRead = brief.uiisreaded;
        brief.uiisreaded = 1;

        if (lastRead == 0) { //之前是未读，更新未读数
            if(detail.astrewarditems ==null || detail.astrewarditems.Count<=0){//没有附件, 更新角标
                if (brief.uitype == 1) {
                    m_system_unread_num--;
                } else {
                    m_report_unread_num --;
                }
                _m_none_showed_change = true;

                RefreshMailUnreadNumEvent unreadNumEvent = GameEvents.Get<RefreshMailUnreadNumEvent>();
                TCoreSystem<EventSys>.Instance.Publish(unreadNumEvent);
            }
        }
    }

    private void SetMailExtracted(SkyWarProto.CSMailBriefInfo brief)
    {
        uint lastExtract = brief.uiisextracted;
        brief.uiisextracted = 1;

        if (lastExtract == 0) { //之前未领取，更新未读数
            if (brief.uitype == 1) {
                m_system_unread_num--;
            } else {
                m_report_unread_num --;
            }

            _m_none_showed_change = true;

            RefreshMailUnreadNumEvent unreadNumEvent = GameEvents.Get<RefreshMailUnreadNumEvent>();
            TCoreSystem<EventSys>.Instance.Publish(unreadNumEvent);
        }
    }

    public void TryOpenMailDetailWindow(SkyWarProto.CSMailBriefInfo brief, Action cb = null)
    {
        SkyWarProto.CSMsg req_msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(428);
        req_msg.stBody.stMailDetailReq.uimail_id = brief.uimail_id;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req_msg, (CSMsgResult result, CSMsg recv_msg) => {
            if (result == CSMsgResult.Success) {
                if (recv_msg != null && recv_msg.stBody != null &&
                    recv_msg.stBody.stMailDetailRsp != null && recv_msg.stBody.stMailDetailRsp.stmail != null) {
                    SetMailReaded(brief, recv_msg.stBody.stMailDetailRsp.stmail);
                    if (cb != null) {
                        cb ();
                    }

                    if (m_curMailType == 1) {
                        TCoreSystem<UISys>.Instance.OpenWindow ("mail/mail_detail_window", true, UILayer.Dynamic, brief, recv_msg.stBody.stMailDetailRsp.stmail);
                    } else {
                        SkyWarProto.BattleLogSnapshoot bls = new SkyWarProto.BattleLogSnapshoot();
                        if (bls.DecompressBattleLog(recv_msg.stBody.stMailDetailRsp.stmail.acdata)) {
                            TCoreSystem<UISys>.Instance.OpenWindow("zhandou/fight_record_window", true, UILayer.Dynamic, bls);
                        }

                    }
                }
            }
        },this , NetConnectionType.GameServer);
    }



    public void SendPickItems(SkyWarProto.CSMailBriefInfo brief, Action callback)
    {
        SkyWarProto.CSMsg req_msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(424);
        req_msg.stBody.stMailExtractReq.uimail_id = brief.uimail_id;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req_msg, (CSMsgResult result, CSMsg recv_msg) => {
            if (result == CSMsgResult.Success) {
                //根据当前标记进行刷新。
                SetMailExtracted(brief);
                if (callback != null) callback();
            }
        },this , NetConnectionType.GameServer);	
    }

    public void SendTagAll(uint type, Action callback)
    {
        SkyWarProto.CSMsg req_msg = TCoreSystem<NetworkSys>.Instance.BuildCSMsg(430);
        req_msg.stBody.stMailTagAllReq.uitype = type;

        TCoreSystem<NetworkSys>.Instance.SendCSMsgWithCallback(req_msg, (CSMsgResult result, CSMsg recv_msg) => {
            if (result == CSMsgResult.Success) {
                if (type == 1) {
                    for (int i = 0; i < m_system_mails.Count; i++) {
                        m_system_mails.ForEach((info) => {
                            info.uiisreaded = 1;
                            info.uiisextracted = 1;
                        });
                    }
                } else {
                    for (int i = 0; i < m_report_mails.Count; i++) {
                        m_report_mails.ForEach((info) => {
                            info.uiisreaded = 1;
                            info.uiisextracted = 1;
                        });
                    }
                }

                // The counts changed on the server: the next unread count request asks it again.
                m_requested_unread_num = false;
                if (callback != null) callback();
            }
        },this , NetConnectionType.GameServer);
    }

    private void OnRecvNewMsg(CSMsgResult result, CSMsg recv_msg)
    {
        if (result == CSMsgResult.Success) {
            if (recv_msg != null && recv_msg.stBody != null &&
                recv_msg.stBody.stMailNewRsp != null && recv_msg.stBody.stMailNewRsp.stbrief != null) {

                if (recv_msg.stBody.stMailNewRsp.stbrief.uitype == 2) {
                    m_report_unread_num++;
                    m_report_start_index++;
                    m_report_mails.Add ((CSMailBriefInfo)recv_msg.stBody.stMailNewRsp.stbrief.Clone ());
                } else {
                    m_system_unread_num++;
                    m_system_start_index++;
                    m_system_mails.Add ((CSMailBriefInfo)recv_msg.stBody.stMailNewRsp.stbrief.Clone ());
                }
                RefreshMailUnreadNumEvent unreadNumEvent = GameEvents.Get<RefreshMailUnreadNumEvent>();
                TCoreSystem<EventSys>.Instance.Publish(unreadNumEvent);
            }
        }
    }

}
