/*
 * Holds the player's heroes on the client and answers lookups on them. InitHeroSys rebuilds
 * everything from the login response: it indexes equipment by hero uid, wraps each hero in a Hero
 * and a PHero, and appends them to two parallel lists. Two dictionaries map uid and config id to
 * the shared list index. OnHeroChange, registered in Initialize, applies incremental server
 * updates through UpdateHerosInfo, which updates known heroes in place and appends new ones the
 * same way. A separate set of demo heroes is built once from the hero config table and looked up
 * by config id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using zenrelin;

/////////////////////系统功能//////////////////////
/////////////////////系统功能//////////////////////

[RegisterSystem(typeof(HeroSys))]
public class HeroSys : TCoreSystem<HeroSys>, IInitializeable
{
    /// <summary>
    /// m_hero_datas and m_hero_pointers must stay index-aligned, because each dictionary stores a
    /// single index that is used against either list.
    /// </summary>
    private List<Hero>					m_hero_datas     = new List<Hero>();                                                      // 使用uid和configid可以查面速度很快。

	private List<PHero>					m_hero_pointers  = new List<PHero>();                                                      // 缓存英雄数据指针，让前端显示速度快。
	private Dictionary<int, int>		m_hero_uid_dic   = new Dictionary<int, int>();                                         	// 后台英雄uid查询
	private Dictionary<int, int>		m_hero_cfgID_dic = new Dictionary<int, int>();                                         	// 配置文件cfgid查询

	/// <summary>
	/// Keyed by hero uid and filled only from the login response.
	/// </summary>
	private Dictionary<int, SkyWarProto.HeroEquipInfo> m_hero_equips = new Dictionary<int, SkyWarProto.HeroEquipInfo>();           // 后台英雄装备数据

	private List<PHero>					m_hero_demo_pointers = new List<PHero>();                                              // 缓存英雄演示数据指针
	private Dictionary<int, int>		m_hero_demo_dic = new Dictionary<int, int>();                                          // 配置文件英雄列表, configid查询

    public void Initialize()
	{
		NetworkSys.Instance.RegisterMsgHandler((uint)CSMsgCmd.CS_UPDATEOBJ_HEROINFO_RSP, this.OnHeroChange, NetConnectionType.GameServer);

    }

    public void UnInitialize()
	{
        NetworkSys.Instance.UnRegisterMsgHandler((uint)CSMsgCmd.CS_UPDATEOBJ_HEROINFO_RSP, this.OnHeroChange, NetConnectionType.GameServer);
    }

    private void OnHeroChange(CSMsgResult result, SkyWarProto.CSMsg msg)
	{
		if (result == CSMsgResult.ECR_OK && msg != null && msg.stBody != null && msg.stBody.stUpdateObjHeroInfoRsp != null)
		{
			UpdateHerosInfo(msg.stBody.stUpdateObjHeroInfoRsp);
		}
		else
		{
			UnityEngine.Debug.LogError("CS_UPDATEOBJ_HEROINFO_RSP get wrong data!!! result = " + result.ToString());
		}
	}

	public override void Reset ()
	{
		m_hero_pointers.Clear();
		m_hero_uid_dic.Clear();
		m_hero_cfgID_dic.Clear();
		m_hero_equips.Clear();
		m_hero_datas.Clear();
	}

	//初始化英雄数据
	public void InitHeroSys(CSMsgResult result, SkyWarProto.CSMsg msg)
    {
        // Demo heroes and idle ranges are set up before the response is validated, so they exist
        // even when the login data is rejected.
        InitHeroDemos();
        HeroActorIdleState.SetIdleCountRange();
        HeroDemandTalkView.SetIdleCountRange();
        UnityEngine.Debug.LogWarning("Init Hero Sys");
        if (result != CSMsgResult.ECR_OK || msg.stBody == null || msg.stBody.stLoginHeroMgrRsp == null || msg.stBody.stLoginHeroMgrRsp.stHeroEquipMgr == null
            || msg.stBody.stLoginHeroMgrRsp.stHeroMgr == null || msg.stBody.stLoginHeroMgrRsp.stHeroEquipMgr.astHeroEquipList == null
            || msg.stBody.stLoginHeroMgrRsp.stHeroMgr.astHeroList == null)
        {
            return;
        }

		// All hero lookups are cleared together, so a second login response replaces rather than
		// merges; demo data is kept.
		m_hero_uid_dic.Clear();
		m_hero_cfgID_dic.Clear();
		m_hero_equips.Clear();
		m_hero_pointers.Clear();
		m_hero_datas.Clear();

        List<SkyWarProto.HeroEquipInfo> hero_equips = msg.stBody.stLoginHeroMgrRsp.stHeroEquipMgr.astHeroEquipList;
        List<SkyWarProto.HeroInfo> hero_info_list = msg.stBody.stLoginHeroMgrRsp.stHeroMgr.astHeroList;

        SkyWarProto.HeroEquipInfo equip_info = null;
        
        // 读取装备情况
        for (int j = 0; j < hero_equips.Count; j++)
        {
            equip_info = hero_equips[j];
            // Dictionary.Add throws if the equipment list repeats a hero uid.
            m_hero_equips.Add(equip_info.iUidHero, equip_info);
        }

        SkyWarProto.HeroInfo hero_info = null;
        
        //读取英雄列表
        for (int i = 0; i < hero_info_list.Count; i++)
        {
            hero_info = hero_info_list[i];

            Hero hero;

            // Heroes with no equipment entry are built with null equipment.
            if (m_hero_equips.ContainsKey(hero_info.iUidHero))
            {
                hero = new Hero(hero_info, m_hero_equips[hero_info.iUidHero]);
            }
            else
            {
                hero = new Hero(hero_info, null);
            }

                       
			m_hero_datas.Add(hero);
			m_hero_pointers.Add(new PHero{data = hero});
			// The loop index equals the new element's position, because both lists were emptied
			// and each pass appends exactly one item. A repeated uid or config id makes Add throw,
			// so each config id maps to a single hero.
			m_hero_uid_dic.Add(hero_info.iUidHero, i);
			m_hero_cfgID_dic.Add(hero_info.iCfgID, i);
        }
    }

	//初始化英雄demo表，读取配置文件
    private void InitHeroDemos()
    {
        // Built only once; later logins reuse the demo list.
        if (m_hero_demo_pointers.Count > 0)
        {
            return;
        }

        System.Collections.Generic.Dictionary<object, ProtoBuf.IExtensible> hero_table = TCoreSystem<TableLoader>.Instance.GetTable<ResHeroList>();

        zenrelin.ResHero hero_config;
        int dic_index = 0;
        foreach (System.Collections.Generic.KeyValuePair<object, ProtoBuf.IExtensible> data in hero_table)
        {
            hero_config = data.Value as zenrelin.ResHero;
            PHero demo = new PHero { data = new Hero(hero_config.ID) };
            m_hero_demo_pointers.Add(demo);
            // The recorded index is the insertion position in m_hero_demo_pointers, so the
            // dictionary stays valid only while that list keeps its order.
            m_hero_demo_dic.Add(hero_config.ID, dic_index);
            dic_index++;
        }
    }

	//增量包响应
	private void UpdateHerosInfo(SkyWarProto.CSUpdateObjHeroInfoRsp msg)
	{
		// Updates for any other role uid are ignored.
		if (msg.iUidRole == (long)TCoreSystem<GameDataMgr>.Instance.UID)
		{	
			for (int i = 0; i < msg.astHeroList.Count; i++)
			{
				PHero target = GetHeroWithUID(msg.astHeroList[i].iUidHero);
				if (target != null && target.data != null)
				{
					target.data.UpdateByServer(msg.astHeroList[i].stProList);
				}
				else
				{
					// A new hero is created empty and filled by UpdateByServer first, because its
					// uid and config id are only known after that call.
					target = new PHero { data = new Hero() };
					target.data.UpdateByServer(msg.astHeroList[i].stProList);
					m_hero_datas.Add (target.data);
					m_hero_pointers.Add (target);

					// Count - 1 is the index of the item just appended to both lists.
					m_hero_uid_dic.Add (target.data.m_uid, m_hero_datas.Count - 1);
					m_hero_cfgID_dic.Add (target.data.m_id, m_hero_datas.Count - 1);

					// The tip refresh event is published only for newly added heroes, not for
					// updates.
					RefreshHeroTipEvent evt = GameEvents.Get<RefreshHeroTipEvent>();
					TCoreSystem<EventSys>.Instance.Publish (evt);
				}
			}
		}
	}

    //遍历所有家族
    public void ForEachHome(Action<int> callback)
    {
        System.Collections.Generic.Dictionary<object, ProtoBuf.IExtensible> home_table = TCoreSystem<TableLoader>.Instance.GetTable<ResHeroHomeList>();

        HashSet<int> all_race = new HashSet<int>();
        zenrelin.ResHeroHome race_data;
        foreach (System.Collections.Generic.KeyValuePair<object, ProtoBuf.IExtensible> data in home_table)
        {
            race_data = data.Value as zenrelin.ResHeroHome;
            // The HashSet drops repeated home IDs so each is passed to the callback once; the
            // visiting order is not defined.
            all_race.Add(race_data.ID);
        }

        foreach (int tmp_race in all_race)
        {
            callback(tmp_race);
        }
    }

    public bool HasTip()
    {
        HashSet<int> all_race = new HashSet<int>();
        // Gathers every home ID, so the check covers all heroes whose home appears in the table.
        ForEachHome(race => all_race.Add(race));

        return HasTipByRace(all_race);
    }

    public bool HasTipByRace(HashSet<int> race)
    {
        // Where is evaluated lazily and the loop returns at the first hero with a tip, so later
        // heroes are not checked.
        IEnumerable<Hero> heros = m_hero_datas.Where(hero => race.Contains(hero.m_id_cfg.Home));
        foreach (var hero in heros)
        {
            if (hero.HasTip())
            {
                return true;
            }
        }

        return false;
    }

    // 根据演示队友id确定演示队友列表 (null 时为全部)
    public List<PHero> GetHeroDemos(List<int> ids)
    {
		if (ids == null) 
		{
			// Returns the cached list itself, not a copy, so changes made by the caller affect
			// later calls.
			return m_hero_demo_pointers;
		}

        List<PHero> tmp_heroDemos = new List<PHero>();
        for (int i = 0; i < ids.Count; i++)
        {
            // Unknown ids are skipped silently, so the result may be shorter than ids; it keeps
            // the order of ids.
            if (m_hero_demo_dic.ContainsKey(ids[i]) && m_hero_demo_dic[ids[i]] < m_hero_demo_pointers.Count)
            {
                tmp_heroDemos.Add(m_hero_demo_pointers[m_hero_demo_dic[ids[i]]]);
            }
        }
        return tmp_heroDemos;
    }

	// 根据演示队友id确定演示队友
	public PHero GetHeroDemoByCfgID(int id)
	{
		if (m_hero_demo_dic.ContainsKey(id) && m_hero_demo_dic[id] < m_hero_demo_pointers.Count)
		{
			return m_hero_demo_pointers[m_hero_demo_dic[id]];
		}

		return null;
	}
        
	// 根据英雄cfg id确定英雄
    public PHero GetHeroWithCfgID(int id)
    {
		if (m_hero_cfgID_dic.ContainsKey(id))
		{
			// The stored index is range-checked before use; null is returned for an unknown id or
			// an out-of-range index.
			if (m_hero_pointers.Count > m_hero_cfgID_dic[id])
			{
				return m_hero_pointers[m_hero_cfgID_dic[id]];
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
    }

	// 根据英雄uid确定英雄
    public PHero GetHeroWithUID(int id)
    {
		if (m_hero_uid_dic.ContainsKey(id))
        {
			if (m_hero_pointers.Count > m_hero_uid_dic[id])
			{
		        return m_hero_pointers[m_hero_uid_dic[id]];
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
    }

    // 根据配置文件cfgid确定英雄配置文件
	public ResHero GetHeroConfig(int cfgId)
	{
        return TableLoader.Instance.GetEntry<ResHeroList>(cfgId) as ResHero;
    }

    // 获取英雄数组
	public List<Hero> GetHeroList()
	{
		// Returns the live list, so callers see later additions and a Reset empties it.
		return m_hero_datas;
	}

    // 获取英雄数组
    public List<PHero> GetHeroPointerList()
    {
        return m_hero_pointers;
    }

    private int m_tiredMinVIT = -1;
    public int TiredMinVIT
    {
        get
        {
            // -1 marks "not loaded", and the constant is then read once and cached. A negative
            // configured value would be read again on every call.
            if (m_tiredMinVIT < 0)
            {
                m_tiredMinVIT = ConstantData.GetValue(10202);
            }
            return m_tiredMinVIT;
        }
    }

    private int m_woundMinHp = -1;
    public int WoundedMinHp
    {
        get
        {
            // Same lazy caching as TiredMinVIT, with its own constant.
            if (m_woundMinHp < 0)
            {
                m_woundMinHp = ConstantData.GetValue(10203);
            }
            return m_woundMinHp;
        }
    }
}
