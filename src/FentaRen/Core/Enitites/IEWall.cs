namespace FentaRen.Core.Enitites {
/// <summary>
/// An upright piece of the room; it takes no drop.
/// </summary>
public class IEWall : IEntity {
    public override void Init() {
    }
}
}
