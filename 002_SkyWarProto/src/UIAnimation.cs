/*
 * Plays a window's open and close animations. The first time either is needed, it collects every
 * GeneralUIAnimator under the base transform and sorts them into open and close lists by type.
 * Opening plays all open animators and then calls the callback right away. Closing plays all close
 * animators and hands the callback to the longest one, so it fires when that animator reports
 * completion. If there are no animators of a kind, the callback runs at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIAnimation
{
    private List<GeneralUIAnimator> m_openAnimators;
    private List<GeneralUIAnimator> m_closeAnimators;
    /// <summary>
    /// The children are scanned only once, so animators added under the transform later are never
    /// picked up.
    /// </summary>
    private bool m_animatorsInited;

    private Transform baseTransform;

    public UIAnimation(Transform tran)
    {
        baseTransform = tran;
    }
    private void InitAnimators()
    {
        if (m_animatorsInited)
            return;
        m_animatorsInited = true;
        GeneralUIAnimator[] anim = baseTransform.GetComponentsInChildren<GeneralUIAnimator>();
        GeneralUIAnimator animCmp ;
        for(int i = 0,count = anim.Length;i < count;++i)
        {
            animCmp = anim[i];
            // Animators of any other type are ignored.
            switch (animCmp.type)
            {
                case GeneralUIAnimator.AnimType.Open:
                    AddOpenAnimator(animCmp);
                    break;
                case GeneralUIAnimator.AnimType.Close:
                    AddCloseAnimator(animCmp);
                    break;
            }
        }
    }
    protected void AddOpenAnimator(GeneralUIAnimator a)
    {
        if (m_openAnimators == null)
            m_openAnimators = new List<GeneralUIAnimator>(10);
        m_openAnimators.Add(a);
    }
    protected void AddCloseAnimator(GeneralUIAnimator a)
    {
        if (m_closeAnimators == null)
            m_closeAnimators = new List<GeneralUIAnimator>(10);
        m_closeAnimators.Add(a);
    }

    public virtual void OnStartOpenWindowAnimation(Action completedAction = null)
    {
        if(m_openAnimators == null)
        {
            InitAnimators();
        }

        // The lists stay null when no animators of that type were found, which sends execution to
        // this immediate-callback path.
        if (m_openAnimators == null || m_openAnimators.Count == 0)
        {
            if (completedAction != null)
            {
                completedAction();
            }
            return;
        }

        for(int i =0;i < m_openAnimators.Count;++i)
        {
            GeneralUIAnimator anim = m_openAnimators[i];
            anim.Play();
        }

        // The callback runs right after the Play calls, not when the animations finish.
        if(completedAction != null)
        {
            completedAction();
        }

        
    }

    public virtual void OnStartCloseWindowAnimation(Action completedAction = null)
    {
        if (m_closeAnimators == null)
        {
            InitAnimators();
        }

        if (m_closeAnimators == null || m_closeAnimators.Count == 0)
        {
            if (completedAction != null)
            {
                completedAction();
            }
            return;
        }
         

        GeneralUIAnimator longest = null;

        for (int i = 0; i < m_closeAnimators.Count; ++i)
        {
            GeneralUIAnimator anim = m_closeAnimators[i];
            anim.Play();

            // Example: durations 0.2, 0.5 and 0.3 hand the callback to the 0.5 animator; on a tie
            // the first one keeps it.
            if (longest == null || longest.duration < anim.duration)
                longest = anim;
        }

        if (longest != null)
            longest.onComplected = completedAction;
    }
}
