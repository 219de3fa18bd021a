/*
 * Models food that can be released onto a plate. Trashing it makes it invisible by setting alpha
 * to 0 and moves it below the view at y = -25. Five seconds later it restores the colour,
 * reactivates, returns to initPos, unparents and releases itself.
 */
using SuperMarket.Core.Enitites;
using System.Collections;

namespace SuperMarket.Object
{
    public class IOFood : IOEatable
    {
        UnityEngine.Color color;
        UnityEngine.Color color1;
        public override void Init()
        {
            base.Init();
            id = (int)Character.Food;
            onReleaseFilter.AddInteractors((int)Character.Plate);
            // Color is a struct, so both fields hold separate copies: color keeps the original,
            // and color1 is the copy whose alpha OnConsume zeroes.
            color = color1 = spriteRenderer.color;
        }
        public override bool OnTrashed()
        {
            OnConsume();
            iSystem.StartCoroutine(ResetPosition());
            return true;
        }
        public override IEnumerator ResetPosition()
        {
            Position = new UnityEngine.Vector3(Position.x, -25, 10);
            // The coroutine runs on iSystem, not on this object, and waits 5 seconds.
            yield return new UnityEngine.WaitForSeconds(5);
            spriteRenderer.color = color;
            gameObject.SetActive(true);
            transform.position = initPos;
            SetParent(null, null);
            OnReleased();
        }
        public override void OnConsume()
        {
            color1.a = 0;
            spriteRenderer.color = color1;
        }
    }
}
