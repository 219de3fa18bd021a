namespace FentaRen.Core.Enitites {
/// <summary>
/// An upright piece of the room; a drop it takes is not logged.
/// </summary>
public class IEWall : IEntity {
    public override void Init() {
    }
}
}
