/// <summary>
/// Masks over an updater's EnumUpdateResult bits, as UpdateSys reads them from the end callback.
/// </summary>
public static class AssetBundleUpdateResult
{
    public const int None = 0;
    public const int Success = (int)EnumUpdateResult.UR_OK;
    public const int Error = (int)(EnumUpdateResult.UR_DownLoadFailed | EnumUpdateResult.UR_FileMayBeDamaged | EnumUpdateResult.UR_UnzipError);
    public const int Restart = (int)EnumUpdateResult.UR_NeedRestart;
}
