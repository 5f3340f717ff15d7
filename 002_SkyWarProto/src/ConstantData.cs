/*
 * Reads integer constants by id from the loaded constant table, returning 0 when an id has no
 * entry.
 */
using UnityEngine;
using zenrelin;

// 常量表
public class ConstantData {

    public const float KRatio = 0.001f;

	public static int GetValue(int id)
	{
	    var data = TCoreSystem<TableLoader>.Instance.GetEntry<ResConstantList>(id) as ResConstant;
        if (data != null)
        {
            return data.Value;
        }

	    return 0;
	}
}
