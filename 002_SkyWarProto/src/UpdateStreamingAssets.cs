/*
 * Updater for full resource packages, tagged as AssetsBundle in Init. BeginUpdate hands over to
 * the shared download-and-unzip routine, and Release and EndUpdate add nothing to the base
 * behavior.
 */
using EZFun;

/// <summary>
/// 更新全资源
/// </summary>
public class UpdateStreamingAssets : UpdateBase
{
    public UpdateStreamingAssets()
    {
    }
    
    public override void Init(int current, int totalIndex, string version, string downloadPath)
    {
        base.Init(current, totalIndex, version, downloadPath);
        m_updateType = UpdateType.AssetsBundle;
        
    }

    public override void Release()
    {
        base.Release();
    }

    public override void BeginUpdate(PelvoRo.UpdateInfo updateInfo, UpdateEndCB endCallBack)
    {
        base.BeginUpdate(updateInfo, endCallBack);
        DownloadUpdateFiles();
    }

    public override void EndUpdate()
    {
        base.EndUpdate();
    }
}
