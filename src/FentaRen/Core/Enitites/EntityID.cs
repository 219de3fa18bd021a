namespace FentaRen.Core.Enitites {
/// <summary>
/// Ids of the characters and their parts, and of the drinkables a mouth opens for.
/// </summary>
public class EntityID {
    public const int BOTTLE_24 = 24;
    public const int CHARACTER_100 = 100;
    public const int HAND_101 = 101;
    public const int HEAD_102 = 102;
    public const int EYES_103 = 103;
    public const int MOUTH_104 = 104;
}
}
