namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// An upright piece of the floor; a drop it takes is not logged.
    /// </summary>
    public class IEWall : IEntity
    {
        public override void Init()
        {
        }
    }
}
