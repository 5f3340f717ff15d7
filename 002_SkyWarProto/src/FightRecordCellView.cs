/*
 * Cell views for the fight record list: the base type gives a do-nothing SetData hook, and the
 * attack cell overrides it to put the row's text in its label.
 */
using zenrelin;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class FightRecordAttackCellView : FightRecordCellView
{
    private FightRecordData m_data;
    public UnityEngine.UI.Text m_content;
    public RectTransform textRectTransform;

    public override void SetData(FightRecordData data)
    {
        m_data = data;
        m_content.text = m_data.GetText();
    }
}

public class FightRecordCellView : EnhancedScrollerCellView
{
    public virtual void SetData(FightRecordData data)
    {
    }
}
