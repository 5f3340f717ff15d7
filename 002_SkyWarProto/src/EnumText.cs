/// <summary>
/// ResText ids read through TextData.GetText(EnumText).
/// </summary>
public enum EnumText
{
    ET_CE = 100012,
}
