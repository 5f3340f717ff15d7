using System;

/// <summary>
/// Display name of an enum member.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class MToStringAttribute : Attribute
{
    public string Name { get; private set; }

    public MToStringAttribute(string name)
    {
        Name = name;
    }
}
