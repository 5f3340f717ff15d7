/*
 * Chooses the hero's model from the hero table and builds it. GetModelName looks up ResHero by
 * prefab id, and CreateFrontModel and CreateBackModel instantiate that model's _front and _back
 * prefabs under the model parent. GetTalkPointWorldTr searches the created models for a TalkPoint
 * child, which HeroActor uses to place its HUD anchor.
 */
using zenrelin;
using UnityEngine;

public class HeroActorViewComponent : DirectionalActorViewComponent
{
    protected override string GetModelName(int prefabId)
    {
        // Returns null with an error when the id is missing from ResHeroList or the entry is not a
        // ResHero.
        var res_hero = TCoreSystem<TableLoader>.Instance.GetEntry<ResHeroList>(prefabId) as ResHero;
        if (res_hero == null)
        {
            UnityEngine.Debug.LogError("hero is null");
            return null;

        }

        string modelName = res_hero.Model;
        return modelName;
    }

    protected override GameObject CreateFrontModel(string modelName)
    {
        // Example: model name hero01 gives Prefab/Model/Characters/hero01_front.prefab.
        string modelPath = "Prefab/Model/Characters/" + modelName + "_front.prefab";
        
        return GameUtils.InstantiateGameObject(modelPath, m_modelParentTr);
    }

    protected override GameObject CreateBackModel(string modelName)
    {
        string modelPath = "Prefab/Model/Characters/" + modelName + "_back.prefab";

        return GameUtils.InstantiateGameObject(modelPath, m_modelParentTr);
    }

    public Transform GetTalkPointWorldTr()
    {
        Transform model_parent_tr = GetOwner().gameObject.transform.Find(GetModelContainerPath());
        // Checks only the direct children of each model under the container and returns the first
        // TalkPoint in child order, so with front and back models both present, the earlier child
        // wins.
        for(int i = 0; i < model_parent_tr.childCount; i++)
        {
            Transform child = model_parent_tr.GetChild(i);
            Transform talk_point_tr = child.FindChild("TalkPoint");
            if (talk_point_tr != null)
            {
                return talk_point_tr;
            }
        }
        return null;
    }
}
