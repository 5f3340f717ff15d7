/*
 * Types the first open parameter out with a TypeWriterEffect. When typing finishes, it starts a
 * timer that clears the text and closes the window after a configured time.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryWindow : BaseWindow
{
    private Text m_text;
    private TypeWriterEffect m_writer;

    int closeSeq;
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        m_text = Find("panel/Text").GetComponent<Text>();
        m_writer = Find("panel/Text").GetComponent<TypeWriterEffect>();
    }
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        m_writer.OnStart(theParams[0].ToString(), () =>
        {
            // The timer handle is kept so that OnCloseWindow can cancel it.
            closeSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
            {
                m_writer.CleanWord();
                TCoreSystem<UISys>.Instance.CloseWindow(this);
            }, ConstantData.GetValue(11204));
        });

    }
    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
        // Removes the pending close timer in case the window closes before the timer fires.
        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(closeSeq);
    }
}
