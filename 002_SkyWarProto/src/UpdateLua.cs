/*
 * Updater for Lua packages that tags itself as Lua in Init and starts the shared
 * download-and-unzip routine right after BeginUpdate; Release and EndUpdate only defer to the
 * base.
 */
using EZFun;

public class UpdateLua : UpdateBase
{
    public UpdateLua()
    {
    }

    public override void Init(int current, int totalIndex, string version, string downloadPath)
    {
        base.Init(current, totalIndex, version, downloadPath);
        m_updateType = UpdateType.Lua;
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
