namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// Ids of the characters and what they may be put on: a character sits on a chair (8) and
    /// rides in the trolley (16).
    /// </summary>
    public enum EntitiesID
    {
        CHARACTER = 0,
        CHAIRLOKIO = 8,
        CHAIRLOKISHOP = 12,
        SHOP_TROLLEY = 16,
        YOGURT = 52
    }
}
