/*
 * Shows a building while it is being moved. SetTarget places one coloured block on each footprint
 * cell, adds a shadow scaled to the footprint and puts four drag arrows around it. Each frame,
 * Update rechecks the blocks once the object has moved: a block is forbidden if its map cell has a
 * flag, and the overall result decides the blocks' sorting order. BeginEdit and EndEdit lift or
 * lower the building's animated node, add or remove its fade animator, hide or show its base and
 * toggle the shadow. Both need SetTarget to have run first, and Start's forced check needs
 * blockTrs to be filled by then.
 */
using System;
using Assets.UltimateIsometricToolkit.Scripts.Core;
using UnityEngine;

/// <summary>
/// 表示编辑中的对象
/// </summary>
public class BuildingEditorViewComponent:MonoBehaviour
{
   
    public Color allowColor;
    public Color forbiddenColor;

    public GameObject blockPrefab;

  

    //在编辑状态下用来拉动的箭头
    public Transform rightArrowTr;
    public Transform leftArrowTr;
    public Transform upArrowTr;
    public Transform downArrowTr;


    private Transform tr;
    /// <summary>
    /// World position at the last real check. CheckWhetherAllowBuild compares against it to skip
    /// work while the object stands still.
    /// </summary>
    Vector3 previousCheckPos;
    public IsoTransform[] blockTrs;
    /// <summary>
    /// Starts false, so the first check that finds every cell allowed counts as a state change.
    /// </summary>
    bool _lastCheckResult; 

    private Building _target;

    public GameObject shadow;
    public Color shadowColor = Color.black;

    public Color fadeColor = Color.white;

    //当前宽度
    int width = 1;

    //当前长度
    int length = 1;

    public int blockSortingOrderNormal = 5;
    public int blockSortingOrderIfForbidden = 20;

    public int shadowSortingOrder = 4;

    /// <summary>
    /// Iso height used for the blocks, the arrows and the lifted animation node while editing.
    /// </summary>
    public float yOffsetWhileEditing = 0.5f;


    void Start()
    {
        tr = transform;
        previousCheckPos = transform.position;
        // Forced so that colours and sorting orders are applied even though the position has not
        // changed yet.
        CheckWhetherAllowBuild(true);
    }

    public void SetTarget(Building target)
    {
        _target = target;
     
        var viewc = target.BuildingViewComponent;
        int logix = viewc.m_LogicX;
        int logiy = viewc.m_LogicY;
        int vwid = viewc.m_Width;
        int vlen = viewc.m_Length;
        // The map origin is added to the logical cell coordinates when the blocks are placed
        // below.
        Vector3 enterancePos = TCoreSystem<MainLandMapMgr>.Instance.m_MapOrgin;


        var tarisoPos = target.m_ViewComponent.m_CurrentIsoTrans.Position;
        GetComponent<IsoTransform>().Position = tarisoPos;


        width = vwid;
        length = vlen;
        // One block per footprint cell, for example width 2 and length 3 give 6 blocks.
        int c = width * length;
        blockTrs = new IsoTransform[c] ;
        GameObject go = null;
        SpriteRenderer goSpr = null;
        //根据占地面积生成方块
        for (int i = 0; i < c; i++)
        {
            //巨坑 一个游戏体三个组件 SpriteRenderer IsoTransform 原来可以挂在一个根物体上
            go = UnityEngine.Object.Instantiate<GameObject>(blockPrefab);
            var isoTr = go.GetComponent<IsoTransform>();
            blockTrs[i] = isoTr;
            // Row-major layout. With width 2, i = 3 gives x = 1 and y = 1.
            int x = i % width;
            int y = i / width;
            go.transform.SetParent(this.transform,true) ;

            //注意因为是建筑 所以不使用y来定位
            isoTr.Position = new Vector3(logix + x + enterancePos.x, yOffsetWhileEditing, logiy + y + enterancePos.z);

            goSpr = go.GetComponent<SpriteRenderer>();
            goSpr.color = allowColor;
            goSpr.sortingOrder = blockSortingOrderNormal;
        }

        //生成阴影
        shadow = UnityEngine.Object.Instantiate<GameObject>(blockPrefab);
        shadow.name = "shadow";
        shadow.transform.SetParent(this.transform);
        var shadowIsoTr = shadow.GetComponent<IsoTransform>();
        shadowIsoTr.Position = tarisoPos;
        // A single sprite stretched to width by length stands in for the whole footprint, centred
        // on the building's iso position.
        shadow.transform.localScale = new Vector3(width, length, 1);
        var sr =shadow.GetComponent<SpriteRenderer>();
        sr.color = shadowColor;
        sr.sortingOrder = shadowSortingOrder;


        // Each arrow sits (size+1)/2 from the centre, half a cell past the edge. For width 3 that
        // is 2 units left and right, because the edge is 1.5 away.
        SetArrowPos(leftArrowTr, tarisoPos + new Vector3(-1, 0, 0) * ((width + 1) * 0.5f));
        SetArrowPos(rightArrowTr, tarisoPos + new Vector3(1, 0, 0) * ((width + 1) * 0.5f));
        SetArrowPos(upArrowTr, tarisoPos + new Vector3(0, 0, 1) * ((length + 1) * 0.5f));
        SetArrowPos(downArrowTr, tarisoPos + new Vector3(0, 0, -1) * ((length + 1) * 0.5f));


    }

