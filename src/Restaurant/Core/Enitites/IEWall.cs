using Restaurant.Library;

namespace Restaurant.Core.Enitites
{
    /// <summary>
    /// An upright piece of furniture: depth is how far in front of it a snapped object goes, width
    /// and height its size.
    /// </summary>
    public class IEWall : IEntity
    {
        public float depth;
        public float width;
        public float height;
        public LerpFunction lerpFunction;

        public override void Init()
        {
        }
    }
}
