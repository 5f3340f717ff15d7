/*
 * Base for a looping colour pulse. Start calls Init, sets white, then tweens an internal colour
 * from white to toColor over duration seconds with InSine easing, yoyoing forever. Every tween
 * step passes the colour to SetColor, which subclasses apply to their renderer.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 使得带sprite renderer组件的目标
/// 执行变色动画
/// </summary>
public class FadeAnimator : MonoBehaviour
{

    Sequence animSequence;

    Color color = Color.white;
    public Color toColor = Color.red;

    public float duration = 0.8f;


    void Start()
    {
        Init();
        SetColor(Color.white);
        animSequence = DOTween.Sequence();
        var tweener = DOTween.To(() => color, (c) => { this.color = c; SetColor(c); }, toColor, duration);
        animSequence.Append(tweener)
                    .SetEase(Ease.InSine)
                    .SetLoops(-1, LoopType.Yoyo)
                    .OnKill(()=> { SetColor(Color.white); });
    }

    private void OnDestroy()
    {
        // Kill(true) completes the sequence before killing it, and OnKill then restores white.
        animSequence.Kill(true);
    }


    protected virtual void Init() {
        
    }

    protected virtual void SetColor(Color c)
    {

    }
}
