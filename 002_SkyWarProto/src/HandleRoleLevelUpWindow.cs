/*
 * Level-up popup. Creation sets the heading text, loads the wing effect prefab and finds its
 * container. Each open plays the level sound, shows the level from theParams[0], and clears the
 * container before adding a fresh effect copy, so repeated opens do not stack effects.
 */
using UnityEngine;
using DG.Tweening;

public class HandleRoleLevelUpWindow : BaseWindow
{
    private GameObject m_swingPrefab;
    private Transform m_containerTr;
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();
        SetLabel("Panel/hero/level/level_text", TextData.GetText(202301));
        m_swingPrefab = GameUtils.LoadResource<GameObject>("UI/FX/pfb/fx_chibang.prefab");
        m_containerTr = Find("container");
    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        TCoreSystem<AudioSystem>.Instance.PlaySoundEffect(AudioConstant.ROLE_LEVEL);
        // Unboxing requires theParams[0] to be a boxed int; any other type throws.
        int level = (int)theParams[0];
        SetLabel("Panel/hero/num/level_num", level.ToString());
        GameUtils.RemoveChildren(m_containerTr);
        GameUtils.InstantiateGameObject(m_swingPrefab, m_containerTr);
    }

    public override void OnCloseWindow()
    {
        base.OnCloseWindow();
    }
}
