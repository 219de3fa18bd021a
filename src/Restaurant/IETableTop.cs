/*
 * A table top that acts as ground for most items but refuses some of them.
 */
using Restaurant.Core.Enitites;

namespace Restaurant
{
    public class IETableTop : IEGround
    {
        public override bool OnHandleInteractee(IObject interactee)
        {
            switch (interactee.id)
            {
                // Bowls and cleaners are refused with false; any other id falls back to the ground
                // handling.
                case (int)ID.Bowl:
                case (int)ID.Cleaner:
                    return false;
            }

            return base.OnHandleInteractee(interactee);
        }
    }
}
