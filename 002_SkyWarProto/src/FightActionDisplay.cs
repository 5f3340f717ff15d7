/*
 * Hero-action step of battle playback; it shows nothing and only passes control to the next step
 * while playback runs.
 */
using System.Collections.Generic;
internal class FightActionDisplay:FightBaseDisplay
{
    public int m_hero_uid;

    public override void Display(LinkedListNode<FightBaseDisplay> next_step)
    {
        if (next_step != null && FightingState.m_is_playing)
        {
            next_step.Value.Display(next_step.Next);
        }
    }
}
