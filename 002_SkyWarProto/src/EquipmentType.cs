/*
 * Pairs a type ID with a display name; Default lazily creates one shared instance with ID -1.
 */
using UnityEngine;

public class EquipmentType{


	private static EquipmentType DEFAULT_TYPE;

	public int ID{get;set;}

	public string Name{get;set;}


	public static EquipmentType Default{
		get{
			if(DEFAULT_TYPE == null){
				DEFAULT_TYPE = new EquipmentType(){
					ID = -1, Name = TextData.GetText(201101)
				};
			}
			return DEFAULT_TYPE;
		}
	}
}
