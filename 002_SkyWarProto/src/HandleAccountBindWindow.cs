/*
 * Builds the player profile and account-binding window. OnCreateWindow registers the button
 * handlers and caches the bind, bound, exp-bar and text objects. OnOpenWindow relies on those
 * cached references: on each open it redraws the role info and then shows either the bind buttons
 * (guest login) or a text naming the login platform. Every bind button sends its platform to
 * AccountBindMgr.Bind with the shared BindCallback, which on success redraws the button states and
 * notifies the server. Rename, logout and the last-window open/close events are handled by
 * separate methods that share no state with the binding path.
 */
using zenrelin;
using UnityEngine;
using UnityEngine.UI;

public class HandleAccountBindWindow : BaseWindow, IExecuteLastWindowFunc
{
    /// <summary>
    /// Each platform has two objects: the clickable bind button (m_facebookObj, m_googleObj,
    /// m_gameCenterObj) and a bound marker (the *BindedObj fields). RefreshPlatformStates decides
    /// which of the two is visible.
    /// </summary>
    private GameObject m_facebookBindedObj;
    private GameObject m_facebookObj;
    private GameObject m_googleBindedObj;

    private GameObject m_googleObj;
    private GameObject m_gameCenterBindedObj;
    private GameObject m_gameCenterObj;

    /// <summary>
    /// Filled in RefreshRoleInfo from current exp divided by the exp limit of the current level.
    /// </summary>
    private ProgressBar m_expProgressBar;
    private GameObject m_bindPanelObj;
    private Text m_bindTxt;

    #region 生命周期处理

    /// <summary>
    /// Every path passed here must exist in the window prefab. OnOpenWindow and
    /// RefreshPlatformStates use the cached objects without looking them up again.
    /// </summary>
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        RegistBtnAction("panel/player/button/editor_name", OnClick_Rename);
        RegistBtnAction("panel/close", OnClickCloseBtn);
        RegistBtnAction("panel/bind/btn_facebook", OnClick_BindFacebook);
        RegistBtnAction("panel/bind/btn_googleplay", OnClick_BindGooglePlay);
        RegistBtnAction("panel/bind/btn_Gamecenter", OnClick_BindGameCenter);

        m_facebookObj = Find("panel/bind/btn_facebook").gameObject;
        m_facebookBindedObj = Find("panel/bind/btn_facebook_binded").gameObject;
        m_googleObj = Find("panel/bind/btn_googleplay").gameObject;
        m_googleBindedObj = Find("panel/bind/btn_googleplay_binded").gameObject;
        m_gameCenterObj = Find("panel/bind/btn_Gamecenter").gameObject;
        m_gameCenterBindedObj = Find("panel/bind/btn_Gamecenter_binded").gameObject;
        m_expProgressBar = this.GetComponentFromChild<ProgressBar>("panel/player/panel/exp");

