/*
 * Plays background music and one-shot sound effects through two audio sources found under the
 * scene root, and keeps the mute setting across runs. Callers pass a bare sound name, and the play
 * methods turn it into a full asset path before loading. Clips are loaded through the resource
 * manager and cached by path, so each sound is loaded once. Hero voice and skill sounds record the
 * hero's name until the clip ends, so the same hero cannot overlap itself. Initialize must run
 * before any play call, since it finds both sources and creates the clip cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioConstant
{
    //背景BGM
    public static string BGM_ZHUJIDI = "BGM_zhujidi";
    public static string BGM_WORLD = "BGM_world";
    public static string BGM_BATTLE = "BGM_battle";
    public static string BGM_LOADING = "BGM_loading";  
    public static string BGM_OPENANI = "BGM_kaichangdonghua";
    //音效 按钮
    public static string COMMON_BUTTON_GO = "common_button_go";   //after click, go ahead
    public static string COMMON_BUTTON_BACK = "common_button_back"; // after click, go back

    public static string SPEND_DIAMOND = "Spend_diamond";
    //建筑
    public static string BUILDING_SET = "Building_set";
    public static string BUILDING_BACK = "Building_back";
    //收取厂房资源
    public static string SET_RESOURCES = "Set_resources";
    public static string SET_OIL = "Set_Oil";
    public static string SET_ALLOY = "Set_Alloy";
    public static string SET_CRYSTALS = "Set_Crystals";

    //领取/收取装备
    public static string SET_EQUIPMENT = "Set_equipment";

    public static string EQUIPMENT_INCREASE = "Equipment_increase";
    //收取任务奖励
    public static string SET_REWARD = "Set_reward";

    public static string BUY_SUCCESS = "Buy_success";


    public static string HERO_RECRUIT = "Hero_recruit";

    public static string HERO_WAKEUP = "Hero_wakeup";

    public static string ROLE_LEVEL = "Role_level";


    public static string BATTLE_VICTORY = "Battle_victory";

    public static string BATTLE_LOSE = "Battle_lose";

    public static string OPEN_PRODUCTION = "Open_Production";

    public static string OPEN_WAREHOUSE = "Open_Warehouse";

    public static string HERO_INQUIRY = "Hero_Inquiry";

    public static string BUILD_SUCCESS = "Build_success";

    public static string QUUE_SUCCESS = "Queue_success";

    public static string MAIL_SUCCESS = "Mail_success";

    public static string ORDER_SUCCESS = "Order_success";
}

[RegisterSystemAttribute(typeof(AudioSystem))]
public class AudioSystem : TCoreSystem<AudioSystem>, IInitializeable
{
    //背景音乐源
    private AudioSource m_bgmSource;

    //音效源
    private AudioSource m_soundEffectSource;

    //音乐库
    private Dictionary<string, AudioClip> m_audioClipDic;

    private List<string> m_talkHero = new List<string>();
    private List<string> m_castSkillHero = new List<string>();

    public void Initialize()
    {
        // Both lookups need these exact scene paths; if either object or its AudioSource is
        // missing, every later play call fails on a null source.
        m_bgmSource = GameObject.Find("_GameRoot/AudioMaker/BGMMaker").GetComponent<AudioSource>();
        m_soundEffectSource = GameObject.Find("_GameRoot/AudioMaker/SoundEffectMaker").GetComponent<AudioSource>();
        m_audioClipDic = new Dictionary<string, AudioClip>();
        //用playerpref存储上次运行游戏时的静音设置
        if (PlayerPrefs.GetInt("MuteState") == 0)
        {
            m_bgmSource.mute = false;
            m_soundEffectSource.mute = false;
        }
        else
        {
            m_bgmSource.mute = true;
            m_soundEffectSource.mute = true;
        }
    }

    public void UnInitialize()
    {
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioName">路径</param>
    /// <param name="volume">音量</param>
    public void PlayBGM(string audioName, float volume = 1f)
    {
        // The volume drops to zero before the clip is swapped, and the requested volume is applied
        // only once the new clip is set.
        m_bgmSource.volume = 0f;

        // Music is always loaded as .mp3, while sound effects below are loaded as .ogg.
        AudioClip clip = _GetAudioClip("Assets/XGame/Resources/Prefab/Sounds/" + audioName + ".mp3");
        m_bgmSource.clip = clip;
        m_bgmSource.volume = volume;
        m_bgmSource.Play();
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioName">路径</param>
    /// <param name="volume">音量</param>
    public void PlaySoundEffect(string audioName, float volume = 1f)
    {
        PlayOneShotClip("Assets/XGame/Resources/Prefab/Sounds/"+audioName + ".ogg");
    }

    /// <summary>
    /// 根据路径获取剪辑，如果clipDic里有，就直接返回，否则加载返回，避免重复加载同样的声音片段
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private AudioClip _GetAudioClip(string path)
    {
        // The cache key is the path up to its first dot, so the extension is dropped:
        // ".../Sounds/BGM_world.mp3" is stored as ".../Sounds/BGM_world".
        string key = path.Split('.')[0];
        if (m_audioClipDic.ContainsKey(key))
        {
            return m_audioClipDic[key];
        }

        // Only a successful load is cached, so a missing clip logs an error and is tried again on
        // every later call.
        AudioClip clip = TCoreSystem<ResourceManager>.Instance.LoadResource(path, typeof(AudioClip)) as AudioClip;
        if (clip == null)
        {
            Debug.LogError("There is no clip in " + path );
        }
        else
        {
            m_audioClipDic.Add(key, clip);
        }
        return clip;
    }

    /// <summary>
    /// PlayOneShot lets several effects overlap on the one source without replacing its clip; the
    /// clip is returned so callers can read its length.
    /// </summary>
    private AudioClip PlayOneShotClip(string path)
    {
        AudioClip clip = _GetAudioClip(path);
        if (clip != null)
        {
            m_soundEffectSource.PlayOneShot(clip);
        }
        return clip;
    }

    /// <summary>
    /// 停止cuurent播放
    /// </summary>
    public void StopPlayingClip()
    {
        m_bgmSource.Stop();
        m_soundEffectSource.Stop();
    }

    /// <summary>
    /// 切换静音状态
    /// </summary>
    public void SwitchMuteState()
    {
        m_bgmSource.mute = !m_bgmSource.mute;
        m_soundEffectSource.mute = !m_soundEffectSource.mute;
        // Both flags flip together, so after Initialize they stay equal; the stored value is 1 if
        // either source is muted and 0 only when both play.
        if (m_bgmSource.mute || m_soundEffectSource.mute)
        {
            PlayerPrefs.SetInt("MuteState", 1);
            Debug.Log("Sound off");
        }
        else
        {
            PlayerPrefs.SetInt("MuteState", 0);
            Debug.Log("Sound on");
        }
    }

    /// <summary>
    /// 窗口关闭时的音效
    /// </summary>
    public void PlayClickSoundOnWindowClose()
    {
        PlaySoundEffect(AudioConstant.COMMON_BUTTON_GO, 1);
    }

    /// <summary>
    /// 窗口其他点击的音效
    /// </summary>
    public void PlayClickSoundExceptWindowClose()
    {
        PlaySoundEffect(AudioConstant.COMMON_BUTTON_BACK, 1);
    }

    /// <summary>
    /// 播放英雄说的话的音效
    /// </summary>
    /// <param name="name"></param>
    public void PlayHeroTalkSound(string name)
    {
        if (m_talkHero.Contains(name))
        {
            return;
        }
        // Unity's integer Range excludes its upper bound, so this picks 1 or 2, choosing between a
        // hero's "_talk1" and "_talk2" clips.
        int index = UnityEngine.Random.Range(1, 3);
        AudioClip clip = PlayOneShotClip(TortaDorTools.LinkPathStr("Assets/XGame/Resources/Prefab/Sounds/", "Hero/", name, "_talk", index, ".ogg"));
        if (clip != null)
        {
            // The name stays blocked for exactly the clip's length; the timer then removes it, so
            // another line from the same hero can play only after this one ends.
            m_talkHero.Add(name);
            TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
            {
                m_talkHero.Remove(name);
            }, clip.length);
        }
    }

    /// <summary>
    /// 播放英雄技能的音效
    /// </summary>
    /// <param name="name"></param>
    public void PlayHeroSkillSound(string name)
    {
        // Skill sounds use their own blocking list, so a hero can speak and use a skill at the
        // same time, but cannot repeat either one before it finishes.
        if (m_castSkillHero.Contains(name))
        {
            return;
        }
        AudioClip clip = PlayOneShotClip(TortaDorTools.LinkPathStr("Assets/XGame/Resources/Prefab/Sounds/", "Hero/", name, ".ogg"));
        if(clip != null)
        {
            m_castSkillHero.Add(name);
            TCoreSystem<TimerSys>.Instance.AddTimerEventByLeftTime(() =>
            {
                m_castSkillHero.Remove(name);
            }, clip.length);
        }
    }
}
