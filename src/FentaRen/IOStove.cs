/*
 * A static stove with id 19 that accepts ids 26 and 27 and holds at most one IObject child. An
 * accepted object becomes the child, is moved onto baseLine and switches the sprite to on. A pot
 * (id 26) also starts its cooking animation. Removing any child stops a pot's animation and
 * switches the sprite back to off.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	public class IOStove : IObject
	{
		public Vector3 baseLine;
		private SpriteRenderer spriteRenderer;
		public Sprite on;
		public Sprite off;

		public override void Init()
		{
			isStatic = true;
			id = 19;
			onReleaseFilter.AddInteractors(26, 27);
			spriteRenderer = GetComponent<SpriteRenderer>();
			spriteRenderer.sprite = off;
		}



		public override bool OnHandleInteractee(IObject interactee)
		{
			// Any IObject child counts as occupying the stove, whatever its id.
			if (isOccupied()) return false;

			Vector3 newPos = transform.TransformPoint(baseLine);

			// Ids other than 26 and 27 are refused.
			switch (interactee.id)
			{
				case 26:
					{
						SetPosition(interactee, newPos);
						((IOCookingPot)interactee).StartCookingAnimation();
						break;
					}
				case 27:
					{
						SetPosition(interactee, newPos);
						break;
					}

				default:
					return false;
			}

			return true;
		}

		private void SetPosition(IObject interactee, Vector3 newPos)
		{
			interactee.SetParent(this);
			// The height comes from the interactee's PositionAfterSettingBottom at the baseline's
			// world y and is turned back into stove-local space. x and z are then forced onto the
			// baseline.
			newPos = transform.InverseTransformPoint(interactee.PositionAfterSettingBottom(newPos.y));
			newPos.x = baseLine.x;
			newPos.z = baseLine.z;
			interactee.MoveTo(newPos);
			ChangeSprite();
		}

		public override void OnChildRemoved(IEntity child)
		{

			if (child as IOCookingPot)
			{
				((IOCookingPot)child).StopCookingAnimation();
			}
			// The sprite goes to off for every removed child, pot or not.
			spriteRenderer.sprite = off;

		}

		private void ChangeSprite()
		{
			spriteRenderer.sprite = on;
		}

		private bool isOccupied()
		{
			foreach (Transform child in transform)
			{
				IObject interactee = child.GetComponent<IObject>();

				if (interactee)
				{
					return true;
				}
			}

			return false;
		}

		void OnDrawGizmosSelected()
		{
			Gizmos.color = Color.red;
			Vector3 left = new Vector3(-Width * .5f + baseLine.x, baseLine.y, baseLine.z);
			Vector3 right = new Vector3(Width * .5f + baseLine.x, baseLine.y, baseLine.z);
			left = transform.TransformPoint(left);
			right = transform.TransformPoint(right);
			Gizmos.DrawLine(left, right);
		}

	}
}
