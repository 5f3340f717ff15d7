/*
 * Wraps a Unity Animator so states on layer 0 can be played by name, their elapsed play time
 * tracked, and a one-shot end callback fired. An Animator has to be supplied first. Every Play
 * method then goes through PlayAnimator, and Update must be called each frame so m_playAnimTime
 * advances and m_playEndCB can fire near the end of the current state. IsStop and
 * GetNormalizedTime report progress from the same state info.
 */
using UnityEngine;

public class AnimationContext
{
    public delegate void AnimMgrDelegate();

    private Animator m_animator;
    /// <summary>
    /// Empty until PlayAnimator succeeds; Update, IsStop and GetNormalizedTime treat an empty name
    /// as "nothing playing".
    /// </summary>
    public string m_currentStateName = string.Empty;

    /// <summary>
    /// One-shot: CallBack clears it before invoking, so it has to be assigned again for each play.
    /// </summary>
    public AnimMgrDelegate m_playEndCB;

    /// <summary>
    /// Seconds of play scaled by animator speed since the last PlayAnimator; IsStop uses it as a
    /// timeout for looping states.
    /// </summary>
    public float m_playAnimTime;

    public void SetAnimator(Animator animator)
    {
        // A null argument is ignored and any previously set animator is kept.
        if (animator == null)
        {
            return ;
        }
        m_animator = animator;
    }

    public void SetAnimator(AnimatorOverrideController animatorOverrideController)
    {
        // Has effect only after an Animator has been set, so SetAnimator(Animator) must be called
        // before this overload.
        if (m_animator != null)
        {
            m_animator.runtimeAnimatorController = animatorOverrideController;
        }
    }

    /// <summary>
    /// Reads m_animator directly without a null check, so an Animator must already be set.
    /// </summary>
    public AnimatorStateInfo GetCurrentAnimatorStateInfo() {
        return m_animator.GetCurrentAnimatorStateInfo(0);
    }

    public void Update()
    {
        if (string.IsNullOrEmpty(m_currentStateName))
        {
            return ;
        }
        // For example, at speed 2 and a 0.016 s frame, this adds 0.032, so the timer follows
        // animation time rather than real time.
        m_playAnimTime += Time.deltaTime * m_animator.speed;
        UpdateCheckDelegate();
    }
    public void PlayIdle(float speed = 1f)
    {
        PlayAnimator("idle", speed);
    }

    public void PlayMove(float speed = 1)
    {
        PlayAnimator("run", speed);
    }
    
    public void PlayUIStand(float speed = 1f)
    {
        PlayAnimator("uistand", speed);
    }

    public void PlayDeath(float speed = 1f)
    {
        PlayAnimator("die", speed);
    }

    public void PlayDodge(float speed = 1f)
    {
        PlayAnimator("roll", speed);
    }

    // 播放普通受击
    public void PlayNoramlAttacked(bool front, float speed = 1f)
    {
        if (front)
        {
            PlayAnimator("hitfront", speed);
        }
        else
        {
            PlayAnimator("hitback", speed);
        }

    }

    // 播放擊飛中
    public void PlayFloatingUp(float speed = 1f)
    {
        PlayAnimator("floatingup", speed);
    }

    // 播放落下中
    public void PlayFloatingDown(float speed = 1f)
    {
        PlayAnimator("floatingdown", speed);
    }

    // 播放倒地中
    public void PlayDizziness(float speed = 1f)
    {
        PlayAnimator("dizziness", speed);
    }

    // 播放起立中
    public void PlayStandUp(float speed = 1f)
    {
        PlayAnimator("standup", speed);
    }

    // 播放QTE技能受击
    public void PlayQTEAttaked(string qteName, float speed = 1f)
    {
        PlayAnimator(qteName, speed);
    }

    // 播放復活
    public void PlayResurrection(float speed = 1f)
    {
        // Resurrection reuses the idle state.
        PlayAnimator("idle", speed);
    }

    // 播放胜利
    public void PlayVictory(float speed = 1f)
    {
        PlayAnimator("victory", speed);
    }

    // 播放溃散
    public void PlayCollapse(float speed = 1f)
    {
        PlayAnimator("collapse", speed);
    }

