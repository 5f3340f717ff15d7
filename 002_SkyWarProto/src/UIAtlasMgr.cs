/*
 * Resolves a sprite name to an Image in an atlas. A static name-to-descriptor map gives the atlas
 * name, and each atlas prefab is loaded from UI/Atlas/ on first use and cached by atlas name, so
 * descriptors naming the same atlas share one. The maps are static and shared by every instance;
 * InitDesc clears both.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIAtlasMgr
{
    public UIAtlasMgr() { }


    private static Dictionary<string, UIAtlasDes> m_atlas = new Dictionary<string, UIAtlasDes>();
    //data 
	private static Dictionary<string, UGUIAtlas> m_spriteAtlasMap = new Dictionary<string, UGUIAtlas>();


    public void InitDesc()
    {
        m_atlas.Clear();
        m_spriteAtlasMap.Clear();
    }

    public static Image LoadSprite(string name)
    {

        if (m_atlas.ContainsKey(name))
        {
            UIAtlasDes des = m_atlas[name];

            // The descriptor stores the resolved atlas, so later lookups skip both the cache check
            // and the load.
            if (des.m_atlas == null)
            {
                if (m_spriteAtlasMap.ContainsKey(des.m_atlasName))
                {
                    des.m_atlas = m_spriteAtlasMap[des.m_atlasName];
                }
                else
                {
                    // A failed load returns null and caches nothing, so the next call tries to
                    // load again.
                    GameObject prefab = TCoreSystem<ResourceManager>.Instance.LoadResource("UI/Atlas/" + des.m_atlasName, typeof(GameObject), null, null) as GameObject;
                    if (prefab != null)
                    {
                        UGUIAtlas atlas = TortaDorTools.GetOrAddComponent<UGUIAtlas>(prefab);
                        atlas.Init();

                        m_spriteAtlasMap[des.m_atlasName] = atlas;
                    }
                    else
                        return null;
                    des.m_atlas = m_spriteAtlasMap[des.m_atlasName];
                }
            }
            if (des.m_atlas == null)
            {
                return null;
            }
            return des.m_atlas.GetSprite(name);

        }
        return null;
    }
}
public class UIAtlasDes
{
    public string m_atlasName;
    public UGUIAtlas m_atlas;

}
