/*
 * Sets up the runtime support for a login and payment SDK layer. BELNELIOParam holds string login
 * codes, and BELNELIOPlatform converts between those codes, ePlatformChannel values and config
 * type names. ZendeRixTools is a lazily created, scene-persistent MonoBehaviour singleton. It
 * loads the GameData.cf list from StreamingAssets, copies one chosen entry into a dictionary, and
 * builds request URLs from that entry's host, a path picked by HttpType and an accumulated list of
 * query tokens. It also runs WWW requests with a 10 second limit and keeps the guest ID and last
 * login type in PlayerPrefs. UpdateGameDataConfigByType has to run before GetCurHttpInfoByType, or
 * the host part of every URL is empty.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LitJson;
using System.Security.Cryptography;


namespace zenderix.unity3d
{
    #region SDK配置参数
    /// <summary>
    /// Login codes are compared as strings by value. "0" means auto, "1" to "6" are concrete
    /// channels and "7" is debug. They are static fields rather than constants, so the comparisons
    /// in BELNELIOPlatform and ZendeRixTools always use whatever the current values are.
    /// </summary>
    public class BELNELIOParam
    {
        //登录参数
        public static string m_strLoginAuto = "0";
        public static string m_strLoginQQ = "1";
        public static string m_strLoginWx = "2";
        public static string m_strLoginGuest = "3";
        public static string m_strLoginFaceBook = "4";
        public static string m_strLoginGameCenter = "5";
        public static string m_strLoginGoogle = "6";

        //debug
        public static string m_strDebug = "7";
    }

    #endregion

    #region SDK回调参数包
    /// <summary>
    /// 回调参数
    /// </summary>
    /// 
    public class TortaDorTokenData
    {
        public eResultInfo m_eErrorCode;//错误码
        public string m_strErrorInfo;//错误信息
        public string m_strChannel;//渠道ID
        public string m_strOpenID;//平台ID
        public string m_strTortaDorOpenID;//EZFun唯一ID
        public string m_strTortaDorToken;//Token
        public string m_strTime;
        public string m_strKeyIndex;//Token key
    }


    /// <summary>
    /// Result holder for account binding, with only an error code and a message.
    /// </summary>
    public class BELNELIOBindAccount
    {
        public eResultInfo m_eErrorCode;//错误码
        public string m_strErrorInfo;//错误信息
    }

    /// <summary>
    /// Result holder for a payment, adding the order ID to the error code and message.
    /// </summary>
    public class TortaDorPayData
    {
        public eResultInfo m_eErrorCode;//错误码
        public string m_strErrorInfo;//错误信息
        public string m_strOrderID;//订单ID
    }

    #endregion


    #region EZSDK平台管理
    /// <summary>
    /// Plain class with no Unity dependency, created on the first read of Instance and shared from
    /// then on.
    /// </summary>
    internal class BELNELIOPlatform
    {
        public static BELNELIOPlatform Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new BELNELIOPlatform();
                }


                return _Instance;
            }

            
        }

        static BELNELIOPlatform _Instance = null;

        /// <summary>
        /// Entry order must match ePlatformChannel values 0 to 6, so a new channel has to go in at
        /// the same position in both.
        /// </summary>
        string[] m_strPlatformName = new string[] { "auto", "guest", "google", "facebook", "gamecenter","yyb","debug" };
        public string GetPlatfromName(ePlatformChannel name)
        {
            int id = (int)name;
            // The enum value is used directly as the index. For example, gamecenter (4) gives
            // "gamecenter", while platform_end (7) is past the end of the array and throws
            // IndexOutOfRangeException.
            return m_strPlatformName[id];
        }


        /// <summary>
        /// Maps a BELNELIOParam login code to a config type name. QQ and Wx share "yyb", and any
        /// unknown code, including "0", falls back to "auto".
        /// </summary>
        public string GetGameDataKeyByLoginType(string strLoginType)
        {
            string strKey = "";

            if (strLoginType == BELNELIOParam.m_strLoginGoogle)
            {
                strKey = GetPlatfromName(ePlatformChannel.google);
            }
            else if (strLoginType == BELNELIOParam.m_strLoginFaceBook)
            {
                strKey = GetPlatfromName(ePlatformChannel.facebook);
            }
            else if (strLoginType == BELNELIOParam.m_strLoginGameCenter)
            {
                strKey = GetPlatfromName(ePlatformChannel.gamecenter);
            }
            else if (strLoginType == BELNELIOParam.m_strLoginGuest)
            {
                strKey = GetPlatfromName(ePlatformChannel.guest);
            }
            else if (strLoginType == BELNELIOParam.m_strLoginQQ || strLoginType == BELNELIOParam.m_strLoginWx)
            {
                strKey = GetPlatfromName(ePlatformChannel.yyb);
            }
            else if (strLoginType == BELNELIOParam.m_strDebug)
            {
                strKey = GetPlatfromName(ePlatformChannel.debug);
            }
            else
            {
                strKey = GetPlatfromName(ePlatformChannel.auto);
            }

            return strKey;
        }

        /// <summary>
        /// Reverse of GetGameDataKeyByLoginType, but it is not symmetric. "yyb", "debug" and any
        /// unknown name all become "0", so QQ code "1" maps to "yyb" and then back to "0".
        /// </summary>
        public string GetBELNELIOParamLogin(string strConfig)
        {
            string strKey = "";

            if (strConfig == "guest")
            {
                strKey = BELNELIOParam.m_strLoginGuest;
            }
            else if (strConfig == "google")
            {
                strKey = BELNELIOParam.m_strLoginGoogle;
            }
            else if (strConfig == "facebook")
            {
                strKey = BELNELIOParam.m_strLoginFaceBook;
            }
            else if (strConfig == "gamecenter")
            {
                strKey = BELNELIOParam.m_strLoginGameCenter;
            }
            else
            {
                strKey = BELNELIOParam.m_strLoginAuto;
            }

            return strKey;
        }


    }

    #endregion

    #region iOS调用实现
    /// <summary>
    /// Every override here has an empty body. GetDeviceID returns an empty string, so calls through
    /// this class change nothing and produce no callbacks.
    /// </summary>
    internal class EZSDKiOS : BELNELIO
    {

        public EZSDKiOS(string strPackageName)
        {

            // Calls the virtual InitSDK from the constructor, which is empty in this class.
            InitSDK(strPackageName);
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// 
        public override void InitSDK(string strPackageName)
        {
        }

        /// <summary>
		/// 用户操作
		/// </summary>
        public override void Login(string strLogin = "")
        {

        }
        public override void Restore(bool isSandBox)
        {
        }
        //指定帐号的商品恢复
        //参数  商品ID
        public override void RestoreProductID(string strProductID)
        {
        }
        public override void Pay(string strOrder, string strJson, string strCustom, string strParam, string strServerParam = "")
        {
        }
        //支付成功后前端调用
        //参数1 商品ID
        //参数2 订单号
        public override void PayFinishSuc(string strProductID, string strSerialnumber)
        {

        }
        /// <summary>
		/// 设备号
		/// </summary>
		/// <returns>The device I.</returns>
		/// 
        public override string GetDeviceID()
        {
            return "";
        }

        /// <summary>
		/// 登出
		/// </summary>
		public override void Logout()
        {
        }

        /// <summary>
        /// 角色创建
        /// </summary>
        /// <param name="strJson">Str json．</param>
        public override void CreatRole(string strJson)
        {

        }
        /// <summary>
        /// 进入游戏
        /// </summary>
        /// <param name="strJson">Str json．</param>
        public override void EnterGame(string strJson)
        {

        }
        /// <summary>
        /// 游戏升级
        /// </summary>
        /// <param name="strJson">Str json．</param>
        public override void GameUpdeteLevel(string strJson)
        {

        }
        /// <summary>
        /// 角色退出
        /// </summary>
        public override void ExitGame()
        {
        }

        /// <summary>
        /// 根据Guid 获取本地保存设备UUID
        /// </summary>
        public override void GetGuestUUIDByGuid(string Guid)
        {
        }
    }

    #endregion

    #region Http参数结构体
    //参数结构体
    internal class TokenStruct
    {
        /// <summary>
        /// One query parameter, kept in insertion order in ZendeRixTools' token list.
        /// </summary>
        public string m_strName = "";
        public string m_strValue = "";
        public TokenStruct(string strName, string strValue)
        {
            m_strName = strName;
            m_strValue = strValue;
        }

        public string GetParams()
        {
            // Only the value is URL-escaped, and the name is inserted as is. For example, name
            // "uid" with value "a&b" gives "&uid=a%26b". The leading "&" means the first parameter
            // follows the "?" of the path as "?&".
            return string.Format("&{0}={1}", m_strName, WWW.EscapeURL(m_strValue));
        }
    }

    #endregion

    #region 配置文件
    //配置文件
    class ListEZSDSKGameDate
    {
        /// <summary>
        /// The field name has to match the top-level JSON key, because JsonMapper fills the object
        /// by name.
        /// </summary>
        public List<GameData> BELNELIO;
        public ListEZSDSKGameDate()
        {
            BELNELIO = new List<GameData>();
        }
    }

    /// <summary>
    /// Every field starts as "", so a key missing from the JSON, or a lookup with no match, leaves
    /// empty strings rather than nulls.
    /// </summary>
    class GameData
    {
        public string GameID;
        public string type;
        public string PackageName;
        public string Https;
        public string Https_Debug; 
        public string LoginChannelID;
        public string PayChannelID;

        public GameData()
        {
            GameID = "";
            type = "";
            PackageName = "";
            Https = "";
            Https_Debug = "";
            LoginChannelID = "";
            PayChannelID = "";
        }
    }
    #endregion

    #region EZSDK管理类
    internal class ZendeRixTools : MonoBehaviour
    {
        /// <summary>
        /// Name given to the root GameObject that carries this component.
        /// </summary>
        private const string m_strCallBack = "ZendeRixRoot";
        /// <summary>
        /// Query parameters shared by every URL build until CleanTokenStructData empties the list.
        /// </summary>
        private List<TokenStruct> m_listTokenData = new List<TokenStruct>();//储存http参数
        /// <summary>
        /// Copy of the currently selected config entry, read by GetGameDataConfigByType.
        /// </summary>
        private Dictionary<GameDataConfig, string> m_DictGameData = new Dictionary<GameDataConfig, string>();

        /// <summary>
        /// Type name of the entry currently loaded into the dictionary, used to skip reloading the
        /// same type.
        /// </summary>
        private string m_strGameDataConfig = "";
        private static ZendeRixTools _Instance = null;

        public delegate void ReadWWW(string strText);
        /// <summary>
        /// Cached config list. A non-empty list means the file has already been read and parsed.
        /// </summary>
        private List<GameData> m_listBELNELIOGameDate = new List<GameData>();
        /// <summary>
        /// The first access creates a GameObject, adds this component and marks it
        /// DontDestroyOnLoad, so the instance survives scene changes.
        /// </summary>
        public static ZendeRixTools Instance
        {
            get
            {
                if (_Instance == null)
                {
                    GameObject tmp = new GameObject();
                    tmp.name = m_strCallBack;
                    m_objGameObject = tmp;
                    _Instance = m_objGameObject.AddComponent<ZendeRixTools>();
                    DontDestroyOnLoad(m_objGameObject);
                }
                return _Instance;
            }
        }

        static GameObject m_objGameObject = null;

        //SDK根节点
        public GameObject GetGameobjectRoot()
        {
            return m_objGameObject;
        }

        /// <summary>
        /// The callback gets the response text, or "-1" on timeout or on any WWW error. A response
        /// body that is literally "-1" therefore looks the same as a failure to the caller. The
        /// form, when given, makes the request a POST.
        /// </summary>
        IEnumerator WWWCoroutine(string strUrl, ReadWWW cb, WWWForm from = null)
        {
            float startTime = Time.realtimeSinceStartup;
            WWW wwwInfo = null;
            if (from == null)
            {
                wwwInfo = new WWW(strUrl);
            }
            else {
                wwwInfo = new WWW(strUrl, from);
            }
            // Time.realtimeSinceStartup is used so the 10 second limit ignores Time.timeScale and
            // pauses of game time.
            while (!wwwInfo.isDone && Time.realtimeSinceStartup - startTime < 10)
            {
                // Waits roughly one frame between checks of isDone.
                yield return new WaitForSeconds(Time.deltaTime);
            }

            // This tests the elapsed time, not isDone. A request that finishes at 10.02 seconds is
            // still reported as "-1".
            if (Time.realtimeSinceStartup - startTime >= 10)
            {
                cb("-1");
                //time out
            }
            else
            {
                if (string.IsNullOrEmpty(wwwInfo.error))
                {
                    cb(wwwInfo.text);
                }
                else
                {
                    BELNELIOEncrypte.DebugLog("wwwInfo.error:" + wwwInfo.error);
                    cb("-1");
                    //fail
                }
            }
        }

        /// <summary>
        /// A null callback returns without sending anything. Requests started here are always GET,
        /// because no form is passed.
        /// </summary>
        public void StartWWWW(string strUrl, ReadWWW cb)
        {
            if (cb == null)
                return;
            StartCoroutine(WWWCoroutine(strUrl, cb));
        }

        #region 配置信息操作

        static ListEZSDSKGameDate m_lsBELNELIOGameDate = new ListEZSDSKGameDate();

        /// <summary>
        /// The file is read and parsed only once and served from the cache afterwards. With
        /// isEntryConfig true the bytes go through BELNELIOEncrypte.Decrypte with 4 before UTF-8
        /// decoding, and with false they are read as plain JSON. The expected shape is an object
        /// whose "BELNELIO" key holds an array of GameData entries.
        /// </summary>
        public List<GameData> GetBELNELIOGameDataList(bool isEntryConfig = true)
        {
            if (m_listBELNELIOGameDate.Count > 0)
            {
                return m_listBELNELIOGameDate;
            }

            string strPath = Application.streamingAssetsPath + "/GameData.cf";
            byte[] buff = ReadFile(strPath);
            if (isEntryConfig)
            {
                buff = BELNELIOEncrypte.Decrypte(buff, 4);
            }

            m_lsBELNELIOGameDate = JsonMapper.ToObject<ListEZSDSKGameDate>(Encoding.UTF8.GetString(buff));
            m_listBELNELIOGameDate = m_lsBELNELIOGameDate.BELNELIO;

            return m_listBELNELIOGameDate;
        }

        /// <summary>
        /// A null, empty or "auto" type returns the first entry. Otherwise the first entry whose
        /// type matches exactly is returned, and no match gives a new GameData with all fields "",
        /// never null.
        /// </summary>
        public GameData GetBELNELIOGameDataInfoByType(string strType)
        {
            GameData info = new GameData();
            if (m_listBELNELIOGameDate.Count == 0)
            {
                GetBELNELIOGameDataList();
            }

            if (string.IsNullOrEmpty(strType) || strType == "auto")
            {
                // Assumes the config list has at least one entry.
                info = m_listBELNELIOGameDate[0];
                return info;
            }

            for (int i = 0; i < m_listBELNELIOGameDate.Count; i++)
            {
                if (strType == m_listBELNELIOGameDate[i].type)
                {
                    info = m_listBELNELIOGameDate[i];
                    return info;
                }
            }

            return info;

        }
        /// <summary>
        /// Returns the type of every config entry, in file order and including duplicates.
        /// </summary>
        public List<string> GetBELNELIOChannelLabel()
        {
            List<string> listChannel = new List<string>();
            if (m_listBELNELIOGameDate.Count == 0)
            {
                GetBELNELIOGameDataList();
            }

            for (int i = 0; i < m_listBELNELIOGameDate.Count; i++)
            {
                listChannel.Add(m_listBELNELIOGameDate[i].type);
            }
            return listChannel;
        }

        public byte[] ReadFile(string strPath)
        {
            byte[] buff = null;
            if (File.Exists(strPath) || Application.platform == RuntimePlatform.Android)
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    WWW fileData = new WWW(strPath);
                    // Blocks the calling thread in a spin loop until the load completes.
                    while (!fileData.isDone)
                    {
                        //无限等待直到fileDate下载完成
                    }
                    if (string.IsNullOrEmpty(fileData.error))
                    {
                        buff = fileData.bytes;
                    }
                    fileData.Dispose();
                }
                else
                {
                    // Reads the whole file with a single Read call into a buffer sized to the
                    // stream length.
                    using (Stream stream = File.OpenRead(strPath))
                    {
                        buff = new byte[stream.Length];
                        stream.Read(buff, 0, buff.Length);
                        stream.Close();
                        stream.Dispose();
                    }
                }

            }
            else
            {
                BELNELIOEncrypte.DebugLog("BELNELIO:GameData配置文件不存在");
            }


            return buff;
        }

        #endregion
        public T GetOrAddComponent<T>(GameObject gb) where T : Component
        {
            T t = gb.GetComponent<T>();
            // Casting to UnityEngine.Object makes the comparison use Unity's overloaded equality,
            // so a destroyed component also counts as missing.
            if ((UnityEngine.Object)t == (UnityEngine.Object)null)
                t = gb.AddComponent<T>();

            return t;
        }

        public void CleanTokenStructData()
        {
            if (m_listTokenData.Count > 0)
            {
                m_listTokenData.Clear();
            }
        }


        public List<TokenStruct> GetCurTokenDataList()
        {
            return m_listTokenData;
        }

        /// <summary>
        /// The value is stored through ToString, so a null value throws NullReferenceException.
        /// Duplicate names are kept and all of them end up in the URL.
        /// </summary>
        public void UpdateGameDataInfoToken(string strName, object strValue)
        {
            TokenStruct sTokenStructToken = new TokenStruct(strName, strValue.ToString());
            m_listTokenData.Add(sTokenStructToken);
        }

        /// <summary>
        /// Uses the debug host when BELNELIOEncrypte.IsShowDebugLog() is true and the release host
        /// otherwise, then the path for the type, then each token in order. For example, with host
        /// H, type m_nLogin and tokens uid=5 and sign="", the result is "H/login?&amp;uid=5".
        /// </summary>
        public string GetCurHttpInfoByType(HttpType type)
        {
            string strHttp = "";

            string strUrl = "";
            if (BELNELIOEncrypte.IsShowDebugLog())
            {
                strUrl = GetGameDataConfigByType(GameDataConfig.eHttps_Debug);
            }
            else
            {
                strUrl = GetGameDataConfigByType(GameDataConfig.eHttps);
            }

            // A type without a matching branch leaves the path empty, so the URL is just the host
            // followed by the tokens.
            if (type == HttpType.m_nLogin)
            {
                strHttp = "/login?";
            }
            else if (type == HttpType.m_nCreateOrder)
            {
                strHttp = "/pay/create_order?";
            }
            else if (type == HttpType.m_nPayInfo)
            {
                strHttp = "/pay/verify?";
            }
            else if (type == HttpType.m_nBind)
            {
                strHttp = "/bind?";
            }
            else if (type == HttpType.m_unBind)
            {
                strHttp = "/unbind?";
            }
            else if (type == HttpType.m_productid) {
                strHttp = "/pay/product_id?";
            }
            else if(type == HttpType.m_productlist)
            {
                strHttp = "/pay/product_list?";
            }


            strHttp = strUrl + strHttp;

            List<TokenStruct> listInfo = GetCurTokenDataList();
            for (int i = 0; i < listInfo.Count; i++)
            {
                TokenStruct info = listInfo[i];
                // A token with an empty value is left out of the URL completely, name included.
                if (string.IsNullOrEmpty(info.m_strValue))
                    continue;

                strHttp += info.GetParams();
            }
            BELNELIOEncrypte.DebugLog("Http==" + strHttp);
            return strHttp;
        }

        /// <summary>
        /// Fills the dictionary with all seven fields of the chosen entry, replacing the previous
        /// type's values.
        /// </summary>
        public void UpdateGameDataConfigByType(string strType)
        {
            GameData info = GetBELNELIOGameDataInfoByType(strType);
            if (info == null)
            {
                BELNELIOEncrypte.DebugLog("配置信息出错，没有该登录类型");
                return;
            }

            // This check runs after the lookup, so once the dictionary is filled, repeating the same
            // type is a no-op, and a null strType throws in Equals if it gets this far.
            if (m_DictGameData.Count > 0 && (strType == m_strGameDataConfig || strType.Equals(m_strGameDataConfig)))
            {
                return;
            }

            m_strGameDataConfig = strType;
            m_DictGameData.Clear();
            m_DictGameData.Add(GameDataConfig.eGameID, info.GameID);
            m_DictGameData.Add(GameDataConfig.eType, info.type);
            m_DictGameData.Add(GameDataConfig.ePackageName, info.PackageName);
            m_DictGameData.Add(GameDataConfig.eHttps, info.Https);
            m_DictGameData.Add(GameDataConfig.eHttps_Debug, info.Https_Debug);
            m_DictGameData.Add(GameDataConfig.eLoginChannel, info.LoginChannelID);
            m_DictGameData.Add(GameDataConfig.ePayChannel, info.PayChannelID);

        }

        /// <summary>
        /// Config_Max, and any field not loaded yet, give "". The missing-field case also writes a
        /// debug log line.
        /// </summary>
        public string GetGameDataConfigByType(GameDataConfig eType)
        {
            string strValue = "";
            if (eType == GameDataConfig.Config_Max)
            {
                return strValue;
            }

            if (!m_DictGameData.ContainsKey(eType))
            {
                BELNELIOEncrypte.DebugLog("配置信息出错，没有配置这个字段类型");
                return strValue;
            }

            strValue = m_DictGameData[eType];

            return strValue;
        }

        /// <summary>
        /// Returns false for null input or non-object JSON such as arrays and scalars. Otherwise it
        /// checks the key through JsonData's IDictionary view and logs the key when it is absent.
        /// </summary>
        public static bool isJsonDataContainskey(JsonData info, string key)
        {
            bool ret = false;
            if (null == info)
            {
                return false;
            }
            if (!info.IsObject)
            {
                return false;
            }
            IDictionary tdictionary = (IDictionary)info;
            if (null == tdictionary)
            {
                return false;
            }
            if (tdictionary.Contains(key))
            {
                ret = true;
            }
            else
            {
                BELNELIOEncrypte.DebugLog("Json不包含key值：" + key);
            }
            return ret;
        }

        /// <summary>
        /// 获取游客ID
        /// </summary>
        /// <returns>The guest user I.</returns>
        public string GetGuestLoginIDByGuid()
        {
            // PlayerPrefs.GetString returns "" when the key has never been set, which starts the
            // generation branch below.
            string strUUID = PlayerPrefs.GetString("BELNELIO_GusetID");

            BELNELIOEncrypte.DebugLog("ZendeRix:本地保存账号==" + strUUID);

            // On first use, Android derives an ID from the device, and Windows or macOS players
            // and editors get a new GUID. Other platforms leave "", and that empty value is
            // stored, so this branch runs again on every call.
            if (string.IsNullOrEmpty(strUUID))
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    strUUID = GetAndroidGuestID();
                }
                else if (Application.platform == RuntimePlatform.WindowsEditor ||
                    Application.platform == RuntimePlatform.WindowsPlayer ||
                    Application.platform == RuntimePlatform.OSXEditor ||
                    Application.platform == RuntimePlatform.OSXPlayer
                    )
                {
                    strUUID = System.Guid.NewGuid().ToString();
                }

                SetGuestLoginIDByGuid(strUUID);
            }

            return strUUID;
        }
        public void SetGuestLoginIDByGuid(string strUUID)
        {
            PlayerPrefs.SetString("BELNELIO_GusetID", strUUID);
        }

        public void SetPlayerLoginType(string strType)
        {
            PlayerPrefs.SetString("BELNELIO_LoginType", strType);
        }

        public string GetPlayerLoginType()
        {
            string login = PlayerPrefs.GetString("BELNELIO_LoginType");
            return login;
        }
        /// <summary>
        /// Auto mode returns the saved login type if there is one. Otherwise it maps the first
        /// config entry's type to a code: with no saved type and a first entry of "google", the
        /// result is "6". Any other code is returned unchanged.
        /// </summary>
        public string GetPlayerFinishChooseLogin(string strLogin)
        {
            string chooseLogin = "";
            if (strLogin == BELNELIOParam.m_strLoginAuto)
            {
                chooseLogin = GetPlayerLoginType();
                if (string.IsNullOrEmpty(chooseLogin))
                {
                    List<GameData> listInfo = GetBELNELIOGameDataList();

                    chooseLogin = BELNELIOPlatform.Instance.GetBELNELIOParamLogin(listInfo[0].type);
                }
            }
            else {
                chooseLogin = strLogin;
            }



            return chooseLogin;
        }

        /// <summary>
        /// Returns the MD5 of the Encoding.Default bytes as 32 lowercase hex characters. An empty
        /// string returns "" instead of the hash of empty input.
        /// </summary>
        public string GetMD5Hash(string strInput)
        {
            if (strInput == "")
            {
                return "";
            }
            //Md5生成方式
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] bytes = md5.ComputeHash(Encoding.Default.GetBytes(strInput));

            //转换成字符串
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++) sb.Append(bytes[i].ToString("x2"));

            return sb.ToString();
        }


        /// <summary>
        /// Tries sources in order and stops at the first non-empty one. First the telephony device
        /// ID, where an exception counts as empty. Then Settings.Secure ANDROID_ID. Then the wlan0
        /// MAC address with its colons removed. Last, a new GUID when the MAC file cannot be read.
        /// </summary>
        public string GetAndroidGuestID()
        {
            string uniqueCode = "";
            AndroidJavaClass androidSdkJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject androidSdkJavaObject = androidSdkJavaClass.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass contentClass = new AndroidJavaClass("android.content.Context");
            string contentTelephonyServiceStr = contentClass.GetStatic<string>("TELEPHONY_SERVICE");
            AndroidJavaObject systemServiceObj = androidSdkJavaObject.Call<AndroidJavaObject>("getSystemService", contentTelephonyServiceStr);
            bool bCatch = false;
            try
            {
                uniqueCode = systemServiceObj.Call<string>("getDeviceId");
            }
            catch (System.Exception e)
            {
                bCatch = true;
            }

            if (string.IsNullOrEmpty(uniqueCode) || bCatch)
            {
                AndroidJavaClass aJC = new AndroidJavaClass("android.provider.Settings$Secure");
                string strAndroidID = aJC.GetStatic<string>("ANDROID_ID");
                AndroidJavaObject contentResolverObj = androidSdkJavaObject.Call<AndroidJavaObject>("getContentResolver");
                uniqueCode = aJC.CallStatic<string>("getString", contentResolverObj, strAndroidID);
            }

            if (string.IsNullOrEmpty(uniqueCode))
            {
                string MacAddress = "00000000000000000000000000000000";
                // Str keeps the starting value so the check below can tell whether the file read
                // replaced it.
                string Str = MacAddress;
                try
                {
                    StreamReader sr = new StreamReader("/sys/class/net/wlan0/address");
                    MacAddress = sr.ReadLine();
                    sr.Close();
                }
                catch (System.Exception e)
                {

                }

                uniqueCode = MacAddress.Replace(":", "");
                if (Str.Equals(uniqueCode))
                {
                    uniqueCode = System.Guid.NewGuid().ToString();
                }


            }


            return uniqueCode;
        }

    }


    #endregion
}
