/*
 * Updater for map files that tags itself as MapFile in Init and starts the shared
 * download-and-unzip routine right after BeginUpdate; Release and EndUpdate only defer to the
 * base.
 */
using EZFun;

public class UpdateMapFile : UpdateBase
{
    public UpdateMapFile()
    {
    }

    public override void Init(int current, int totalIndex, string version, string downloadPath)
    {
        base.Init(current, totalIndex, version, downloadPath);
        m_updateType = UpdateType.MapFile;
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
