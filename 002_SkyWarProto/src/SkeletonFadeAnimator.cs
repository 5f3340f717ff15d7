/*
 * Applies FadeAnimator's tweened colour to every slot of the Spine skeleton on the same object.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

[RequireComponent(typeof(SkeletonRenderer))]
public class SkeletonFadeAnimator: FadeAnimator
{
    SkeletonRenderer r;

    protected override void Init()
    {
        base.Init();
        // Fetched in Init, which the base Start calls before the first SetColor.
        r = GetComponent<SkeletonRenderer>();
    }

    protected override void SetColor(Color c)
    {
        var items = r.skeleton.slots;
        for (int i = 0; i < items.Count; i++)
        {
            Slot slot = items.Items[i];
            slot.SetColor(c);
        }
    }

}
