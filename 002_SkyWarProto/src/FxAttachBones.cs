/*
 * Maps the inspector-assigned bone transforms by object name so effects can be attached to a bone
 * by name.
 */
using UnityEngine;

using System.Collections.Generic;

public class FxAttachBones : MonoBehaviour 
{

    public List<Transform> bones = new List<Transform>();
    Dictionary<string, Transform> bones_dic = new Dictionary<string, Transform>();

	void Awake()
    {
        if(bones != null && 0 < bones.Count)
        {
            for(int i = 0; i < bones.Count; i++)
            {
                // The first bone with a given name wins and later duplicates are skipped; unknown
                // names return null from GetBoneByName.
                if(!bones_dic.ContainsKey(bones[i].name))
                {
                    bones_dic.Add(bones[i].name, bones[i]);
                }
            }
        }
    }

    public Transform GetBoneByName(string bone_name)
    {
        if (bones_dic.ContainsKey(bone_name))
            return bones_dic[bone_name];
        else
            return null;
    }
}
