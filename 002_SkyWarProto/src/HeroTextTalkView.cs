/*
 * Shows a hero's talk text and hides itself after a delay taken from constant data scaled by
 * 0.001. Each Show cancels the pending hide timer, so only the latest text's delay counts.
 */
using UnityEngine;
using UnityEngine.UI;


public class HeroTextTalkView : MonoBehaviour
{

    public Text talkTxt;

    int delaySeq = -1;

    public void Show(string talk)
    {
        this.talkTxt.text = talk;
        if (this.delaySeq >= 0)
        {
            TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(this.delaySeq);
        }
        this.delaySeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
        {
            this.gameObject.SetActive(false);
        }, ConstantData.GetValue(10428) * 0.001f);
    }

    void OnDestroy()
    {
        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(this.delaySeq);
    }

}
