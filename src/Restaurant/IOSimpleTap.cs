/*
 * A static tap with two states. Each tap switches between its "open" and "close" child objects.
 */
using UnityEngine;
using Restaurant.Core.Enitites;
namespace Restaurant
{
    public class IOSimpleTap : IOSimple
    {
        public  GameObject open;
        public GameObject close;
        bool isOn = false;
		public override void Init()
		{
			base.Init();
			id = 0x140B;
			isStatic = true;
			onReleaseFilter.AddInteractors(
				0x8
			);
			// Children named exactly "open" and "close" replace any values assigned in the
			// inspector. The tap starts in the closed state.
			foreach (Transform child in this.transform)
			{
				if (child.name == "open")
				{
                     print("open");
                     open = child.gameObject;
				} else if (child.name == "close")
				{
                     print("close");
                     close = child.gameObject;
				}
			}
            close.SetActive(true);
            open.SetActive(false);
		}
        public override bool OnTap(Vector2 worldPos, int pointerId) {
            print ("is on value" + isOn);
            isOn = !isOn;
            // When the two children have different names, this test is just isOn: true shows open
            // and false shows close.
            if ((isOn ? open : close).name.Equals(open.gameObject.name)) {
                open.gameObject.SetActive (true);
                close.gameObject.SetActive (false);
            } else {
                open.gameObject.SetActive (false);
                close.gameObject.SetActive (true);
            }
            return true;
        }
    }

}
