using UnityEngine;

/// <summary>
/// 地图对象加载时的一些辅助功能的代理
/// </summary>
public interface IMapObjectsLoaderDelegate
{
    /// <summary>
    /// 由于客户端使用地图只能加载基准分辨率下的内容，在加载显示范围时
    /// 需要通过转换得到，具体实现加载过程中通过这个函数接口进行转换
    /// </summary>
    /// <param name="isoPos">要得到的iso世界坐标</param>
    /// <returns>基准分辨率下的显示范围</returns>
    Rect GetViewportAtPosition(Vector3 isoPos);

    /// <summary>
    /// Objects arrive as System.Object, so handlers cast to the type they expect.
    /// </summary>
    void OnObjAppear(System.Object obj);

    void OnObjDisappear(System.Object obj);
}
