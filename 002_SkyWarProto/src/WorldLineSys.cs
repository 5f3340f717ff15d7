/// <summary>
/// A registered core system whose constructor, Init and UnInit do nothing.
/// </summary>
[RegisterSystem(typeof(WorldLineSys))]
public class WorldLineSys : TCoreSystem<WorldLineSys>
{
	public WorldLineSys()
	{

	}

	public void Init()
	{

	}

	public void UnInit()
	{

	}
}
