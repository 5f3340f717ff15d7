/*
 * Round step of playback: while playing, it publishes a RoundChange event carrying its round
 * number, then continues to the next step.
 */
using System.Collections.Generic;

internal class FightRoundDisplay:FightBaseDisplay
{
    public int m_round;
    public override void Display(LinkedListNode<FightBaseDisplay> next_step)
    {
        if (!FightingState.m_is_playing)
        {
            return;
        }
        RoundChange ev = GameEvents.Get<RoundChange>();
        ev.round = m_round;
        TCoreSystem<EventSys>.Instance.Publish(ev);
        if (next_step != null)
        {
            next_step.Value.Display(next_step.Next);
        }
    }

}
