/*
 * A state object that caches its SpriteRenderer and BoxCollider2D. RequireComponent makes sure
 * both exist, and Init fetches each only when it wasn't assigned in the Inspector.
 */
using PoliceStation.Core.StateManagement;
using UnityEngine;



namespace PoliceStation
{
    [RequireComponent(typeof(SpriteRenderer))]
    [RequireComponent(typeof(BoxCollider2D))]
    public class IOCurrentState : IState
    {
        public SpriteRenderer renderer;
        public BoxCollider2D collider2D;

		public override void Init()
		{
            if(!renderer)
                renderer = GetComponent<SpriteRenderer>();

            if(!collider2D)
                collider2D = GetComponent<BoxCollider2D>();
        }
    }
}
