/// <summary>
/// Hero property ids (iIDPro) in the server's hero updates.
/// </summary>
public enum enPROPERTY_TYPE
{
    PRO_ROLE_CONFIG_ID = 1,
    PRO_HERO_CUR_ID,
    PRO_HERO_LEVEL,
    PRO_HERO_STAR_LEVEL,
    PRO_HERO_HP,
    PRO_HERO_HP_TIME_START,
    PRO_HERO_VIT,
    PRO_HERO_VIT_TIME_START,
    PRO_HERO_EXP,
    PRO_HERO_HP_BADLY_WOUNDED_TIME,
}
