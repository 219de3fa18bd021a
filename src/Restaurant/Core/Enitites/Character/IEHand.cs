/*
 * One hand of a puppet that holds at most one object. A dropped object is parented to the hand's
 * slot and moved to its rest point, while the attach and remove callbacks swap the puppet's empty
 * and holding hand sprites. A hovering interactee bends the hand through the puppet's hand offset
 * until IEUpdate finds it gone or no longer overlapping. Registration passes the interaction
 * system to an object already under the hand.
 */
using UnityEngine;
using Restaurant.Library.Extensions;
using UnityEngine.Rendering;

namespace Restaurant.Core.Enitites.Character
{
	public class IEHand : IEntity 
	{
		AudioClip releasedClip;
		GameObject idleHand, holdingHand;
		IObject holdingObject;
		Puppet puppet;
		bool isLeftHand;
		IOSimple nearbyInteractee;
		Transform holdingSlot;
		public Vector2 restPoint;

		public override void Init() 
		{
			id = 101;
			idleHand = transform.Find("Empty State").gameObject;
			holdingHand = transform.Find("Holding State").gameObject;

			if(!releasedClip) releasedClip = Resources.Load<AudioClip>("Audio/drop");
			// Side comes from the GameObject name: only exactly "Left" is the left hand, and any
			// other name is treated as right.
			isLeftHand = gameObject.name.Equals("Left");
			puppet = GetComponentInParent<Puppet>();
			holdingSlot = this.transform.FindDeepChild("Slot");
			// Without an existing "Slot" child, one is created under the holding state so held
			// objects get a parent transform.
			if(!holdingSlot)
			{
				holdingSlot = new GameObject("Slot").transform;
				holdingSlot.SetParent(holdingHand.transform, false);
			}

			holdingSlot.gameObject.AddComponent<SortingGroup>().sortingOrder =  21;
		}

		Transform slot;
		public override void IEUpdate() 
		{
			// Re-applies the holding sprites on every update while occupied; switching back to the
			// empty sprite happens only in OnChildRemoved.
			if(IsOccupied())
			{
				if(isLeftHand)
				{
					puppet.leftHand.gameObject.SetActive(false);
					puppet.leftHandHolding.gameObject.SetActive(true);
				}
				else
				{
					puppet.rightHand.gameObject.SetActive(false);
					puppet.rightHandHolding.gameObject.SetActive(true);
				}
			}


			if(!nearbyInteractee || !nearbyInteractee.IsOverlapAABB(this))
			{
				if(isLeftHand) puppet.leftHandOffset = 0;
				else puppet.rightHandOffset = 0;
			}
		}

		public override bool OnHandleInteractee(IObject interactee)
		{
			// A busy hand rejects the drop by returning false.
			if(IsOccupied()) return false;
			
			interactee.SetParent(this, holdingSlot);
			Vector2 modifiedRestpoint = this.restPoint;
			RestPoint restPoint = interactee.GetComponent<RestPoint>();
			// The object's own RestPoint is subtracted: hand rest (2, 1) and object rest (0.5,
			// 0.5) move it to (1.5, 0.5).
			if(restPoint) modifiedRestpoint -= restPoint.restPoint;
			interactee.MoveTo(modifiedRestpoint);

			holdingObject = interactee;

			PlaySound(releasedClip, true);
			return true;
		}


		internal bool OnNearbyInteractee(IOSimple interactee)
		{
			nearbyInteractee = interactee;
			// Mirrored offsets of -20 and +20 degrees are added to the puppet's hand target angles
			// until IEUpdate resets them to 0.
			if(isLeftHand) puppet.leftHandOffset = -20f;
			else puppet.rightHandOffset = 20f;
			return true;
		}
		
		#region ATTACH/DEATTACH
		public override void OnChildAttached(IEntity child)
		{
			holdingObject = child as IObject;
			if(!holdingObject) return;

			if(isLeftHand)
			{
				puppet.leftHand.gameObject.SetActive(false);
				puppet.leftHandHolding.gameObject.SetActive(true);
			}
			else
			{
				puppet.rightHand.gameObject.SetActive(false);
				puppet.rightHandHolding.gameObject.SetActive(true);
			}

			Stub.LogEvent("Placed_On_Character", "Name", name, "Entity", isLeftHand?"L_Hand":"R_Hand", "Object", holdingObject.name);
		}

		public override void OnChildRemoved(IEntity child)
		{
			if(holdingObject == child)
			{
				holdingObject = null;
				if(isLeftHand)
				{
					puppet.leftHand.gameObject.SetActive(true);
					puppet.leftHandHolding.gameObject.SetActive(false);
				}
				else
				{
					puppet.rightHand.gameObject.SetActive(true);
					puppet.rightHandHolding.gameObject.SetActive(false);
				}
			}
		}
		#endregion

		bool IsOccupied()
		{
			// Relies on UnityEngine.Object's bool conversion, so a destroyed held object also
			// reads as unoccupied.
			return holdingObject;
		}

		public override void OnRegistered()
		{
			base.OnRegistered();
			IObject obj = GetIObject();
			if(obj) 
			{
				obj.SetISystem(iSystem);
			}
		}

		public override void OnUnRegistered()
		{
			base.OnUnRegistered();

			IObject obj = GetIObject();
			if(obj) 
			{
				obj.SetISystem(null);
			}

		}

		IObject GetIObject()
		{
			return GetComponentInChildren<IObject>();
		}

		void OnDrawGizmosSelected () 
		{
			slot = slot ?? transform.FindByHierarchy("Holding State", "Slot");
			Gizmos.color = Color.white;
			Vector3 posA = slot.position + (Vector3) restPoint;
			Vector3 posB = posA;
			posA.x -= 1f;
			posA.z -= 0.1f;
			posB.x += 1f;
			posB.z -= 0.1f;
			Gizmos.DrawLine(posA, posB);
			posA = posB = slot.position + (Vector3) restPoint;
			posA.y += 0.5f;
			posA.z -= 0.1f;
			posB.y -= 0.5f;
			posB.z -= 0.1f;
			Gizmos.DrawLine(posA, posB);
		}
	}
}
