namespace SuperMarket.Object
{
    /// <summary>
    /// Ids of the things in the shop. Hand, Mouth, Hat, EyeGlasses, GiftPaper, Toys, Food, Glass
    /// and SMFruits agree with the literal ids that the receivers test; HeadBelt is the gift
    /// paper's handle and Cup the table shelf.
    /// </summary>
    public enum Character
    {
        Hand = 1,
        Mouth = 10,
        Hat = 20,
        EyeGlasses = 22,
        GiftPaper = 25,
        HeadBelt = 26,
        Toys = 27,
        Food = 31,
        Plate = 32,
        Glass = 36,
        Cup = 41,
        SMFruits = 42,
        Light = 43,
        MusicalInstrument = 44,
        FoodBasket = 45,
        CapeBack = 46,
        Faces = 47,
        Book = 48,
        Tiara = 49,
        Bottle = 50,
        Vegetables = 51,
        Bag = 53
    }
}
