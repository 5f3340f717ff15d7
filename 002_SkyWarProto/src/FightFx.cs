/*
 * Declares a class holding no state, with an empty constructor.
 */
using UnityEngine;

public class FightFx{
	public FightFx(){
	}
}
