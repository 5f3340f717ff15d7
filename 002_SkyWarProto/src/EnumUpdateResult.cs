/// <summary>
/// An updater's result (UpdateBase), bit flags: UR_OK when the package is in place, the error bits
/// when it is not, UR_NeedRestart OR-ed in by updaters whose files only load at start (DLL).
/// </summary>
public enum EnumUpdateResult
{
    UR_OK = 1,
    UR_DownLoadFailed = 2,
    UR_FileMayBeDamaged = 4,
    UR_UnzipError = 8,
    UR_NeedRestart = 16
}
