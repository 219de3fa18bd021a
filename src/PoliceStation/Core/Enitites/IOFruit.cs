/*
 * A plain object whose only behaviour is setting its id to 4.
 */
namespace PoliceStation.Core.Enitites {
    public class IOFruit : IObject {
        public override void Init() {
            id = 4;
        }
    }
}
