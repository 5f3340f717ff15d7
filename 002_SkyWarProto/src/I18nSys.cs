/// <summary>
/// Keeps a language field that stays at its default, En, and answers every content lookup with an
/// empty string.
/// </summary>
[RegisterSystem(typeof(I18nSys))]
public class I18nSys : TCoreSystem<I18nSys> {

    public enum Language {
        En
    }

    Language m_lang;

    public Language Lang
    {
        get{
            return m_lang;
        }
    }

    public string GetLangContent(string key)
    {
        return string.Empty;
    }

}
