namespace FentaRen.Core.Enitites {
/// <summary>
/// A Entitiy Object Representing Fruit
/// </summary>
public class IOFruit : IObject {
    public override void Init() {
        // Only the id is set, so fruit starts with no release targets of its own.
        id = 4;
    }
}
}
