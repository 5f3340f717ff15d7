// Stand-in for the game server (not the server): marks a GameServer method as the handler of one
// request message id.
using System;

[AttributeUsage(AttributeTargets.Method)]
public class MsgHandlerAttribute : Attribute
{
    public readonly ushort MsgID;

    public MsgHandlerAttribute(ushort msgID)
    {
        MsgID = msgID;
    }
}
