/*
 * Shows one random text from KnowledgeTipSys in the "text" label on every open.
 */
using UnityEngine;
using DG.Tweening;

public class KnowledgeTipModule : BaseUIModule
{
    public KnowledgeTipModule() { }

    public override void OnOpenModule()
    {
        base.OnOpenModule();
        string text = TCoreSystem<KnowledgeTipSys>.Instance.GetRandomText();
        SetLabel("text", text);
    }
}