    void SetArrowPos(Transform tr,Vector3 pos)
    {
        // The arrow height is forced to the editing height before the iso position is converted to
        // world space.
        pos.y = yOffsetWhileEditing;
        tr.position = GameUtils.MapIsoPositionToWorldPosition(pos);
    }


    /// <summary>
    /// 检查建筑当前是否可以放置
    /// 1. 意味着周围的地格没有其他障碍物
    /// 2. 意味着周围没有其他建筑
    /// </summary>
    public bool CheckWhetherAllowBuild(bool force = false)
    {
        bool isAllow = true;
        //位置和上一次检查的地方不一样才会检查 如果force = true也会进行检查
        if (Vector3.SqrMagnitude(previousCheckPos - tr.position) > 0.1 || force)
        {
            //防止当建筑每次都发生变化到达一个新的地格的时候
            //才会改变颜色 优化性能
            bool isStateChanged = false;
            isAllow = DoCheckWhetherAllowBuild(out isStateChanged);
            // Block colours are refreshed inside DoCheckWhetherAllowBuild on every real check.
            // Sorting orders are rewritten only when the overall result flips, or when forced.
            if (isStateChanged || force)
            {
                for (int i = 0; i < blockTrs.Length; i++)
                {
                    var sr = blockTrs[i].gameObject.GetComponent<SpriteRenderer>();
                    // By default, forbidden blocks draw at order 20, above the normal 5.
                    sr.sortingOrder = isAllow ? blockSortingOrderNormal : blockSortingOrderIfForbidden;
                }
            }
        }
        // When no check runs, this returns true. The stored result is available from IsAllowBuild.
        return isAllow;

    }



    private bool DoCheckWhetherAllowBuild(out  bool isStateChanged)
    {
        bool isAllAllow = true;

        //这个位置不一样了 重新计算每个格子的有效性
        previousCheckPos = tr.position;
        int n = width * length;
        for(int i= 0;i< n; i++)
        {
            var trInfo = blockTrs[i];
            bool isForbidden = IsForbiddenAt(trInfo.Position);
            if(!isForbidden)
            {
                trInfo.gameObject.GetComponent<SpriteRenderer>().color = allowColor;
            }
            else
            {
                trInfo.gameObject.GetComponent<SpriteRenderer>().color = forbiddenColor;
                isAllAllow = false;
            }
        }

        //返回和上一次检查是否一致
        isStateChanged = _lastCheckResult != isAllAllow;
        _lastCheckResult = isAllAllow;

        return isAllAllow;
    }

    private bool IsForbiddenAt(Vector3 isoPos)
    {
        // Each block's position is turned into a 1x1 logical cell. Any flag on that cell counts as
        // forbidden.
        IntVector2 logicPos = GameUtils.IsoPositionToLogicPosition(isoPos, 1, 1);
        return TCoreSystem<MainLandMapMgr>.Instance.HasFlag(logicPos.x, logicPos.y);
    }



    void Update()
    {
        CheckWhetherAllowBuild(false);
    }

    public bool IsAllowBuild()
    {

        // Result of the last real check, not a fresh one.
        return _lastCheckResult;
    }


    public void BeginEdit()
    {
        // The animated node is taken as the first child of the target's first child.
        var animTr = _target.gameObject.transform.GetChild(0).GetChild(0);

        var fader = animTr.gameObject.AddComponent<SkeletonFadeAnimator>();
        // Set before the fader's Start runs, so its tween heads towards fadeColor.
        fader.toColor = fadeColor;

        var animTrIso = animTr.gameObject.GetComponent<IsoTransform>() ;
        var animPos = animTrIso.Position;
        animPos.y = yOffsetWhileEditing;
        animTrIso.Position = animPos;


        // The building's base is looked up by path and hidden while editing. If it is missing,
        // only a warning is logged.
        var dizuoTr = _target.gameObject.transform.Find("trans_node/dizuo");

        if (dizuoTr == null)
        {
            Debug.LogWarning("building base is null");
        }
        else
        {
            dizuoTr.gameObject.SetActive(false);
        }

        shadow.SetActive(true);
    }

    public void EndEdit()
    {
        var animTr = _target.gameObject.transform.GetChild(0).GetChild(0);

        var fader = animTr.gameObject.GetComponent<SkeletonFadeAnimator>();
        // Destroying the fader kills its tween, and the tween's kill callback resets the colour to
        // white.
        UnityEngine.Object.Destroy(fader);
        var animTrIso = animTr.gameObject.GetComponent<IsoTransform>();
        var animPos = animTrIso.Position;
        // Puts the node back at ground height 0.
        animPos.y = 0;
        animTrIso.Position = animPos;


        var dizuoTr = _target.gameObject.transform.Find("trans_node/dizuo");

        if (dizuoTr == null)
        {
            Debug.LogWarning("building base is null");
        }
        else
        {
            dizuoTr.gameObject.SetActive(true);
        }

        shadow.SetActive(false);

    }

}
