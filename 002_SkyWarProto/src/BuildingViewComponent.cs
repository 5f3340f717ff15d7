/*
 * View side of a building actor: it places the model in isometric space from its logic grid cell
 * and footprint, toggles prefab child nodes for the upgrade effect, and manages overlay objects
 * for the level label, upgrade arrow and sleep mark. Setting either logic coordinate marks the
 * position dirty and tries to apply it, which succeeds only once the iso transform exists;
 * OnActorInst then forces a placement. OnActorInst also subscribes to the building's int attribute
 * changes to keep the level label current and reuses or creates the overlays, while OnActorUnInst
 * unsubscribes and drops those references.
 */
using System;
using UnityEngine;
using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

public class BuildingViewComponent : ActorViewComponent
{
    /// <summary>
    /// Looked up lazily on first use and cached; the child search runs again only while the cache
    /// is still null.
    /// </summary>
    private SkeletonAnimation _m_SkeletonAnimation;

    private SkeletonAnimation m_SkeletonAnimation
    {
        get
        {
            if (_m_SkeletonAnimation == null)
            {
                _m_SkeletonAnimation = m_OwnerActor.gameObject.GetComponentInChildren<SkeletonAnimation>();
            }
            return _m_SkeletonAnimation;
        }
    }
    
    /// <summary>
    /// The footprint comes from the building's config, so the owner must be a Building with Info
    /// set before any placement.
    /// </summary>
    public int m_Width { get { Building building = GetOwner() as Building;
            return building.Info.Config.width; } }
    public int m_Length { get { Building building = GetOwner() as Building;
            return building.Info.Config.length;
        } }
    

    public static float kTempAlpha = 1.0f;

    

    /// <summary>
    /// Starts true so the first TryUpdatePos places the building even without a coordinate change.
    /// </summary>
    protected bool m_NeedUpdatePos = true;
    
    private int _LogicX = 0;
    public int m_LogicX
    {
        get { return _LogicX; }
        // Each setter updates at once when it can, so setting X and then Y places the building
        // twice, the first time with the old Y.
        set
        {
            _LogicX = value;
            m_NeedUpdatePos = true;
            TryUpdatePos(false);
        }
    }
    private int _LogicY = 0;
    public int m_LogicY
    {
        get { return _LogicY; }
        set
        {
            _LogicY = value;
            m_NeedUpdatePos = true;
            TryUpdatePos(false);
        }
    }

    /// <summary>
    /// Tints every Spine slot white with the given alpha; it expects the renderer at child 0 of
    /// child 0 of the owner.
    /// </summary>
    public void SetModelAlpha(float alpha)
    {
        Transform child = GetOwner().gameObject.transform.GetChild(0).GetChild(0);
        SkeletonRenderer skeletonRenderer = child.gameObject.GetComponent<SkeletonRenderer>();

        Color changeColor = new Color(1.0f, 1.0f, 1.0f, alpha);

        var slots = skeletonRenderer.skeleton.slots;
        for (int i = 0; i < slots.Count; i++)
        {
            Slot slot = slots.Items[i];
            slot.SetColor(changeColor);
        }
    }

    public void ShowUpgradingEffect()
    {
        if (m_OwnerActor.gameObject == null)
            return;

        Transform tran = m_OwnerActor.gameObject.transform;

        Transform weilanBgObj = tran.FindChild("trans_node/weilan");

        // A missing weilan node returns before the particle node is looked up, so both effects are
        // skipped.
        if (weilanBgObj == null)
        {
            Debug.LogError("cannot find weilan object");
            return;
        }
            

        //建筑物等级提升的时候，显示这个蓝色底，放在 预设的trans_node/weilan节点, 显示不要用ToogleRenderer来隐藏，而是要设置这个节点active
        weilanBgObj.gameObject.SetActive(true);


        //直接脚本存在预设里面，通过捕获节点DO ANIM控制升级状态开关
        Transform BuildingUpgradeParticleFx = tran.FindChild("trans_node/shengjiguadian");

        if (BuildingUpgradeParticleFx == null)
        {
            Debug.LogError("cannot find shengjiguadian object");
            return;
        }
        else{
            // The animator component is added on first use if the prefab does not already carry
            // one.
            BuildingUpgradeFxAnimator fxAnimator = BuildingUpgradeParticleFx.GetOrAddComponent<BuildingUpgradeFxAnimator>();
            fxAnimator.Play();
        }
        

    }

