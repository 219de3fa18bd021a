namespace FentaRen.Core {
/// <summary>
/// Ids of the kinds of surface an object may be released onto.
/// </summary>
public class Layer {
    public const int STATICS_BACK_3 = 3;
    public const int OBJECT_5 = 5;
    public const int CONTAINER_6 = 6;
    public const int STATIC_7 = 7;
    public const int TOUCHABLE_9 = 9;
    public const int CHARACTER_25 = 25;
}
}
