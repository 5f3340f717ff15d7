/*
 * Builds a skill log line: each param of the entry is read as a FightLogParamType and looked up in
 * fill_texts, and the values fill the entry's text template in order.
 */
using zenrelin;
using System.Collections.Generic;

public static class ResSkillLog_ext {
    public static string AssembleStr(this ResSkillLog skill_log, Dictionary<FightLogParamType, string> fill_texts) {
        string[] args = new string[skill_log.param.Count];
        for (int i = 0; i < skill_log.param.Count; ++i) {
            FightLogParamType type = (FightLogParamType)skill_log.param[i];
            if (fill_texts.ContainsKey(type)) {
                // Params [A, B] with only A supplied give args [textA, "[error]"].
                args[i] = fill_texts[type];
            } else {
                args[i] = "[error]";
            }
        }
        return TextData.GetText(skill_log.text, args);
    }

}
