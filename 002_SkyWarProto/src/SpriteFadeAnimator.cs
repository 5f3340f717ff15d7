/*
 * Applies the tweened colour to this object's SpriteRenderer, which is fetched in Init.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteFadeAnimator : FadeAnimator
{
    SpriteRenderer r;

    protected override void Init()
    {
        base.Init();
        r = GetComponent<SpriteRenderer>();
    }

    protected override void SetColor(Color c)
    {
        r.color = c;
    }
}
