/*
 * Rename dialog for a troop. Opening takes the Troop as its first parameter and pre-fills its
 * name, and input is capped at twelve characters as it changes. Confirm checks the trimmed name
 * for emptiness and for clashes with other troops, then asks TroopSys to rename it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class HandleEditTroopNameWindow : BaseWindow
{
    const int MAX_NAME_SIZE = 12;
    Troop m_troop;
    public InputField nameInputField;
    public override void OnCreateWindow()
    {
        base.OnCreateWindow();

        TCoreSystem<UISys>.Instance.CopyGeneralUIAnimator(Find("panel"), UIAniType.Common);

    }

    public override void OnOpenWindow(params object[] theParams)
    {
        base.OnOpenWindow(theParams);
        this.m_troop = theParams[0] as Troop;
        this.nameInputField.text = this.m_troop.Name;
        this.nameInputField.onValueChanged.AddListener(OnInputValueChanged);
    }

    public void OnClickConfirm()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundExceptWindowClose();
        // Leading and trailing spaces are dropped before the checks, so a name of only spaces
        // counts as empty.
        string newName = this.nameInputField.text.Trim();
        // 检查是否为空
        if (string.IsNullOrEmpty(newName))
        {
            TCoreSystem<UISys>.Instance.ShowTip("Name should not be empty");
            return;
        }
        // 检查是否重名
        List<Troop> troops = TCoreSystem<TroopSys>.Instance.GetTroops();
        foreach (Troop troop in troops)
        {
            // The troop being edited is skipped, so keeping its current name passes the duplicate
            // check.
            if (troop == this.m_troop)
            {
                continue;
            }
            if (troop.Name == newName)
            {
                TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201026));
                return;
            }
        }
        // 执行重命名
        TCoreSystem<TroopSys>.Instance.RenameTroop(this.m_troop, newName, (bool succ, string errmsg) => {
            // The window may be destroyed before the reply comes back; on failure it stays open
            // and shows the error.
            if (this == null)
            {
                return;
            }
            if (!succ)
            {
                TCoreSystem<UISys>.Instance.ShowTip(errmsg);
            }
            else
            {
                TCoreSystem<UISys>.Instance.CloseWindow(this, true);
            }
        });
    }

    public void OnClickCancel()
    {
        TCoreSystem<AudioSystem>.Instance.PlayClickSoundOnWindowClose();
        TCoreSystem<UISys>.Instance.CloseWindow(this, true);
    }

    void OnInputValueChanged(string val)
    {
        // Over-length input, such as 13 characters, shows a tip and is cut to the first 12.
        // Setting the text fires this handler again with 12 characters, which passes.
        if (val.Length > MAX_NAME_SIZE)
        {
            TCoreSystem<UISys>.Instance.ShowTip(TextData.GetText(201025));
            this.nameInputField.text = val.Substring(0, MAX_NAME_SIZE);
        }
    }
}
