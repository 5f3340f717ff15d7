/*
 * Round header cell in the fight record list; SetData puts the row's round text into its label,
 * replacing whatever a reused cell showed before.
 */
using zenrelin;
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI.EnhancedScroller;

public class FightRecordRoundCellView : FightRecordCellView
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
