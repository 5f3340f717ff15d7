/*
 * Fills one mail list cell from a brief mail record. SetData stores the record and builds either
 * the system mail layout or the battle report layout, chosen by uitype: 1 builds the system layout
 * and 2 the battle layout, while any other value changes nothing. Clicking opens the detail window
 * and rebuilds the cell when that window calls back, so changed read or attachment flags show.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using SkyWarProto;

public class MailCardCellView : EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
{
    CSMailBriefInfo m_data = null;
    public void SetData(CSMailBriefInfo cell_data)
    {
        m_data = cell_data;

        InitCell();
    }

    void InitCell()
    {
        if (m_data.uitype == 1)
        {
            InitSystemMail();
        }
        else if (m_data.uitype == 2)
        {
            InitBattleLog();
        }
    }

    public void OnClick()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        TCoreSystem <MailSys>.Instance.TryOpenMailDetailWindow(m_data, ()=>
        {
            RefreshCellView();
        });
    }

    public override void RefreshCellView()
    {
        base.RefreshCellView();

        InitCell();
    }


    void InitSystemMail()
    {
        ShowChild(transform, "system");

        // An unclaimed attachment takes precedence over the read flag. The cell shows the unread
        // background and the attachment icon even when the mail has been read.
        if (m_data.ihasattach > 0 && m_data.uiisextracted == 0)
        {
            ShowChild(Find("system/bgs"),  "unread");
            ShowChild(Find("system/ico_mail"),  "fujian");
        }
        else
        {
            if (m_data.uiisreaded == 1)
            {
                ShowChild(Find("system/bgs"),  "read");
                ShowChild(Find("system/ico_mail"), "mail_open");
            }
            else
            {
                ShowChild(Find("system/bgs"),  "unread");
                ShowChild(Find("system/ico_mail"), "mail_close");
            }
        }

        var mail = MailContentHelper.GetMailContent(m_data);
        SetLabel(transform.Find("system/text_details"), mail.m_content);
        SetLabel(transform.Find("system/text_theme"),  mail.m_title);
        SetLabel(transform.Find("system/text_name"), mail.m_sender);
        SetLabel(transform.Find("system/text_time"), TCoreSystem<TimerSys>.Instance.GetTimeStrByTimeStamp(m_data.uisendtime));
    }

    void InitBattleLog()
    {
        ShowChild(transform, "battle");

        if (m_data.uiisreaded == 1)
        {
            ShowChild(transform.Find("battle/bgs"), "read");
        }
        else
        {
            ShowChild(transform.Find("battle/bgs"), "unread");
        }

        // An ibattype of 1 selects one pair of status and theme texts, and any other value selects
        // the other. The enemy name is inserted into the theme text.
        if (m_data.ibattype == 1)
        {
            SetLabel(transform.Find("battle/text_state"), TextData.GetText(202103));
            SetLabel(transform.Find("battle/text_theme"), TextData.GetText(202105, m_data.szenemy));
        }
        else
        {
            SetLabel(transform.Find("battle/text_state"), TextData.GetText(202104));
            SetLabel(transform.Find("battle/text_theme"), TextData.GetText(202106, m_data.szenemy));
        }

        // An iresult of 1 shows victory, -1 shows draw, and any other value shows defeated. The
        // outcome label below tells only 1 apart from the rest, so a draw gets the same text as a
        // defeat.
        if (m_data.iresult == 1)
        {
            ShowChild(Find("battle/result"), "victory");
        }
        else if (m_data.iresult == -1)
        {
            ShowChild(Find("battle/result"), "draw");
        }
        else
        {
            ShowChild(Find("battle/result"), "defeated");
        }

        SetLabel(transform.Find("battle/text_outcome"), m_data.iresult == 1 ? TextData.GetText(202101) : TextData.GetText(202102));

        // Elapsed time is the current time minus the send timestamp, rounded. For example, 1000
        // minus 940 gives 60, which is passed to the formatter with 2.
        int timeDiff = Mathf.RoundToInt((float)(TCoreSystem<TimerSys>.Instance.GetCurrentDateTime() - m_data.uisendtime));
        SetLabel(transform.Find("battle/text_time"), GameUtils.FormatLeftTimeStr(timeDiff, 2));


        LoadHeroIcon(transform.Find("battle/head/hero_icon"), m_data.ienmyHeadID);
    }
}
