/*
 * Makes a food that behaves exactly like IOFood but uses the SMFruits id, set after the base Init.
 */
using SuperMarket.Core.Enitites;

namespace SuperMarket.Object
{
    public class IOSuperMarketFruit : IOFood
    {
        public override void Init()
        {
            base.Init();
            id = (int)Character.SMFruits;
        }
    }
}