    /// <summary>
    /// Mirrors ShowUpgradingEffect with the same node paths and early returns, deactivating the
    /// base node and stopping the animator.
    /// </summary>
    public void HideUpgradingEffect()
    {
        if (m_OwnerActor.gameObject == null)
        {
            return;
        }

        Transform tran = m_OwnerActor.gameObject.transform;

        
        Transform weilanBgObj = tran.FindChild("trans_node/weilan");

        if (weilanBgObj == null)
        {
            Debug.LogError("cannot find weilan object");
            return;
        }


        //建筑物等级提升的时候，显示这个蓝色底，放在 预设的trans_node/weilan节点, 隐藏不要用ToogleRenderer来隐藏，而是要设置这个节点unactive
        weilanBgObj.gameObject.SetActive(false);



        //直接脚本存在预设里面，通过捕获节点DO ANIM控制升级状态开关
        Transform BuildingUpgradeParticleFx = tran.FindChild("trans_node/shengjiguadian");

        if (BuildingUpgradeParticleFx == null)
        {
            Debug.LogError("cannot find shengjiguadian object");
            return;
        }
        else
        {
            BuildingUpgradeFxAnimator fxAnimator = BuildingUpgradeParticleFx.GetOrAddComponent<BuildingUpgradeFxAnimator>();
            fxAnimator.Stop();
        }
        

    }

    /// <summary>
    /// The three mark setters do nothing until OnActorInst has found or created the matching
    /// overlay; walls never get an info object, and only houses get a sleep mark.
    /// </summary>
    public void SetLevelInfo(bool flag)
    {
        if (m_OwnerActor.gameObject != null && m_infoObj != null)
        {
            m_infoObj.SetActive(flag);
        }
    }

    public void SetUpgradeMark(bool flag)
    {
        if (m_OwnerActor.gameObject != null && m_upgradeMarkObj != null)
        {
            m_upgradeMarkObj.SetActive(flag);
        }
    }

    public void SetSleepMark(bool flag)
    {
        if (m_OwnerActor.gameObject != null && m_sleepObj != null)
        {
            m_sleepObj.SetActive(flag);
        }
    }

    /// <summary>
    /// Called from BaseActorState.Enter on each state entry; FxChangesWhenStateTranslate is
    /// optional, and without it nothing changes.
    /// </summary>
    public void SetFxToState(BuildingState state)
    {
        if (m_OwnerActor.gameObject != null)
        {
            Transform tran = m_OwnerActor.gameObject.transform;
            Transform child = tran.GetChild(0).GetChild(0);
            if (child != null)
            {
                var comp = child.GetComponent<FxChangesWhenStateTranslate>();
                if (comp != null)
                {
                    comp.SetCurrentState(state);
                }
            }
        }
    }

    /// <summary>
    /// Skipped while the iso transform is null; the dirty flag then stays set, so a later call can
    /// still apply the position.
    /// </summary>
    public override void TryUpdatePos(bool isForceUpdate = false)
    {
        if (m_NeedUpdatePos || isForceUpdate)
        {
            if (m_CurrentIsoTrans != null)
            {
                // Passes the current iso height through, so only the horizontal placement follows
                // the grid cell and footprint.
                m_CurrentIsoTrans.Position = GameUtils.LogicPositionToIsoPosition(new IntVector2(m_LogicX, m_LogicY), m_Width, m_Length, m_CurrentIsoTrans.Position.y);
                m_NeedUpdatePos = false;
            }
        }
    }

    private GameObject m_upgradeMarkObj;
    private GameObject m_sleepObj;
    private GameObject m_infoObj;
    private TextMesh m_levelTxt;
    private Building building;

