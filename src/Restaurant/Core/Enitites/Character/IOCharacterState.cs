/*
 * Character state component with an empty Init; its attributes make Unity add a SpriteRenderer and
 * BoxCollider2D.
 */
using UnityEngine;
using Restaurant.Core.StateManagement;
using Restaurant.Library.Extensions;

namespace Restaurant.Core.Enitites.Character
{
	[RequireComponent(typeof(SpriteRenderer))]
	[RequireComponent(typeof(BoxCollider2D))]
	public class IOCharacterState : IState
	{
		public override void Init() 
		{
		}
	}
}
