namespace FentaRen.Core.Enitites {
/// <summary>
/// Entity Object that can be consumed.
/// </summary>
public class IOEatable : IOSimple {
    public override void Init() {
        base.Init();
        // Adds the mouth to the release targets that IOSimple.Init sets up, so this item can also
        // be dropped onto a mouth.
        onReleaseFilter.AddInteractors(EntityID.MOUTH_104);
    }
    /// <summary>
    /// When consumed by <see cref="FentaRen.Core.Enitites.Character.IEMouth"/> think EAT!!! 😛 
    /// We just Set the IOEatable to active state false;
    /// </summary>
    public virtual void OnConsume() {
        this.gameObject.SetActive(false);
    }
    public override bool OnHover(IEntity interactor) {
        switch (interactor.id) {
            case EntityID.MOUTH_104:
                (interactor as FentaRen.Core.Enitites.Character.IEMouth).OnEatableHover(this);
                break;
            default:
                break;
        }
        // Falls through to IOSimple so hands still react to the hover, and returns its result.
        return base.OnHover(interactor);
    }
}
}
