/*
 * Extension methods on ResHero that pick a random refusal or satisfaction line and wrap the hero
 * name in a text entry chosen by quality.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using zenrelin;

public static class ResHero_talk_ext
{
    public static string GetRandomTalk_Refused(this ResHero hero)
    {
        List<string> talkNo = hero.talkNo;
        int i = talkNo.Count;
        // Random.Range with int bounds excludes the maximum, so rand falls in 0..Count-1; with 3
        // lines it returns index 0, 1 or 2. The list needs at least one entry.
        int rand = UnityEngine.Random.Range(0, i);
        return talkNo[rand];
    }

    public static string GetRandomTalk_Satisfied(this ResHero hero)
    {
        List<string> talkOk = hero.talkOk;
        int i = talkOk.Count;
        int rand = UnityEngine.Random.Range(0, i);
        return talkOk[rand];
    }

    public static string GetColorName(this ResHero hero)
    {
        // QualityID 1 to 6 each selects its own text id, with the name as the format argument; any
        // other quality returns the bare name.
        switch(hero.QualityID)
        {
            case 1: return TextData.GetText(202813, new string[] { hero.Name });
            case 2: return TextData.GetText(202814, new string[] { hero.Name });
            case 3: return TextData.GetText(202815, new string[] { hero.Name });
            case 4: return TextData.GetText(202816, new string[] { hero.Name });
            case 5: return TextData.GetText(202817, new string[] { hero.Name });
            case 6: return TextData.GetText(202818, new string[] { hero.Name });
        }
        return hero.Name;
    }
}
