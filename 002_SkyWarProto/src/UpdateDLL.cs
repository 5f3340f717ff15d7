/*
 * Updater for DLL packages. Init tags it as DLL, BeginUpdate goes straight into the shared
 * download routine, and each result it reports carries the restart flag.
 */
using EZFun;

public class UpdateDLL : UpdateBase
{
    public UpdateDLL()
    {
    }

    public override void Init(int current, int totalIndex, string version, string downloadPath)
    {
        base.Init(current, totalIndex, version, downloadPath);
        m_updateType = UpdateType.DLL;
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
        // Added on every end, failures included, before the base reports the result.
        m_updateResult |= (int)EnumUpdateResult.UR_NeedRestart;
        base.EndUpdate();
    }
}
