/*
 * Plays a configurable open, close or other transition on a UI object, using a DOTween sequence
 * that can move, scale and fade it together. Play resets the enabled properties to their
 * from-values, builds the sequence on first use, and restarts it; every later Play reuses the same
 * sequence. Start plays automatically when autoPlay is set, and onComplected is invoked each time
 * the sequence finishes.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System;

public class GeneralUIAnimator : MonoBehaviour {

    public string id = "Animation1";
    public enum AnimType
    {
        Open,
        Close,
        Other
    }
    public AnimType type;
    public bool autoPlay;

    public bool enableMove = false;
    public Vector3 fromPosition;
    public Vector3 toPosition;
    public AnimationCurve moveCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public bool enableScale = false;
    public Vector3 fromScale = Vector3.one;
    public Vector3 toScale = Vector3.one;
    public AnimationCurve scaleCurve = AnimationCurve.Linear(0, 1, 1, 1);

    public bool enableAlpha = false;
    [Range(0,1)]
    public float fromAlpha = 0;
    [Range(0, 1)]
    public float toAlpha = 1;
    public AnimationCurve alphaCurve = AnimationCurve.Linear(0, 0, 1, 1);

    public float duration = .8f;

    Sequence m_animSequence;

    public System.Action onComplected;

    private void SetupAnim()
    {
        m_animSequence = DOTween.Sequence();
        // Auto-kill is off so the finished sequence stays alive and Play can restart it instead of
        // rebuilding it. All tweens are joined, so they run in parallel over the same duration.
        m_animSequence.SetAutoKill(false);
        if (enableMove)
        {
            var tweenPosition = transform.DOLocalMove(toPosition, duration, false).SetEase(moveCurve);
            m_animSequence.Join(tweenPosition);
        }

        if (enableScale)
        {
            var tweenScale = transform.DOScale(toScale, duration).SetEase(scaleCurve);
            m_animSequence.Join(tweenScale);
        }

        if (enableAlpha)
        {
            // Fading needs a CanvasGroup on this object. Without one, only an error is logged and
            // the other tweens still run.
            var gp = GetComponent<CanvasGroup>();
            if (gp != null)
            {
                var tweenAlpha = gp.DOFade(toAlpha, duration).SetEase(alphaCurve);
                m_animSequence.Join(tweenAlpha);
            }
            else
            {
                Debug.LogError("no CanvasGroup found for alpha tweener");
            }
        }

        // The sequence is created paused, so nothing moves until Play restarts it.
        m_animSequence.Pause();

        m_animSequence.OnComplete(() => 
        {
            if (onComplected != null)
            {
                onComplected();
            }
        });
    }

    void Start()
    {
        if (autoPlay)
        {
            Play();
        }
    }

    private void Init()
    {
        if (enableMove)
        {
            transform.localPosition = fromPosition;
        }

        if (enableScale)
        {
            transform.localScale = fromScale;
        }

        if (enableAlpha)
        {
            var gp = GetComponent<CanvasGroup>();
            if (gp != null)
            {
                gp.alpha = fromAlpha;
            }
        }
    }

    [ContextMenu("Play")]
    public void Play()
    {
        // Init runs before the sequence is built or restarted, placing each enabled property at
        // its from-value.
        Init();

        if (m_animSequence == null)
        {
            SetupAnim();
        }

        m_animSequence.Restart(true);
    }

    [ContextMenu("Pause")]
    public void Pause()
    {
        if (m_animSequence != null)
        {
            m_animSequence.Pause();
        }
    }

    IEnumerator MovePosition()
    {
        bool isFnished = false;
        float time = 0;
        var rectTrans = transform.rectTransform();
        while (!isFnished)
        {
            time += Time.deltaTime;
            if (time < duration)
            {
                rectTrans.anchoredPosition = Vector3.Lerp(fromPosition, toPosition, time / duration);
            }
            else
            {
                isFnished = true;
                rectTrans.anchoredPosition = toPosition;
            }
            yield return 0;
        }
    }
}
