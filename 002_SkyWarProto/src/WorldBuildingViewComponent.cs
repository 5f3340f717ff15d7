/*
 * Shows a world building: its isometric position, name label, icon, shield and smoke or fire
 * effects, each found as a child under the owner's container node. A position set before the iso
 * transform exists is kept pending and written once TryUpdatePos runs with the transform present,
 * including the forced call on instantiation. Smoke and fire show for a configured length counted
 * from a given start. Each is hidden again by a timer whose id is kept, so it can be replaced or
 * cancelled on uninstantiation.
 */
using UnityEngine;
using UltimateIsometricToolkit.physics;
using UnityEngine.UI;

public class WorldBuildingViewComponent : ActorViewComponent
{
    /// <summary>
    /// Set by the IsoPosition setter and cleared once the position reaches the iso transform.
    /// </summary>
    private bool m_needUpdatePos = false;
    private Vector2 m_isoPosition;
    private TextMesh m_textMesh = null;
    private SpriteRenderer iconRenderer = null;

    public Vector2 IsoPosition
    {
        get
        {
            return m_isoPosition;
        }
        set
        {
            m_isoPosition = value;
            m_needUpdatePos = true;
            TryUpdatePos(false);
        }
    }

    /// <summary>
    /// Returns NoUpdate; positions are applied from the IsoPosition setter and OnActorInst instead.
    /// </summary>
    public override ActorComponent.UpdateType m_UpdateType
    {
        get
        {
            return UpdateType.NoUpdate;
        }
    }

    public override void TryUpdatePos(bool isForceUpdate = false)
    {
        if (m_CurrentIsoTrans != null)
        {
            if (m_needUpdatePos || isForceUpdate)
            {
                // The 2D map position maps y onto the iso Z axis with height 0, so (3, 5) becomes
                // (3, 0, 5).
                m_CurrentIsoTrans.Position = new Vector3(IsoPosition.x, 0, IsoPosition.y);
                m_needUpdatePos = false;
            }
        }
    }

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);
        TryUpdatePos(true);
    }


    /// <summary>
    /// Timer ids for the pending hide callbacks; -1 means none was scheduled.
    /// </summary>
    private int smokeSeq = -1;
    private int fireSeq = -1;

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);
        // Cancels pending hide timers so they do not toggle smoke or fire after uninstantiation.
        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(smokeSeq);
        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(fireSeq);
    }

    public void SetName(string name)
    {
        // The label lookup runs once and is cached; when the node is missing, two errors are
        // logged and the text is not set.
        if(m_textMesh == null)
        {
            var parent = this.GetOwner().gameObject;
            var nNode = parent.transform.FindChild("container/name");
            if (nNode != null)
            {
                m_textMesh = nNode.GetComponent<TextMesh>();
            }
            else
            {
                Debug.LogError("cannot find name node");
            }
        }
        if (m_textMesh != null)
        {
            m_textMesh.text = name;
        }
        else
        {
            Debug.LogError("m_textMesh is null");
        }
    }

    public void SetSprite(Sprite s)
    {
        if (iconRenderer == null)
        {
            Transform parent = this.GetOwner().gameObject.transform;
            var spNode = parent.FindChild("container/sprite");
            iconRenderer = spNode.GetComponent<SpriteRenderer>();
        }
        iconRenderer.sprite = s;
    }

    public void SetShowShield(bool show)
    {
        GameObject parent = this.GetOwner().gameObject;
        var shieldTr = parent.transform.FindChild("container/shield");
        if (shieldTr == null)
        {
            Debug.LogError("shieldTr is null");
            return;
        }
        shieldTr.gameObject.SetActive(show);
    }

    public void SetCityShowState(int state, int startTime)
    {
        GameObject parent = this.GetOwner().gameObject;
        var smokeObj = parent.transform.FindChild("container/smoke").gameObject;
        var fireObj = parent.transform.FindChild("container/fire").gameObject;
        // State 0 hides both effects, 1 shows smoke and 2 shows fire; other values leave both as
        // they are.
        switch (state)
        {
            case 0:
                smokeObj.SetActive(false);
                fireObj.SetActive(false);
                break;
            case 1:
                fireObj.SetActive(false);
                // Elapsed time since the start, clamped to 0 when the start lies in the future.
                // Example: with a configured length of 60, start 1000 and now 1045, elapsed is 45
                // and 15 remain, so smoke shows and a timer hides it after 15.
                float subTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime() <= startTime ? 0
                    : (long)TCoreSystem<CountdownSys>.Instance.GetCurrentTime() - startTime;
                float leftTime = ConstantData.GetValue(10729) - subTime;
                if (leftTime > 0)
                {
                    smokeObj.SetActive(true);
                    // Replaces any earlier smoke timer so the older one cannot hide the smoke
                    // early.
                    if (smokeSeq >= 0)
                    { 
                        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(smokeSeq);
                    }
                    smokeSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
                    {
                        smokeObj.SetActive(false);
                    }, leftTime);
                }
                else
                {
                    smokeObj.SetActive(false);
                }
                break;
            case 2:
                smokeObj.SetActive(false);
                subTime = TCoreSystem<CountdownSys>.Instance.GetCurrentTime() <= startTime ? 0
                    : (long)TCoreSystem<CountdownSys>.Instance.GetCurrentTime() - startTime;
                // The same countdown as for smoke, with its own configured length and timer.
                leftTime = ConstantData.GetValue(10730) - subTime;
                if (leftTime > 0)
                {
                    fireObj.SetActive(true);
                    if (fireSeq >= 0)
                    {
                        TCoreSystem<TimerSys>.Instance.RemoveTimerEvt(fireSeq);
                    }
                    fireSeq = TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
                 {
                     fireObj.SetActive(false);
                 }, leftTime);
                }
                else
                {
                    fireObj.SetActive(false);
                }
                break;
        }
    }

}
