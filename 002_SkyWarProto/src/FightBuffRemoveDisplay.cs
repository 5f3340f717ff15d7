/*
 * Buff-removal step of playback; it holds the removal record but only forwards to the next step
 * while playback runs.
 */
using System.Collections.Generic;
using SkyWarProto;

internal class FightBuffRemoveDisplay:FightBaseDisplay {
    public BatLogBuffRemove m_buff_remove;
    public override void Display(LinkedListNode<FightBaseDisplay> next_step)
    {
        if (next_step != null && FightingState.m_is_playing)
        {
            next_step.Value.Display(next_step.Next);
        }
    }
}
