/*
 * Finds the relationship combinations matched by the heroes added to the calculator. OnInitConfig
 * stores each combination's sorted hero IDs as a path in a prefix tree whose end node holds the
 * config. GetHeroCombines sorts the added hero IDs the same way and walks the tree over every
 * ascending subset, collecting each config it reaches.
 */
using System;
using System.Collections.Generic;
using zenrelin;

class RelationCombinationTrigger : BaseCombinationTrigger
{

    private Dictionary<int,CombineNode> m_treeRoot;
    public RelationCombinationTrigger(HeroCombinationCalculator c) : base(c) { }

    public override bool IsResponseToType(CombineType type)
    {
        return type == CombineType.Relationship;
    }
    public override void Clean()
    {
    }

    public override List<ResHeroCombine> GetHeroCombines()
    {
        List<Hero> heros = Calculator.AddedHeroes;
        // Returns null for fewer than two heroes or no loaded configs, and also when nothing
        // matches.
        if(heros == null || heros.Count<2 || m_treeRoot == null){
            return null;
        }
        List<int> list = new List<int>();
        for(int i=0;i<heros.Count;i++){
            Hero hero = heros[i];
            int heroId = hero.m_id_cfg.ID;
            list.Add(heroId);
        }
        // Sorting to match the tree's key order lets Search move only forward through the list.
        list.Sort();
        List<ResHeroCombine> resultList = null;
        Search(list,m_treeRoot,0,(combine)=>{
            if(resultList==null){
                resultList = new List<ResHeroCombine>();
            }
			resultList.Add(combine);
		});
        return resultList;
    }


    /// <summary>
    /// Tries each hero from fromDataIndex onward as the next key. A hit reports the config that
    /// ends there, if any, then searches that node's children starting at the next position. For
    /// heroes [10001, 10002, 10003] with configs {10001, 10003} and {10001, 10002, 10003}, both are
    /// reported.
    /// </summary>
    private void Search(List<int> datalist,Dictionary<int,CombineNode> treeNode,int fromDataIndex,Action<ResHeroCombine> onFoundCallback)
    {
        CombineNode childNode = null;
        for(int i=fromDataIndex;i<datalist.Count;i++){
            int value = datalist[i];
            if(treeNode.TryGetValue(value,out childNode)){
                if(childNode.Data!=null&&onFoundCallback!=null){
                    onFoundCallback(childNode.Data);
                }
                if(childNode.Dict!=null)
                {
                    Search(datalist,childNode.Dict,i+1,onFoundCallback);
                }
            }
        }
    }

    public override void OnAddHero(Hero hero)
    {   
    }

    public override void OnInitConfig(ResHeroCombine combine)
    {

        if(m_treeRoot == null)
        {
            m_treeRoot = new Dictionary<int, CombineNode>();
        }

        List<int> relativeHeroIds = combine.Parameter; //相关的英雄ID
        // Sorts the config's own Parameter list in place.
        relativeHeroIds.Sort();
        BuildingIndex(m_treeRoot,relativeHeroIds,combine);
    }

    private void BuildingIndex(Dictionary<int,CombineNode> tree,List<int> data,ResHeroCombine cfg)
    {
        //以英雄的ID作为查找索引，如果命中了这个索引，就说明找到了一个组合
        /*
         *  1. 保存这个组合命中的索引，作为一个查询树，方便之后的搜索。一个树节点没有Config，只有一个子树，到叶节点时，它包含Config。
         *  这个查询树的构造方式如下：
         *  比如某个配置需要：10001 10002 10003，则以10001为节点构造一颗树，
         *  继续很如果存在需要： 10001 10003的英雄，则10003作为一个10001树的子节点构造一颗树，而
         *  10003作为Config载体。
         */
        
        CombineNode childNode = null;
        Dictionary<int,CombineNode> dict = tree;
        for(int i=0;i<data.Count;i++){
            int heroId = data[i];
            if(!dict.TryGetValue(heroId,out childNode)){
                childNode = new CombineNode();
                dict[heroId] = childNode;
            }
            // The last node gets no child dictionary. A longer config that shares this prefix
            // creates it later, because the check only looks for a null Dict.
            if(childNode.Dict==null && i<data.Count-1){
                childNode.Dict = new Dictionary<int,CombineNode>();
            }
            dict = childNode.Dict;
        }
        // A second config with the same hero set replaces the earlier one. An empty Parameter list
        // leaves childNode null here, and this line throws.
        childNode.Data = cfg;
    }

    


 
    
}

/// <summary>
/// A single node may both end a combination and lead on to longer ones.
/// </summary>
class CombineNode{
    public CombineNode(){}
    public Dictionary<int,CombineNode> Dict{get;set;} //子节点
    public ResHeroCombine Data{get;set;} //组合配置
}