    // 播放溃散
    public void PlayCollapse1(float speed = 1f)
    {
        PlayAnimator("collapse01", speed);
    }

    public void PlayCollapse2(float speed = 1f)
    {
        PlayAnimator("collapse02", speed);
    }

    // 播放左右出場 自主出田出戦
    public void PlayInscene(float speed = 1f)
    {
        PlayAnimator("appearance", speed);
    }
    // 引導出戦
    public void PlayChuChang01(float speed = 1f)
    {
        PlayAnimator("chuchang01", speed);
    }

    // 被引導出戦
    public void PlayChuChang02(float speed = 1f)
    {
        PlayAnimator("chuchang02", speed);
    }

    public void playStrop(float speed = 1f)
    {
        PlayAnimator("huasuo", speed);
    }

    public void playStand(float speed = 1f)
    {
        PlayAnimator("stand", speed);
    }

    public void playStandby(float speed = 1f, string standName = "standby")
    {
        PlayAnimator(standName, speed);
    }
    public void playStropDown(float speed = 1f)
    {
        PlayAnimator("huasuodown", speed);
    }
    public void playStropEnd(float speed = 1f)
    {
        PlayAnimator("huasuoend", speed);
    }

    public void PlayDisapper(float speed = 1f)
    {
        PlayAnimator("disappear", speed);
    }

    public float GetNormalizedTime()
    {
        if (m_animator != null)
        {
            if (string.IsNullOrEmpty(m_currentStateName))
            {
                return 0;
            }
            // Normalized time of the state that is actually playing on layer 0; for a looping
            // state it grows past 1 with each cycle.
            return m_animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
        }
        return 0;
    }

    /// <summary>
    /// Returns true when nothing has been played, or when a non-looping state has reached its end.
    /// A looping state counts as stopped only if time is non-zero and m_playAnimTime has passed it;
    /// with the default 0, a looping state never reports stopped. If no animator is set, the result
    /// is false.
    /// </summary>
    public bool IsStop(float time = 0f)
    {
        if (m_animator != null)
        {
            if (string.IsNullOrEmpty(m_currentStateName))
            {
                return true;
            }
            var animatorState = m_animator.GetCurrentAnimatorStateInfo(0);
            if (!animatorState.loop && animatorState.normalizedTime >= 1f)
            {
                return true;
            }
            else if (Mathf.Abs(time) > 0.0001f && animatorState.loop && m_playAnimTime > time)
            {
                return true;
            }
        }
        return false;
    }

    public void ResetAnimator()
    {
        if (m_animator != null)
        {
            m_animator.speed = 1;
        }
    }

    public void PlayAnimator(string name, float speed)
    {
        if (m_animator != null)
        {
            // A name the controller does not contain is skipped silently, leaving speed, timer and
            // m_currentStateName from the previous play unchanged.
            if (m_animator.HasState(0, Animator.StringToHash(name)))
            {
                m_animator.speed = speed;
                // Restarts from normalized time 0 on layer 0, even if the same state is already
                // playing.
                m_animator.Play(name, 0, 0);
                m_playAnimTime = 0f;
                m_currentStateName = name;
            }
        }
    }

    private void UpdateCheckDelegate()
    {
        string current = m_currentStateName;
        if (m_animator != null && m_animator.runtimeAnimatorController != null)
        {
            var currentStateInfo = m_animator.GetCurrentAnimatorStateInfo(0);
            // Returns early for a zero-length state, so no end callback is fired for it.
            if (currentStateInfo.length == 0f)
            {
                return;
            }
            
            // The name check keeps the callback from firing while the animator is still leaving a
            // previous state; 0.99 lets it fire just before a non-looping state ends.
            if (currentStateInfo.normalizedTime > 0.99f && currentStateInfo.IsName(m_currentStateName))
            {
                CallBack();
            }
        }
        
    }
    
    private void CallBack()
    {
        if (m_playEndCB != null)
        {
            // Copied and cleared before invoking, so a callback that assigns a new m_playEndCB
            // keeps it and is not called again on the next frame.
            AnimMgrDelegate del = m_playEndCB;
            m_playEndCB = null;
            del.Invoke();
        }
    }
}
