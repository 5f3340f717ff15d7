using UnityEngine;

public class ArrowLine : MonoBehaviour
{
    /// <summary>
    /// 线的起始点
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// 线的结束点
    /// </summary>
    private Vector3 targetPos;
    /// <summary>
    /// 线的宽度
    /// </summary>
    public float width = 1.0f;
    /// <summary>
    /// 构成线的顶点
    /// </summary>
    private Vector3[] vertices;
    /// <summary>
    /// 线的网格
    /// </summary>
    private Mesh mesh;
    /// <summary>
    /// 线的Transform
    /// </summary>
    private Transform tr;
    /// <summary>
    /// 是否已经初始化好了
    /// </summary>
    private bool isInitialized = false;

    /// <summary>
    /// 线的渲染器
    /// </summary>
    MeshRenderer r
    {
        get
        {
            return GetComponent<MeshRenderer>();
        }
    }

    /// <summary>
    /// 线的MeshFilter
    /// </summary>
    MeshFilter filter
    {
        get
        {
            return GetComponent<MeshFilter>();
        }
    }

    // 材质
    public Material m
    {
        get
        {
            return r.sharedMaterial;
        }
    }

    void Start()
    {
        Init();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        if (isInitialized)
        {
            return;
        }
        // 获取添加箭头线条对象的transform
        tr = GetComponent<Transform>();
        // 获取添加箭头线条对象的Mesh对象
        mesh = filter.mesh;
        // 创建出四个顶点
        vertices = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
        // 重新设置这mesh颗顶点的位置
        mesh.vertices = vertices;
        // 重算mesh的范围
        mesh.RecalculateBounds();
        // 隐藏线
        gameObject.SetActive(false);
        isInitialized = true;
    }

    /// <summary>
    /// 显示线段
    /// </summary>
    /// <param name="startPos">线段开始位置</param>
    /// <param name="targetPos">线段结束位置</param>
    /// <param name="radius">半径</param>
    public void Show(Vector3 startPos, Vector3 targetPos, float radius = 2)
    {
        // Show may run before Start; initializing here keeps Start from hiding the line later.
        // Example: start (0,0,0), target (10,0,0), radius 2 gives end (8,0,0). Ends closer than
        // 0.1 use start plus one unit on X, avoiding a zero direction.
        Init();
        // 重新设置线段的开始点
        SetStartPosition(startPos);
        // 如果起点最终的距离小于0.1
        if (Vector3.Distance(startPos, targetPos) < 0.1f)
            // 终点就是起点沿X轴增加1单位
            SetTargetPosition(startPos + new Vector3(1, 0, 0));
        // 如果起点和终点的距离，超过了0.1
        else
        {
            // 重新设置终点等于终点减去起点和终点之间方向的单位向量乘以半径
            SetTargetPosition(targetPos - (targetPos - startPos).normalized * radius);
        }
        // 重新设置Mesh的顶点
        Refresh();
        // 显示箭头
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏线
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 将世界坐标中的某个点，转换为模型坐标中的某个点
    /// </summary>
    /// <param name="worldPos"></param>
    /// <returns></returns>
    Vector3 ConvertWorldPosToModelPos(Vector3 worldPos)
    {
        // The result depends on the object's current position, rotation and scale, so Refresh must
        // run again after the object moves.
        return tr.InverseTransformPoint(worldPos);
    }

    /// <summary>
    /// 重绘线上的顶点
    /// </summary>
    public void Refresh()
    {
        // 箭头的半宽
        float halfWidth = width * 0.5f;

        // 方向向量与上方向叉乘，得到垂直方向，乘以半宽
        Vector3 dir = Vector3.Cross(targetPos - startPos, Vector3.up).normalized * halfWidth;
        // 重新设置mesh的顶点
        vertices[0] = ConvertWorldPosToModelPos(startPos - dir);
        // dir is zero when the segment is parallel to Vector3.up, leaving no width.
        vertices[3] = ConvertWorldPosToModelPos(startPos + dir);
        vertices[2] = ConvertWorldPosToModelPos(targetPos - dir);
        vertices[1] = ConvertWorldPosToModelPos(targetPos + dir);

        for (int i = 0; i < 4; i++)
        {
            Debug.Log("v" + i + ":" + vertices[i]);
        }

        mesh.vertices = vertices;
        // 重算mesh的范围
        mesh.RecalculateBounds();
        // 将两点的距离 / 宽度  存入到主贴图的x轴的缩放
        float tempDis = Vector3.Distance(startPos, targetPos);
        // Tiles the texture once per width of length: distance 6 and width 1.5 give x scale 4.
        // Width must not be zero. This edits the shared material, so every user of it changes.
        m.mainTextureScale = new Vector2(tempDis / width, 1);
    }

    /// <summary>
    /// 设置起点
    /// </summary>
    public void SetStartPosition(Vector3 pos)
    {
        // Stores only; Refresh applies it to the mesh.
        startPos = pos;
    }

    /// <summary>
    /// 设置终点
    /// </summary>
    public void SetTargetPosition(Vector3 target)
    {
        targetPos = target;
    }

    // 放大
    [ContextMenu("Test SetScale to (100,1)")]
    public void SetScale()
    {
        // Writes to the shared material, so this also affects other objects that use it.
        m.mainTextureScale = new Vector2(100, 1);
    }
}
