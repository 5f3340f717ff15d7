/*
 * Looks up localized text by id or EnumText, turns literal backslash-n pairs into line breaks, and
 * fills [STRn] placeholders from extra arguments.
 */
using System;
using zenrelin;

//对场景中文本标签翻译前用的
public class TextData {


    public static string GetText(EnumText enumText)
	{
        return GetText((int)enumText);
    }
    public static string GetText(int id)
	{
		string content = string.Empty;
		var resText = TCoreSystem<TableLoader>.Instance.GetEntry<ResTextList>(id) as ResText;
        if (resText != null)
		{
            content = resText.text.Replace("\\n", "\n");
		} 
		else
		{
            // A missing id gives a visible marker such as [NO LABEL]42 instead of null.
            content = "[NO LABEL]" + id;
		}

		return content;
	}

    public static string GetText(EnumText enumText, params string[] stringArray)
    {
        return GetText((int)enumText, stringArray);
    }

    public static string GetText(int id, params string[] stringArray)
    {
        string content = string.Empty;
        var resText = TCoreSystem<TableLoader>.Instance.GetEntry<ResTextList>(id) as ResText;
        if (resText != null)
        {
            content = resText.text.Replace("\\n", "\n");
        }
        else
        {
            content = "[NO LABEL]" + id;
        }

        return GetText(content, stringArray);
    }

    /// <summary>
    /// 输入一段文本，将这个文本中所有的[STR0],[STR1].....[STRn] 替换成stringArray
    /// </summary>
    public static string GetText(string text, params string[] stringArray)
    {
		// Replaces [STR0] with the first argument, [STR1] with the second and so on; placeholders
		// without a matching argument stay as they are. Example: "Lv [STR0]" with ("5") gives "Lv
		// 5".
		for (int i = 0; i < stringArray.Length; ++i)
		{
            string key = string.Format("[STR{0}]",i.ToString());
            text = text.Replace(key, stringArray[i]);
		}
		return text;
	}
}
