/*
 * Head slot that places any dropped object at hatRestPoint, draws it above other sprites while
 * attached, and marks that point in the editor.
 */
using UnityEngine;
using Restaurant.Library.Extensions;

namespace Restaurant.Core.Enitites.Character
{
	public class IEHead : IEntity 
	{
		public Vector3 hatRestPoint;
		public override void Init() 
		{
			id = 102;
		}

		public override void OnChildAttached(IEntity child)
		{
			SpriteRenderer renderer = child.GetComponent<SpriteRenderer>();
			// Sorting order 50 while on the head, reset to 0 once removed.
			if(renderer) renderer.sortingOrder = 50;
		}

		public override void OnChildRemoved(IEntity child)
		{
			SpriteRenderer renderer = child.GetComponent<SpriteRenderer>();
			if(renderer) renderer.sortingOrder = 0;
		}
		
		  public override bool OnHandleInteractee(IObject interactee)
		{
			interactee.SetParent(this);
			Vector3 modifiedRestpoint = hatRestPoint;
			RestPoint restPoint = interactee.GetComponent<RestPoint>();
			// Same offset rule as the hand: rest (0, 1, 0) minus object rest (0, 0.25) gives (0,
			// 0.75, 0). Unlike the hand, no occupancy check is made.
			if(restPoint) modifiedRestpoint -= (Vector3) restPoint.restPoint;
			interactee.MoveTo(modifiedRestpoint);
			return true;
		}
		void OnDrawGizmosSelected () 
		{
			Gizmos.color = Color.black;
			Vector3 posA = this.transform.position + hatRestPoint;
			Vector3 posB = posA;
			posA.x -= 1f;
			posA.z -= 0.1f;
			posB.x += 1f;
			posB.z -= 0.1f;
			Gizmos.DrawLine(posA, posB);
			posA = posB = this.transform.position + hatRestPoint;
			posA.y += 0.5f;
			posA.z -= 0.1f;
			posB.y -= 0.5f;
			posB.z -= 0.1f;
			Gizmos.DrawLine(posA, posB);
		}
    }
}
