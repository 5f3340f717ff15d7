/*
 * On Awake, looks up the table entry keyed by systemType and shows its Function text in the child
 * "Text" label.
 */
using UnityEngine;
using UnityEngine.UI;
using zenrelin;

public class GameSystemTagBehaviour : BaseUI {
	public GameSystemType systemType;


	void Awake(){
		ResOpenFunction data = TableLoader.Instance.GetEntry<ResOpenFunctionList>((int)systemType) as ResOpenFunction;
		string desc = data.Function;
		SetLabel ("Text", desc)	;
	}
}
