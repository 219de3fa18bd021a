using Restaurant.Library;

namespace Restaurant.Core.Enitites
{
    /// <summary>
    /// An upright piece of furniture: depth is how far in front of it a snapped object goes.
    /// </summary>
    public class IEWall : IEntity
    {
        public float depth;
        public LerpFunction lerpFunction;

        public override void Init()
        {
        }
    }
}
