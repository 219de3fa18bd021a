/*
 * A water tap that toggles its water on tap and fills liquid carriers with its colour.
 */
using Restaurant.Core.Enitites;
using UnityEngine;

namespace Restaurant
{
    public class IOWaterTap : IObject,ILiquidFiller
    {
        public Color liquidColor = Color.blue;
        public GameObject watertap;

        private bool isTap = false;
        
        public override void Init() 
        {
            id = (int)ID.WaterTap;
        }


        public override bool OnTap(Vector2 worldPos, int pointerId) 
        {
            // A tap that turns the water on fills each current interactor that is a liquid
            // carrier by 1.
            isTap = !isTap;
            // The watertap object's visibility follows the on/off state.
            watertap.SetActive(isTap);

            // Only the interactors present at the moment of the tap are filled; a carrier arriving
            // later needs FillWater.
            foreach (IEntity item in GetCastedInteractors()) {
                var liquidCarrier = item as IOLiquidCarrier;
                // Items that are not IOLiquidCarrier give null and are skipped.
                if (isTap && liquidCarrier) {
                    liquidCarrier.FillLiquid(this, 1f);
                }
            }
            return true;
        }
        public Color GetLiquidColor()
        {
            return liquidColor;
        }

        public IEntity GetEntity()
        {
            return this;
        }

        public void FillWater(IEntity entity)
        {
            // Fills the entity by 1 only while the tap is on. The entity must be an
            // IOLiquidCarrier, or the cast throws.
            if (isTap)
            {
                ((IOLiquidCarrier)entity).FillLiquid(this, 1f);
            }
        }
    }
}
