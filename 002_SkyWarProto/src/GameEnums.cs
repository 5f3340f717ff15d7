/// <summary>
/// Attribute keys of the role.
/// </summary>
public static class GameEnums
{
    /// <summary>
    /// Keys of the role's integer attributes, one distinct constant per attribute.
    /// </summary>
    public static class PublicIntProperty
    {
        public const int EPRO_PUBLICINT_LEVEL = 10001;
        public const int EPRO_PUBLICINT_EXP = 10002;
        public const int EPRO_PUBLICINT_UID = 10003;
    }

    /// <summary>
    /// Key of the role's string attribute, numbered apart from the integer keys.
    /// </summary>
    public static class PublicStringProperty
    {
        public const int EPRO_PUBLICSTRING_NAME = 1;
    }
}
