/// <summary>
/// Battle order kinds under the record window's names; the same values as ENUMBATLOGTYPE.
/// Global, as its caller does not import SkyWarProto.
/// </summary>
public enum ENUM_BATORDER
{
    EBATORDER_ROUND = (int)SkyWarProto.ENUMBATLOGTYPE.EBATLOGTYPE_ROUND,
    EBATORDER_BUFFTRIGER = (int)SkyWarProto.ENUMBATLOGTYPE.EBATLOGTYPE_BuffTigger
}
