// Stand-in for the Spine runtime (spine-csharp) Skeleton: its slots and current skin (no skeleton data is loaded, so no slots). Not Spine itself.
namespace Spine
{
    public class Skeleton
    {
        public ExposedList<Slot> slots = new ExposedList<Slot>();

        public string SkinName { get; private set; }

        public void SetSkin(string skinName) { SkinName = skinName; }
    }
}
