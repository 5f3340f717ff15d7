// Stand-in for the Spine runtime (spine-csharp) Slot: a slot's tint colour. Not Spine itself.
namespace Spine
{
    public class Slot
    {
        public float R { get; set; }
        public float G { get; set; }
        public float B { get; set; }
        public float A { get; set; }
    }
}
