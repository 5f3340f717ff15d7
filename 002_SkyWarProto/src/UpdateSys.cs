/*
 * Runs the client's hot-update step. Init registers one UpdateBase component per update kind and
 * starts a coroutine that waits for unpacking, downloads the version config and lets
 * CheckIsNeedUpdateGame choose between a game package update, a resource update or ending. For
 * resources, CheckIsNeedUpdateRes builds a version-sorted queue from the matching packages and
 * drops entries already recorded in the local ress.cf MD5 ledger. BeginResModuleUpdate and
 * EndResModuleUpdate then process the queue one entry at a time, writing each finished entry to
 * the ledger. EndResUpdate persists versions, removes the update components and reports through
 * the callback whether a restart is needed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using EZFun.SGame.GlobalType;

public class UpdateSys : MonoBehaviour
{
    /// <summary>
    /// Attempts per URL: the config download tries the main URL this many times, then the backup
    /// URL as many again.
    /// </summary>
    private const int m_downloadRetryMaxCount = 2;
    private int m_currentUpdateIndex;
    /// <summary>
    /// Keys are the UpdateInfo.name values that CheckIsNeedUpdateRes accepts; config entries with
    /// any other name are skipped.
    /// </summary>
    private Dictionary<string, UpdateBase> m_updateMgr = new Dictionary<string, UpdateBase>();
    /// <summary>
    /// Pending resource updates, ascending by version once built; m_currentUpdateIndex walks it.
    /// </summary>
    private List<CUpdateManager> m_updateMgrLs = new List<CUpdateManager>();

    /// <summary>
    /// Starts true and is cleared when any matching package is not flagged ignore.
    /// </summary>
    private bool m_ignoreRessUpdate = true;

    /// 版本信息
    public static PelvoRo.UpdateStruct m_versionInfo;
    private List<PelvoRo.AppUpdateInfo> m_platformUpdateInfoLs = new List<PelvoRo.AppUpdateInfo>();

    private Action<bool> m_onEndUpdate;

    private int m_downloadRetryTimes;
    private bool m_needRestart;
    public static bool m_isUpdating = false;
    public static bool m_isUpdateSuc = false; //返回登录时才判断热更是否成功 

    /// <summary>
    /// Indexed by (int)UpdateType in GetResPath, so the order must line up with UpdateType's
    /// numeric values.
    /// </summary>
    public static string[] UpdateFileSuffix = new string[] { "bytes", "assetbundle", "ezfun", "lua", "mapFile" };

    #region Update Context
    public string m_baseVersion { get; private set; }
    public string m_resVersion { get; private set; }
    public string m_publishAppVersion { get; private set; }

    #endregion Update Context

    /// <summary>
    /// Must run first: it sets the callback EndResUpdate invokes and the components the queue uses,
    /// then launches GetVersionInfoFile.
    /// </summary>
    public void Init(Action<bool> OnEndUpdate)
    {
        GameRoot.PrintConfig();
        InitUpdateJson();
        m_isUpdating = true;
        m_onEndUpdate = OnEndUpdate;

        m_baseVersion = Version.Instance.GetVersion(VersionType.Base);
        m_resVersion = Version.Instance.GetVersion(VersionType.Resource);

        m_updateMgr.Add("AssetsBundle", gameObject.AddComponent<UpdateStreamingAssets>());
        m_updateMgr.Add("DLL", gameObject.AddComponent<UpdateDLL>());
        m_updateMgr.Add("Lua", gameObject.AddComponent<UpdateLua>());
        m_updateMgr.Add("MapFile", gameObject.AddComponent<UpdateMapFile>());
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartCoroutine(GetVersionInfoFile());
    }

    private LitJson.JsonData m_localMD5Json = null;


    private string m_nextResVersion;


    private void ShowUI(bool show = true)
    {
    }
    #region ResUpdate

    #region 本地MD5


    /// <summary>
    /// Loads ress.cf as JSON mapping entry keys to the md5 last installed; with no file the ledger
    /// starts empty.
    /// </summary>
    private void ReadLocalMD5()
    {
        string path = Application.persistentDataPath + "/" + "ress.cf"; //路径
        if (System.IO.File.Exists(path))
        {
            using (System.IO.Stream stream = System.IO.File.OpenRead(path))
            {
                byte[] oByte = new byte[stream.Length];
                stream.Read(oByte, 0, oByte.Length);
                stream.Close();
                m_localMD5Json = LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(oByte));
            }
        }
        else
        {
            m_localMD5Json = new LitJson.JsonData();
        }
    }
    /// <summary>
    /// Keeps only entries newer than Constants.RESS_VERSION whose "version-name" key is absent from
    /// the ledger or holds a different md5.
    /// </summary>
    private void CheckMD5()
    {
        List<CUpdateManager> newUpdateMgr = new List<CUpdateManager>();
        for (int i = 0; i < m_updateMgrLs.Count; ++i)
        {
            string name = m_updateMgrLs[i].m_version + "-" + m_updateMgrLs[i].m_updateInfo.name;
            string md5 = m_updateMgrLs[i].m_updateInfo.md5;
            //比打包初始版本号低,过滤掉
            if (Version.GetVersionCode(m_updateMgrLs[i].m_version) <= Version.GetVersionCode(Constants.RESS_VERSION))
                continue;
            if (m_localMD5Json != null && EZFunTools.JsonDataContainsKey(m_localMD5Json, name) && m_localMD5Json[name].ToString() == md5)//已经下载了
            {
                continue;
            }
            newUpdateMgr.Add(m_updateMgrLs[i]);
        }
        m_updateMgrLs.Clear();
        m_updateMgrLs = newUpdateMgr;
    }

    /// <summary>
    /// Keys have the form version-name-lang with lang lowercased, e.g. "1.0.5-Lua-en"; surviving
    /// entries keep their order.
    /// </summary>
    private void CheckLangAndMD5()
    {
        List<CUpdateManager> newUpdateMgr = new List<CUpdateManager>();
        for (int i = 0; i < m_updateMgrLs.Count; ++i)
        {
            var lang = m_updateMgrLs[i].m_updateInfo.lang.ToLower();
            string name = m_updateMgrLs[i].m_version + "-" + m_updateMgrLs[i].m_updateInfo.name + "-" + lang;
            string md5 = m_updateMgrLs[i].m_updateInfo.md5;
            bool updated = false;
            // Language-neutral entries are dropped when not newer than RESS_VERSION.
            if (lang == string.Empty)
            {
                //比打包初始版本号低,过滤掉
                if (Version.GetVersionCode(m_updateMgrLs[i].m_version) <= Version.GetVersionCode(Constants.RESS_VERSION))
                    updated = true;
            }
            else
            {
                // Language entries whose version equals the package version always pass this rule;
                // others are dropped when their code is below
                // Version.Instance.GetVersion(Constants.RESS_VERSION).
                string UpdateLocalResCode = Version.Instance.GetVersion(VersionType.PackageVersion);
                if (Version.GetVersionCode(UpdateLocalResCode) != Version.GetVersionCode(m_updateMgrLs[i].m_version))
                {
                    //比打包初始版本号低,过滤掉
                    if (Version.GetVersionCode(m_updateMgrLs[i].m_version) < Version.Instance.GetVersion(Constants.RESS_VERSION))
                        updated = true;
                }
            }

            // Matches the key EndResModuleUpdate writes, which uses the UpdateType name, so this
            // only hits when UpdateInfo.name equals that name.
            if (m_localMD5Json != null && EZFunTools.JsonDataContainsKey(m_localMD5Json, name) && m_localMD5Json[name].ToString() == md5)//已经下载了
            {
                updated = true;
                Debug.Log("CheckLangAndMD5 md5 skip=>" + m_updateMgrLs[i].m_version);
            }
            if (!updated)
            {
                newUpdateMgr.Add(m_updateMgrLs[i]);
            }
        }
        m_updateMgrLs.Clear();
        m_updateMgrLs = newUpdateMgr;
    }

    /// <summary>
    /// Rewrites the whole file on each call, so progress survives if the app quits between queue
    /// entries.
    /// </summary>
    private void SetLocalMD5(string name, string md5)
    {
        LitJson.JsonData value = new LitJson.JsonData(md5);
        m_localMD5Json[name] = value;
        SaveLocalMD5File();
    }
    /// <summary>
    /// On a write error the message is logged and the in-memory ledger stays ahead of the file.
    /// </summary>
    private void SaveLocalMD5File()
    {
        try
        {
            System.IO.StreamWriter filewrite = new System.IO.StreamWriter(Application.persistentDataPath + "/ress.cf");
            string str = LitJson.JsonMapper.ToJson(m_localMD5Json);
            filewrite.Write(str);
            filewrite.Close();
        }
        catch (Exception e)
        {
            Debug.LogError("version file error:" + e.Message);
        }
    }
    #endregion


    #region 解压需要更新的最低配置版本资源
    private static LitJson.JsonData m_updateJson = null;
    /// <summary>
    /// Keeps the "list" array of the localized table; if the file cannot be read it logs and leaves
    /// m_updateJson as it was.
    /// </summary>
    private void InitUpdateJson()
    {
        var curLang = TCoreSystem<I18nSys>.Instance.Lang;
        string path = Application.streamingAssetsPath + "/TableData/" + curLang.ToString().ToLower() + "/";
        var bytes = EZFunTools.ReadFile(path + "ResUpdateTxtList.json");
        if (bytes == null)
        {
            Debug.LogError("InitUpdateJson No File :" + (path + "ResUpdateTxtList.json"));
            return;
        }
        m_updateJson = LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(bytes))["list"];
    }
    /// <summary>
    /// Linear search comparing IDs as strings; literal backslash-n pairs become real newlines.
    /// Empty string when the table is not loaded or no row matches.
    /// </summary>
    public static string GetUpdateTxt(int id)
    {
        if (m_updateJson == null)
        {
            return string.Empty;
        }
        for (int i = 0; i < m_updateJson.Count; i++)
        {
            var imp = m_updateJson[i];
            if (imp["ID"].ToString() == id.ToString())
            {
                string text = imp["text"].ToString();
                text = text.Replace("\\n", "\n");
                return text;
            }
        }
        return string.Empty;
    }

    private bool m_unpackDone;
    private bool m_needUnpack;
    private void CheckNeedShowUnpackWin()
    {
    }

    /// <summary>
    /// Waits one frame, stores the resource version in PlayerPrefs and sets m_unpackDone, which
    /// releases the wait in GetVersionInfoFile.
    /// </summary>
    private IEnumerator UnpackWinCoroutine()
    {
        yield return null;
        PlayerPrefs.SetInt("LocalAssetsBundleVersition", Version.Instance.GetRessVersion());
        ShowUI(false);
        m_unpackDone = true;
    }
    #endregion 解压需要更新的最低配置版本资源
    IEnumerator GetVersionInfoFile()
    {
        // Set optimistically, then overwritten with the download outcome.
        m_isUpdateSuc = true;

        CheckNeedShowUnpackWin();
        while (!m_unpackDone)
        {
            yield return null;
        }

        yield return null;

        bool isDownloadSuc = false;
        var url = Constants.UPDATE_URL + Constants.UPDATE_CONFIG_FILE;
        bool tryBakUrl = false;
        // With a max of 2: main URL at counts 0 and 1; at 2 the switch to the backup resets the
        // count; backup at 0 and 1; at 2 with tryBakUrl set the loop ends, so four attempts at
        // most.
        while (m_downloadRetryTimes < m_downloadRetryMaxCount || !tryBakUrl)
        {
            if (m_downloadRetryTimes >= m_downloadRetryMaxCount)
            {
                //使用备用url
                url = Constants.UPDATE_URL_BAK + Constants.UPDATE_CONFIG_FILE;
                m_downloadRetryTimes = 0;
                tryBakUrl = true;
            }
            WWW webRequest = new WWW(url);
            float beginTime = Time.realtimeSinceStartup;
            bool timeOut = false;
            // Gives up after 15 seconds of real time, which ignores Time.timeScale.
            while (!webRequest.isDone && !timeOut)
            {
                if ((Time.realtimeSinceStartup - beginTime) >= 15.0f)
                {
                    timeOut = true;
                }
                yield return new WaitForEndOfFrame();
            }
            // A timed-out request with no error takes neither branch and just counts as a failed
            // try.
            if (webRequest.error != null)
            {
                Debug.LogError(webRequest.error);
            }
            else if (!timeOut)
            {
                isDownloadSuc = true;
                m_versionInfo = LitJson.JsonMapper.ToObject<PelvoRo.UpdateStruct>(webRequest.text);
                webRequest.Dispose();
                break;
            }
            ++m_downloadRetryTimes;
        }
        m_isUpdateSuc = isDownloadSuc;
        if (isDownloadSuc)
        {
            CheckIsNeedUpdateGame();
        }
        else
        {
            EndResUpdate();
        }
    }

    /// <summary>
    /// Exactly one continuation follows: HandleIgnoreGameUpdate when a newer game package exists,
    /// CheckIsNeedUpdateRes when this base version and platform have resource packages, else
    /// EndResUpdate.
    /// </summary>
    private void CheckIsNeedUpdateGame()
    {
        // The entry for the current publish platform wins and stops the search; before that, each
        // -1 entry overwrites the fallback, so the last one seen stays when no platform entry
        // matches.
        for (int i = 0; i < m_versionInfo.svr_info.Count; i++)
        {
            var svrInfo = m_versionInfo.svr_info[i];
            if (svrInfo.appNameIndex == (int)Version.Instance.GetPublishSDKPlatform())
            {
                m_publishAppVersion = svrInfo.version;
                break;
            }
            if (svrInfo.appNameIndex == -1)
            {
                m_publishAppVersion = svrInfo.version;
            }
        }
        //发布服版本号比客户端版本号低,不走更新流程
        if (Version.Instance.GetVersion(m_publishAppVersion) <
            Version.Instance.GetVersion(Version.Instance.GetVersion(VersionType.PackageVersion)))
        {
            EndResUpdate();
            return;
        }

        //不处理编辑器
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            EndResUpdate();
            return;
        }

        // Cleared by the package check when a newer game version is found and by the loop below
        // when base version and platform match.
        bool nothisversion = true;
        bool nothisplatform = true;
        //游戏版本强制更新
        bool hasGameVersion = false;
        bool gameVersionIngore = false;
        string gameVersionUrl = string.Empty;
        string updateDesc = string.Empty;
        bool needUpdate = false;

        // For the current platform or the generic -1 entry: a version above the package version is
        // a required update, a higher m_maxVersion alone makes it ignorable, otherwise only
        // description and URL are recorded.
        System.Action<List<PelvoRo.PackageURL>, bool> checkGameVersionUpdate = (packUrl, isFenbao) =>
        {
            int curPlatType = (int)Version.Instance.GetPublishSDKPlatform();
            for (var i = 0; i < packUrl.Count; i++)
            {
                var tmp = packUrl[i];
                bool findThisPlatform = false;
                //-1为通用地址
                if (tmp.platform == curPlatType || tmp.platform == -1)
                {
                    if (Version.GetVersionCode(tmp.version) > Version.GetVersionCode(Version.Instance.GetVersion(VersionType.PackageVersion)))
                    {
                        needUpdate = true;
                        findThisPlatform = true;
                        gameVersionIngore = false;
                    }
                    else if (Version.GetVersionCode(tmp.m_maxVersion) > Version.GetVersionCode(Version.Instance.GetVersion(VersionType.PackageVersion)))
                    {
                        needUpdate = true;
                        findThisPlatform = true;
                        gameVersionIngore = true;
                    }
                    else
                    {
                        updateDesc = tmp.m_updateDesc;
                        gameVersionUrl = tmp.update_url;
                    }

                    if (findThisPlatform)
                    {
                        nothisversion = false;
                        nothisplatform = false;
                        hasGameVersion = true;
                        // Found updates get a localized description; the no-update branch stores
                        // it raw.
                        updateDesc = TCoreSystem<I18nSys>.Instance.GetLangContent(tmp.m_updateDesc);
                        gameVersionUrl = tmp.update_url;
                    }

                    //通用地址找到之后，继续找平台地址
                    //平台地址找到之后，停止
                    if (tmp.platform == curPlatType)
                    {
                        break;
                    }
                    else
                    {
                        //fb出现大包直接下载游戏的需求
                        string dirName = "sgame";
                        // After a generic entry the URL gets "sgame.apk" appended; a later
                        // matching entry replaces gameVersionUrl.
                        gameVersionUrl = gameVersionUrl + dirName + ".apk";
                    }
                }
            }

        };
        // Android reads fenbao_package_url, other platforms package_url.
        if (Application.platform == RuntimePlatform.Android)
        {
            checkGameVersionUpdate(m_versionInfo.fenbao_package_url, true);
        }
        else
        {
            checkGameVersionUpdate(m_versionInfo.package_url, false);
        }

        m_platformUpdateInfoLs.Clear();

        for (int i = 0; i < m_versionInfo.update_package_info.Count; ++i)
        {
            var updatePackInfo = m_versionInfo.update_package_info[i];
            if (updatePackInfo.version.Equals(m_baseVersion))
            {
                nothisversion = false;
                for (int j = 0; j < updatePackInfo.app_update_info.Count; ++j)
                {
                    var appUpdateInfo = updatePackInfo.app_update_info[j];

                    //测试服ID列表,为空时才按平台匹配
                    List<int> testSvrIDs = new List<int>();
                    // Non-numeric items in the comma list are skipped; a package listing any test
                    // server ID is never added here.
                    if (!string.IsNullOrEmpty(appUpdateInfo.m_testSvrIDLs))
                    {
                        string[] idList = appUpdateInfo.m_testSvrIDLs.Split(",".ToCharArray());
                        if (idList != null)
                        {
                            for (int n = 0; n < idList.Length; n++)
                            {
                                int svrID = 0;
                                if (int.TryParse(idList[n], out svrID))
                                {
                                    testSvrIDs.Add(svrID);
                                }
                            }
                        }
                    }
                    if (testSvrIDs.Count == 0)
                    {
                        // On the sgame_googleplay base platform every package passes this test;
                        // appNameIndex 0 is added for all platforms.
                        if (appUpdateInfo.appNameIndex == (int)Version.Instance.GetBasePlatform() || Version.Instance.GetBasePlatform() == BasePlatform.sgame_googleplay)
                        {
                            nothisplatform = false;
                            AddPlatformUpdateInfo(appUpdateInfo);
                        }
                        //处理更新公共包
                        if (appUpdateInfo.appNameIndex == 0)
                        {
                            nothisplatform = false;
                            AddPlatformUpdateInfo(appUpdateInfo);
                        }
                    }
                }
            }
        }
        // Recorded before branching, so every path sees the package text and URL.
        Version.Instance.SetPackageInfo(updateDesc, gameVersionUrl);

        if (hasGameVersion)
        {
            HandleIgnoreGameUpdate(gameVersionIngore, gameVersionUrl, updateDesc);
        }
        else if (!nothisversion && !nothisplatform)
        {
            CheckIsNeedUpdateRes();
        }

        if (nothisversion)
        {
            Debug.LogError("update error no this version " + m_baseVersion);
            EndResUpdate();
        }
        else if (nothisplatform)
        {
            Debug.LogError("update error no this platform " + Version.Instance.GetPublishSDKPlatform());
            EndResUpdate();
        }
    }

    /// <summary>
    /// One package per version: the first seen stays, except that a platform-specific package
    /// replaces a shared one (appNameIndex 0) of the same version.
    /// </summary>
    private void AddPlatformUpdateInfo(PelvoRo.AppUpdateInfo platInfo)
    {
        var findOne = m_platformUpdateInfoLs.Find((findValue) => { return findValue.version == platInfo.version; });
        if (findOne == null)
        {
            m_platformUpdateInfoLs.Add(platInfo);
        }
        else
        {
            if (platInfo.appNameIndex != 0 && findOne.appNameIndex == 0)//平台资源优先于公共库
            {
                m_platformUpdateInfoLs.Remove(findOne);
                m_platformUpdateInfoLs.Add(platInfo);
            }
        }
    }

    private void CheckIsNeedUpdateRes()
    {
        ReadLocalMD5();
        for (int i = 0; i < m_platformUpdateInfoLs.Count; ++i)
        {
            PelvoRo.AppUpdateInfo platUpdateInfo = m_platformUpdateInfoLs[i];
            for (int j = 0; j < platUpdateInfo.UpdateInfo.Count; ++j)
            {
                PelvoRo.UpdateInfo updateInfo = platUpdateInfo.UpdateInfo[j];
                if (m_updateMgr.ContainsKey(updateInfo.name))
                {
                    // DLL entries use mutex mode, so only the newest DLL package is queued; other
                    // kinds get one entry per package.
                    AddUpdateInfo(new CUpdateManager(m_updateMgr[updateInfo.name], updateInfo, platUpdateInfo.version, platUpdateInfo.appNameIndex), updateInfo.name == "DLL");
                }
                if (!platUpdateInfo.ignore)
                {
                    m_ignoreRessUpdate = false;
                }
            }
        }
        
        // Subtracting version codes gives ascending order, so updates apply oldest first.
        m_updateMgrLs.Sort((CUpdateManager x, CUpdateManager y) => { return Version.GetVersionCode(x.m_version) - Version.GetVersionCode(y.m_version); });
        CheckLangAndMD5();

        CheckUpdate();
    }

    /// <summary>
    /// Nameless entries are dropped. In mutex mode a same-named entry is replaced only by a
    /// strictly higher version: DLL 1.0.3 replaces 1.0.2, while 1.0.2 after 1.0.3 is discarded.
    /// </summary>
    private void AddUpdateInfo(CUpdateManager updateMgr, bool mutex)
    {
        if (string.IsNullOrEmpty(updateMgr.m_updateInfo.name))
        {
            return;
        }
        if (mutex)
        {
            var findOne = m_updateMgrLs.Find((findValue) => { return findValue.m_updateInfo.name == updateMgr.m_updateInfo.name; });
            if (findOne == null)
            {
                m_updateMgrLs.Add(updateMgr);
            }
            else
            {
                if (Version.GetVersionCode(findOne.m_version) < Version.GetVersionCode(updateMgr.m_version))
                {
                    m_updateMgrLs.Remove(findOne);
                    m_updateMgrLs.Add(updateMgr);
                }
            }
        }
        else
        {
            m_updateMgrLs.Add(updateMgr);
        }
    }

    /// <summary>
    /// With a URL the flow stops at opening it; without one it falls back to the resource check.
    /// </summary>
    private void OpenGameUpdateURL(string url)
    {
        if (!string.IsNullOrEmpty(url))
        {
            Application.OpenURL(url);
        }
        else
        {
            CheckIsNeedUpdateRes();
        }
    }

    /// <summary>
    /// An empty queue means nothing to download, so the update ends at once.
    /// </summary>
    private void CheckUpdate()
    {
        if (m_updateMgrLs.Count <= 0)
        {
            EndResUpdate();
        }
        else
        {
            HandleIgnoreResUpdate();
        }
    }

    private void HandleIgnoreGameUpdate(bool ignore, string url, string updateDesc)
    {
    }

    /// <summary>
    /// Sizes are summed in bytes while the highest queued version is tracked; 5242880 bytes gives
    /// "5.00MB", and 1000 bytes, under 0.01 MB, shows as "0.01MB".
    /// </summary>
    private void HandleIgnoreResUpdate()
    {
        int size = 0;
        string version = string.Empty;
        for (int i = 0; i < m_updateMgrLs.Count; i++)
        {
            size += m_updateMgrLs[i].m_updateInfo.size;
            if (string.IsNullOrEmpty(version) || Version.GetVersionCode(m_updateMgrLs[i].m_version) > Version.GetVersionCode(version))
            {
                version = m_updateMgrLs[i].m_version;
            }
        }
        float mb = size * 1f / 1024 / 1024;
        if (mb < 0.01f)
        {
            mb = 0.01f;
        }
        string sizeStr = mb.ToString("0.00") + "MB";
    }

    private void BeginResUpdate()
    {
        ShowUI();
        BeginResModuleUpdate();
    }

    /// <summary>
    /// Saves the resource version as advanced by finished entries and the published app version,
    /// falling back to the package version when the server set none, then removes the four
    /// components and passes m_needRestart to the Init callback.
    /// </summary>
    private void EndResUpdate()
    {
        Version.Instance.SetVersion(VersionType.Resource, m_resVersion);
        if (string.IsNullOrEmpty(m_publishAppVersion))
        {
            m_publishAppVersion = Version.Instance.GetVersion(VersionType.PackageVersion);
        }
        Version.Instance.SetVersion(VersionType.PublishedAppVersion, m_publishAppVersion);
        foreach (KeyValuePair<string, UpdateBase> kv in m_updateMgr)
        {
            Destroy(kv.Value);
        }
        m_isUpdating = false;
        ShowUI(false);
        m_onEndUpdate(m_needRestart);
    }

    /// <summary>
    /// Download base is CDN/baseVersion/gameEnum/version/ with a 1-based position, e.g. Init(1, 3,
    /// ...) for the first of three; the callback re-enters here for the next entry, and past the
    /// end the update finishes.
    /// </summary>
    private void BeginResModuleUpdate()
    {
        if (m_currentUpdateIndex < m_updateMgrLs.Count)
        {
            CUpdateManager cur = m_updateMgrLs[m_currentUpdateIndex];
            var extPath = Constants.M_CDN_URL + m_baseVersion + "/" + cur.m_gameEnum + "/" + cur.m_version + "/";
            cur.m_updateBase.Init(m_currentUpdateIndex + 1, m_updateMgrLs.Count, cur.m_version, extPath);
            cur.m_updateBase.BeginUpdate(cur.m_updateInfo, EndResModuleUpdate);
        }
        else
        {
            EndResUpdate();
        }
    }

    /// <summary>
    /// Flags are tested as bits in the order Error, Restart, Success, so any result with Error set
    /// is never treated as success; on error the index does not advance and nothing more is started
    /// here. Restart and success both record the md5 under version-type-lang and move on, Restart
    /// also marking that a restart is needed.
    /// </summary>
    private void EndResModuleUpdate(int type, int updateResult, string version, string md5, string lang)
    {
        if ((updateResult & AssetBundleUpdateResult.Error) != 0)
        {
            //严重错误，不可继续
        }
        else if ((updateResult & AssetBundleUpdateResult.Restart) != 0)
        {
            ++m_currentUpdateIndex;
            SetLocalMD5(version + "-" + ((UpdateType)type).ToString() + "-" + lang.ToLower(), md5);
            m_needRestart = true;
            m_resVersion = version;
            BeginResModuleUpdate();
        }
        else if ((updateResult & AssetBundleUpdateResult.Success) != 0 || updateResult == AssetBundleUpdateResult.None)
        {
            ++m_currentUpdateIndex;
            SetLocalMD5(version + "-" + ((UpdateType)type).ToString() + "-" + lang.ToLower(), md5);
            m_resVersion = version;
            BeginResModuleUpdate();
        }
    }
    #endregion ResUpdate
}
