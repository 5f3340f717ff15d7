// Stand-in for the Spine runtime (spine-csharp) Animation: a named animation; without skeleton data every one lasts a fixed placeholder length. Not Spine itself.
namespace Spine
{
    public class Animation
    {
        /// <summary>Length in seconds given to every animation, as no skeleton data is loaded.</summary>
        public const float PlaceholderDuration = 1f;

        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; private set; }
        public float Duration { get; set; }
    }
}
