/*
 * Guide dialogue window. The first open parameter is a table id for a guide entry, whose talk
 * lines are played one at a time through a typewriter effect. A click on next_page or cover_bg
 * first finishes the typing if it is still running. Otherwise it advances to the next line, and
 * the window closes after the last one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class HandleGuideTalkWindow : BaseWindow
{
    [System.Serializable]
    public class GuideTalkWindowParam
    {
        public Text Content;
        public TypeWriterEffect TypeWrite;
    }

    public GuideTalkWindowParam UsedUI;

    private zenrelin.ResGuide m_talk_cfg;

    private int _m_talk_index = 0;
    /// <summary>
    /// Setting the index also starts typing that line, so assigning it is how the next line is
    /// shown.
    /// </summary>
    private int m_talk_index
    {
        get { return _m_talk_index; }
        set
        {
            _m_talk_index = value;
            SetTalkContent();
        }
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        InitData(theParams);
        InitWindowDetail();
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();

        m_talk_index = 0;
    }

    public override void OnPointerClick(PointerEventData eventData, GameObject sender, object data)
    {
        base.OnPointerClick(eventData, sender, data);

        switch (sender.name)
        {
            case "next_page":
            case "cover_bg":
                Forward();
                break;
        }
    }

    private void InitData(params object[] theParams)
    {
        if (theParams != null && theParams.Length > 0)
        {
            var talk_cfg_tid = (int) theParams[0];
            m_talk_cfg =
                TCoreSystem<TableLoader>.Instance.GetEntry<zenrelin.ResGuideList>(talk_cfg_tid) as
                    zenrelin.ResGuide;
        }
    }

    private void InitWindowDetail()
    {
        if (m_talk_cfg == null)
            return;
        SetTalkContent();
    }

    private void SetTalkContent()
    {
        if (m_talk_cfg != null && m_talk_index < m_talk_cfg.talk.Count)
            UsedUI.TypeWrite.OnStart(m_talk_cfg.talk[m_talk_index]);
    }

    private void Forward()
    {
        // When OnFinish returns true, the click is taken as used to complete the current line, and
        // the index does not move.
        if (UsedUI.TypeWrite.OnFinish())
            return;

        if (m_talk_cfg == null || m_talk_index + 1 >= m_talk_cfg.talk.Count)
        {
            TCoreSystem<UISys>.Instance.CloseWindow(this);
            return;
        }

        m_talk_index += 1;
    }
}
