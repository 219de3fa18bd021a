namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// Ids of the surfaces a character may be put on: the floor (2) and the table (4).
    /// </summary>
    public enum KitchenTool
    {
        BOARD = 2,
        PAN = 4
    }
}
