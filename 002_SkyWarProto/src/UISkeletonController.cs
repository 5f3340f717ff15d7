/*
 * Finds a SkeletonGraphic on this object or its children at Start. When any animation completes,
 * it sets track 0 back to a looping "idle".
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;


public class UISkeletonController : MonoBehaviour
{
    private SkeletonGraphic graphic;

    void Start()
    {
        graphic = transform.GetComponentInChildren<SkeletonGraphic>();
        if (graphic != null)
        {
            InitAnimCallback();
        }
    }

    void InitAnimCallback()
    {
        graphic.AnimationState.Complete += OnAnimComplete;
    }

    void OnAnimComplete(TrackEntry trackEntry)
    {
        // Spine fires Complete at the end of each loop too, so idle is restarted on every loop.
        graphic.AnimationState.SetAnimation(0, "idle", true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
