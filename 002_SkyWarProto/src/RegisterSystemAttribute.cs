using System;

/// <summary>
/// Marks a core system that GameRoot creates and initializes at start.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class RegisterSystemAttribute : Attribute
{
    public Type SystemType { get; private set; }

    public RegisterSystemAttribute()
    {
    }

    public RegisterSystemAttribute(Type systemType)
    {
        SystemType = systemType;
    }
}
