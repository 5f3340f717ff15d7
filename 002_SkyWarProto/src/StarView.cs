/*
 * Draws a star rating by clearing its children and creating one star prefab per star. The prefab
 * path comes from a static table keyed by the Normal or Small type.
 */
using UnityEngine;
using System.Collections.Generic;
public class StarView : MonoBehaviour {
	
	
	public enum StarType
	{
		Normal,
		Small,
	}
	
	GameObject m_starPrefab;
	Transform m_tr;
	/// <summary>
	/// Static, so the path table is built once and shared by every StarView.
	/// </summary>
	static Dictionary<StarType,string> m_prefabDict;
	public StarType type = StarType.Normal;
	public void SetStar(int star){
				Debug.Log("set star:"+star);
		if (m_tr == null)
		{
			m_tr = transform;
		}
		
		if (m_prefabDict == null)
		{
			m_prefabDict = new Dictionary<StarType, string>();
			
			m_prefabDict.Add(StarType.Normal,"UI/Item/HeroStar.prefab");
			m_prefabDict.Add(StarType.Small,"UI/Item/HeroStarSmall.prefab");
		}


		 string prefabPath=null;
		 m_prefabDict.TryGetValue(type,out prefabPath);

		// The prefab is loaded once per instance, so changing type after the first call keeps the
		// old prefab.
		if (m_starPrefab == null)
		{
			m_starPrefab =GameUtils.LoadResource<GameObject>(prefabPath);
		}
		

		GameUtils.RemoveChildren(m_tr, null, false);
		
		// A count of zero or less leaves the row empty after the clear.
		for (int i = 0; i < star; i++)
		{
			GameUtils.InstantiateGameObject(m_starPrefab,m_tr);
		}
	}
}
