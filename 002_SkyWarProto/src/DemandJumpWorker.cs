/// <summary>
/// Guides the player to a demand: after clearing the previous guide effect, it shows the guide
/// effect on the hero actor whose id matches the first listed demand.
/// </summary>
public class DemandJumpWorker : BaseJumpWorker
{
    private HeroActor m_hero;
    public DemandJumpWorker()
    {
    }

    public override void DoJump(GameTask task)
    {
        base.DoJump(task);
        var list = TCoreSystem<DemandSystem>.Instance.GetAllDemands();
        var demand = list[0];
        var hero = ActorFactory<HeroActor>.Instance.GetActorByID(demand.Id);
        hero.ShowGuideEffect();
        m_hero = hero;
    }

    public override void Reset()
    {
        base.Reset();
    }
}