        // Copies the shared common animator onto the root panel, so this window opens and closes
        // with the general UI animation.
        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);

        RegistBtnAction("panel/player/Logout", new UnityEngine.Events.UnityAction(this.OnClickLogout));

        SetLabel("panel/player/Logout/Text", TextData.GetText(27));

        //设置绑定SDK平台状态显示
        m_bindPanelObj = Find("panel/bind").gameObject;
        // This text takes the place of the bind panel when the player did not log in as a guest.
        m_bindTxt = this.GetComponentFromChild<Text>("panel/alreadyBindTxt");
    }

    /// <summary>
    /// Runs on every open, so role data and binding state are read fresh each time rather than kept
    /// from the previous opening.
    /// </summary>
    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);

        RefreshRoleInfo();

        var loginChannel = TCoreSystem<LoginMgr>.Instance.GetCurrentLoginChannel();

        // Binding buttons appear only for a guest login (Visitor); a platform login shows a text
        // naming its platform instead.
        if (loginChannel == LoginChannel.Visitor)
        {
            m_bindPanelObj.SetActive(true);
            m_bindTxt.gameObject.SetActive(false);

            RefreshPlatformStates();
        }
        else
        {
            m_bindPanelObj.SetActive(false);
            m_bindTxt.gameObject.SetActive(true);

            // A channel that is not listed here leaves m_bindTxt with whatever text it held
            // before.
            switch (loginChannel)
            {
                case LoginChannel.Facebook:
                    m_bindTxt.text = TextData.GetText(29); //已绑定Facebook账号
                    break;
                case LoginChannel.GameCenter:
                    m_bindTxt.text = TextData.GetText(30); //已绑定GameCenter账号
                    break;
                case LoginChannel.Google:
                    m_bindTxt.text = TextData.GetText(28); //已绑定GooglePlay账号
                    break;
            }
        }
    }

    #endregion//生命周期处理



    #region 界面信息显示

    /// <summary>
    /// Reads level, exp, UID, name and power from RoleSys and writes them to the labels. It then
    /// loads the head icon of the hero with the highest combat power.
    /// </summary>
    private void RefreshRoleInfo()
    {
        int curLevel = TCoreSystem<RoleSys>.Instance.RoleLevel;
        int curExpUplimit = TCoreSystem<RoleSys>.Instance.GetExpOfLevel(curLevel);
        int curExp = TCoreSystem<RoleSys>.Instance.RoleExp;
        int curUID = TCoreSystem<RoleSys>.Instance.RoleUID;
    
        SetLabel("panel/player/button/name", TCoreSystem<RoleSys>.Instance.RoleName);
        SetLabel("panel/player/level", TextData.GetText(203210, curLevel.ToString()));
        SetLabel("panel/player/panel/number", EZFunTools.LinkStr(curExp, "/", curExpUplimit));
        SetLabel("panel/player/UIDtitle/UID", curUID.ToString());
        SetLabel("panel/zdl/Text", TCoreSystem<RoleSys>.Instance.GetPower().ToString());

        // Multiplying by 1f forces float division; integer division would give 0 until the level
        // is reached. Example: 150 / 200 gives 0.75. Exp above the limit is clamped to a full bar.
        m_expProgressBar.Value = Mathf.Clamp01((1f * curExp) / (1f * curExpUplimit));

        //获取战斗力最高英雄，
        Hero maxHero = TCoreSystem<TroopSys>.Instance.GetMaxCEHero();
        //加载英雄头像
        var haed = Find("panel/player/Head/photo");
        // With no hero available, the icon falls back to the hero id read from ConstantData.
        if (maxHero != null)
        {
            LoadHeroIcon(haed, maxHero.m_id);
        }
        else
        {
            LoadHeroIcon(haed, ConstantData.GetValue(11101));
        }
    }
    #endregion//界面信息显示


    #region SDK账户绑定

    /// <summary>
    /// First hides all six objects, then shows either the bind button or the bound marker for
    /// Facebook and Google Play according to AccountBindMgr.IsBinded. The Game Center pair is only
    /// hidden here. The `if (obj)` checks use Unity's object test, so missing or destroyed objects
    /// are skipped.
    /// </summary>
    private void RefreshPlatformStates() //根据已绑定状态显示不同的UI
    {
        var mgr = TCoreSystem<AccountBindMgr>.Instance;

        if (m_facebookObj)
        {
            m_facebookObj.SetActive(false);
        }

        if (m_facebookBindedObj)
        {
            m_facebookBindedObj.SetActive(false);
        }

        if (m_googleObj)
        {
            m_googleObj.SetActive(false);
        }

        if (m_googleBindedObj)
        {
            m_googleBindedObj.SetActive(false);
        }

        if(m_gameCenterBindedObj)
        {
            m_gameCenterBindedObj.SetActive(false);
        }

        if(m_gameCenterObj)
        {
            m_gameCenterObj.SetActive(false);
        }

        // Bound: hide the button and show the marker. Not bound: the reverse.
        if (mgr.IsBinded(AccountBindMgr.Platform.Facebook))
        {
            if (m_facebookObj)
            {
                m_facebookObj.SetActive(false);
            }

            if (m_facebookBindedObj)
            {
                m_facebookBindedObj.SetActive(true);
            }
        }
        else
        {
            if (m_facebookObj)
            {
                m_facebookObj.SetActive(true);
            }

            if (m_facebookBindedObj)
            {
                m_facebookBindedObj.SetActive(false);
            }
        }

        if (mgr.IsBinded(AccountBindMgr.Platform.GooglePlay))
        {
            if (m_googleObj)
            {
                m_googleObj.SetActive(false);
            }

            if (m_googleBindedObj)
            {
                m_googleBindedObj.SetActive(true);
            }
        }
        else
        {
            if (m_googleObj)
            {
                m_googleObj.SetActive(true);
            }

            if (m_googleBindedObj)
            {
                m_googleBindedObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the rename window. Its confirm callback re-reads RoleName, so the label updates only
    /// after the rename is confirmed.
    /// </summary>
    private void OnClick_Rename(Transform tr)
    {
        HandleConfirmWithGoodsWindow.OpenParams param = HandleConfirmWithGoodsWindow.CreateParams();
        param.ConfirmCallback = delegate ()
        {
            SetLabel("panel/player/button/name", TCoreSystem<RoleSys>.Instance.RoleName);
        };
        TCoreSystem<UISys>.Instance.OpenWindow("setting/name_ui_window", true, UILayer.Forground, param);
    }

    /// <summary>
    /// Plays the click sound, logs, and starts the binding. The result arrives later through
    /// BindCallback.
    /// </summary>
    private void OnClick_BindFacebook(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        Debug.Log("Start Bind Facebook");

        TCoreSystem<AccountBindMgr>.Instance.Bind(AccountBindMgr.Platform.Facebook, BindCallback);
    }

    private void OnClick_BindGooglePlay(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        Debug.Log("Start Bind GooglePlay");

        TCoreSystem<AccountBindMgr>.Instance.Bind(AccountBindMgr.Platform.GooglePlay, BindCallback);
    }

    private void OnClick_BindGameCenter(Transform tr)
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();

        Debug.Log("Start Bind GameCenter");
        TCoreSystem<AccountBindMgr>.Instance.Bind(AccountBindMgr.Platform.GameCenter, BindCallback);
    }

    /// <summary>
    /// Shared by all three platforms. On success it shows a tip, redraws the button states and then
    /// notifies the server. On failure it shows the error message from the bind manager.
    /// </summary>
    private void BindCallback(bool succ, string errmsg)
    {
        if (succ) //显示绑定成功界面
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(203211));
            RefreshPlatformStates();

            TCoreSystem<AccountBindMgr>.Instance.NotifyServerBindSucc();
        }
        else //显示UI警告信息
        {
            TCoreSystem<UISys>.Instance.ShowTip(errmsg);
        }
    }

    #endregion//SDK账户绑定

    #region LastWindowButtonController 接口

    /// <summary>
    /// Publishes an open event for the last-window controller. WindowCloseFunc does the same with
    /// the close event.
    /// </summary>
    public void WindowOpenFunc()
    {
        LastWindowOpenEvent e = GameEvents.Get<LastWindowOpenEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    public void WindowCloseFunc()
    {
        LastWindowCloseEvent e = GameEvents.Get<LastWindowCloseEvent>();
        TCoreSystem<EventSys>.Instance.Publish(e);
    }

    #endregion

    /// <summary>
    /// Asks for confirmation first. Only the confirm callback clears ShouldAutoLogin and then logs
    /// out, so it is already false when Logout runs.
    /// </summary>
    private void OnClickLogout()
    {
        TCoreSystem<UISys>.Instance.ShowConfirm(TextData.GetText(26), delegate
        {
            TCoreSystem<LoginMgr>.Instance.ShouldAutoLogin = false;
            TCoreSystem<LoginMgr>.Instance.Logout();
        });
    }

}