    public override void OnActorInst(SceneActor actor)
    {
        base.OnActorInst(actor);//must be first to handle dependency

        building = actor as Building;

        // Forced placement, because the setters may have run before the iso transform existed.
        TryUpdatePos(true);

        // Paired with the unregister in OnActorUnInst; it keeps the level label in sync with the
        // level attribute.
        building.Info.Attributes.OnModifyIntAttributeEvent.RegisterHandler(OnIntValueChanged);

        // Show command word in the front of it
        Transform tran = GetOwner().gameObject.transform;
        // Init building level
        if (m_infoObj == null && building.Info.Config.type != (int)BuildingType.Wall) {
            // Overlays are parented to the owner and found again by their "(Clone)" names, so a
            // repeated OnActorInst reuses them instead of creating duplicates.
            Transform infoTrans = tran.Find("building_info(Clone)");
            if (infoTrans != null)
            {
                m_infoObj = infoTrans.gameObject;
            }
            else
            {
                m_infoObj = GameUtils.InstantiateGameObject("Prefab/MainLand/building_info.prefab", tran);                
                Vector3 logicPosNoHeight = m_CurrentIsoTrans.Position;
                // Anchors at a footprint corner: for a 3x2 building at iso x=10, z=4 this gives x
                // = 10 - 1.5 + 0.5 = 9 and z = 4 + 1 + 0.5 = 5.5, at height 0.
                Vector3 pos = new Vector3(logicPosNoHeight.x - m_Width * 0.5f + 0.5f, 0, m_CurrentIsoTrans.Position.z + m_Length * 0.5f + 0.5f);
                Vector3 worldPos = GameUtils.MapIsoPositionToWorldPosition(pos);
                m_infoObj.transform.position = worldPos;
                Vector3 localPos = m_infoObj.transform.localPosition;
                localPos.z = -0.1f;   // translate z to cover all building
                m_infoObj.transform.localPosition = localPos;
            }
            // A missing level text only logs a warning; SetLevelText then logs instead of
            // updating.
            Transform levelTrans = m_infoObj.transform.FindChild("level/text");
            if (levelTrans == null) {
                Debug.LogWarning("levelTxt textmesh not found");
            }
            else {
                m_levelTxt = levelTrans.GetComponent<TextMesh>();
                SetLevelText(building.Info.Level);
            }
        }


        // Init mark tip (a green arrow)
        if (m_upgradeMarkObj == null)
        {
            // The arrow is made for every building type and starts hidden until SetUpgradeMark
            // turns it on.
            Transform infoTrans = tran.Find("arrow(Clone)");
            if (infoTrans != null)
            {
                m_upgradeMarkObj = infoTrans.gameObject;
            }
            else
            {
                m_upgradeMarkObj = GameUtils.InstantiateGameObject("Prefab/MainLand/arrow.prefab", tran);
                Vector3 logicPosNoHeight = m_CurrentIsoTrans.Position;
                Vector3 pos = new Vector3(logicPosNoHeight.x - m_Width * 0.5f + 0.5f, 0, m_CurrentIsoTrans.Position.z + m_Length * 0.5f + 0.5f);
                Vector3 worldPos = GameUtils.MapIsoPositionToWorldPosition(pos);
                m_upgradeMarkObj.transform.position = worldPos;
                Vector3 localPos = m_upgradeMarkObj.transform.localPosition;
                localPos.z = -0.12f;   // translate z to cover main city level
                m_upgradeMarkObj.transform.localPosition = localPos;
            }
            m_upgradeMarkObj.SetActive(false);
        }

        if (m_sleepObj == null && building.Info.Config.type == (int)BuildingType.House)
        {
            Transform infoTrans = tran.Find("sleep(Clone)");
            if (infoTrans != null)
            {
                m_sleepObj = infoTrans.gameObject;
            }
            else
            {
                m_sleepObj = GameUtils.InstantiateGameObject("Prefab/MainLand/sleep.prefab", tran);
                Vector3 logicPosNoHeight = m_CurrentIsoTrans.Position;
                // The sleep mark sits at the building's own iso x and z, without the corner offset
                // used for the label and arrow.
                Vector3 pos = new Vector3(logicPosNoHeight.x, 0, m_CurrentIsoTrans.Position.z);
                Vector3 worldPos = GameUtils.MapIsoPositionToWorldPosition(pos);
                m_sleepObj.transform.position = worldPos;
            }
            m_sleepObj.SetActive(false);
        }
    }

    public override void OnActorUnInst(SceneActor actor)
    {
        base.OnActorUnInst(actor);

        building = actor as Building;

        building.Info.Attributes.OnModifyIntAttributeEvent.UnregisterHandler(OnIntValueChanged);

        // Only the references are cleared; the overlay objects stay under the owner, so the next
        // OnActorInst finds them by name.
        m_infoObj = null;
        m_upgradeMarkObj = null;
        m_sleepObj = null;

        // An instantiated upgrade effect child, if present, is destroyed with the actor's view.
        Transform animPt = GetOwner().gameObject.transform.Find("fx_jianzhuwu_shengji(Clone)");
        if (animPt != null)
        {
            GameObject.Destroy(animPt.gameObject);
        }
    }

