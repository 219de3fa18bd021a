namespace PoliceStation.Core {
    /// <summary>
    /// Base of the id tables.
    /// </summary>
    public class ID {
    }
}
