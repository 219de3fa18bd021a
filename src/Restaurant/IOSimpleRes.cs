/*
 * A basic resource object with id 0x8 and five interactor ids. Init does not call base.Init.
 */
using Restaurant.Core.Enitites;
namespace Restaurant
{
    public class IOSimpleRes : IObject
    {
		public override void Init()
		{
			id = 0x8;
			onReleaseFilter.AddInteractors(
				0x3, 0x5, 0x7, 0x140B, 0x65
			);
		}

    }
}
