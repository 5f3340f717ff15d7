/*
 * Renders one chat message row in an EnhancedScroller list. SetData stores the message, formats
 * its age once into m_time_str, and then InitCell shows either the "myself" or the "other" layout
 * and fills its icon, content and time labels. Only the other-sender layout gets a name label.
 * FormatLeftTimeStr turns the send time into a coarse "time ago" string built from text table
 * entries.
 */
using SkyWarProto;
using EnhancedUI.EnhancedScroller;

public class ChatMsgCellView : EnhancedScrollerCellView
{
    SkyWarProto.MessageInfo m_data;
    string m_time_str = string.Empty;

    public void SetData(SkyWarProto.MessageInfo cell_data)
    {
        m_data = cell_data;
        // The age is computed once per SetData call, so the shown text stays as it was at that
        // call.
        m_time_str = FormatLeftTimeStr((int)cell_data.uiSendTime);

        InitCell();
    }

    void InitCell()
    {
        UnityEngine.Transform tr_item;
        if (m_data.IsSelf())
        {
            transform.ShowChild("myself");
            tr_item = Find("myself");
        }
        else
        {
            transform.ShowChild("other");
            tr_item = Find("other");
            this.SetLabel(tr_item.Find("text_name"), m_data.stSenderInfo.szName); 
        }

        this.LoadHeroIcon(tr_item.Find("head/icon"), (int)m_data.stSenderInfo.uiIcon);
        this.SetLabel(tr_item.Find("content/Text"), m_data.szContent);
        this.SetLabel(tr_item.Find("text_time"), m_time_str);
    }

    public static string FormatLeftTimeStr(int send_time)
    {
        var cur = TCoreSystem<TimerSys>.Instance.GetCurrentDate();
        var dt = TCoreSystem<TimerSys>.Instance.GetDateByUtcTime(send_time);
        // Picks the largest unit that applies. For example, exactly 365 days is not above 365, so
        // it takes the month branch as 365/30 = 12, while 400 days gives 400/365 = 1 year. A send
        // time later than now gives a negative span and falls through to the last branch.
        var ts = cur - dt;
        if (ts.Days > 365)
        {
            return TextData.GetText(202406, (ts.Days / 365).ToString());
        }
        else if (ts.Days > 30)
        {
            return TextData.GetText(202405, (ts.Days / 30).ToString());
        }
        else if (ts.Days > 0)
        {
            return TextData.GetText(202404, ts.Days.ToString());
        }
        else if (ts.Hours > 0)
        {
            return TextData.GetText(202403, ts.Hours.ToString());
        }
        else if (ts.Minutes > 0)
        {
            return TextData.GetText(202402, ts.Minutes.ToString());
        }
        else
        {
            return TextData.GetText(202401);
        }
    }
}