    /// <summary>
    /// Only the level attribute is handled; changes to other keys are ignored.
    /// </summary>
    private void OnIntValueChanged(int key, int oldVal, int newVal)
    {
        if (key == (int)BuildingPropNames.uLevel)
        {
            SetLevelText(newVal);
        }
    }

    public void SetLevelText(int level)
    {
        if (m_levelTxt != null)
        {
            m_levelTxt.text = level.ToString();
        }
        else
        {
            Debug.Log("m_levelTxt is null");
        }
    }
    /// <summary>
    /// add 骨骼动画
    /// </summary>
    /// <param name="on_rebuild">On_rebuild.</param>
    /// <param name="on_start">On_start.</param>
    /// <param name="on_interrupt">On_interrupt.</param>
    /// <param name="on_dispose">On_dispose.</param>
    /// <param name="on_complete">On_complete.</param>
    /// <param name="on_event">On_event.</param>
    public override void AddHeroAnimCallBack(SkeletonRenderer.SkeletonRendererDelegate on_rebuild,
                                          AnimationState.TrackEntryDelegate on_start,
                                          AnimationState.TrackEntryDelegate on_interrupt,
                                          AnimationState.TrackEntryDelegate on_dispose,
                                          AnimationState.TrackEntryDelegate on_complete,
                                          AnimationState.TrackEntryEventDelegate on_event)
    {
        // Handlers are added with +=, so each Add needs a matching Remove with the same delegates,
        // and adding twice makes them fire twice.
        m_SkeletonAnimation.OnRebuild += on_rebuild;
        m_SkeletonAnimation.AnimationState.Start += on_start;
        m_SkeletonAnimation.AnimationState.Interrupt += on_interrupt;
        m_SkeletonAnimation.AnimationState.Dispose += on_dispose;
        m_SkeletonAnimation.AnimationState.Complete += on_complete;
        m_SkeletonAnimation.AnimationState.Event += on_event;
    }
    public override void RemoveHeroAnimCallBack(SkeletonRenderer.SkeletonRendererDelegate on_rebuild,
                                          AnimationState.TrackEntryDelegate on_start,
                                          AnimationState.TrackEntryDelegate on_interrupt,
                                          AnimationState.TrackEntryDelegate on_dispose,
                                          AnimationState.TrackEntryDelegate on_complete,
                                          AnimationState.TrackEntryEventDelegate on_event)
    {
        m_SkeletonAnimation.OnRebuild -= on_rebuild;
        m_SkeletonAnimation.AnimationState.Start -= on_start;
        m_SkeletonAnimation.AnimationState.Interrupt -= on_interrupt;
        m_SkeletonAnimation.AnimationState.Dispose -= on_dispose;
        m_SkeletonAnimation.AnimationState.Complete -= on_complete;
        m_SkeletonAnimation.AnimationState.Event -= on_event;
    }
    /// <summary>
    /// 执行骨骼动画
    /// </summary>
    /// <param name="animName"></param>
    /// <param name="loop"></param>
    /// <param name="call_back"></param>
    public virtual void PlayAnimation(string animName, Boolean loop, System.Action call_back = null)
    {
        SceneActor tRoleObject = GetOwner();
        // Looks up the SkeletonAnimation directly rather than through the cached property; an
        // exception from setting the name or loop is logged and not rethrown.
        SkeletonAnimation tSkeletonAnimation = tRoleObject.gameObject.GetComponentInChildren<SkeletonAnimation>();

        if (tSkeletonAnimation != null)
        {
            try
            {
                tSkeletonAnimation.AnimationName = animName;
                tSkeletonAnimation.loop = loop;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
        }
        else
        {
            Debug.LogWarning("no skeleton component");
        }
    }
    /// <summary>
    /// 执行骨骼动画
    /// </summary>
    /// <param name="animName"></param>
    /// <param name="call_back"></param>
    public virtual void PlayAnimation(string animName, System.Action call_back = null)
    {
        // Shorthand that always loops.
        PlayAnimation(animName, true, call_back);
    }

}
