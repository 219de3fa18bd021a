/*
 * State component for characters that requires a sprite renderer and a 2D box collider; its Init
 * does nothing.
 */
using SuperMarket.Core.StateManagement;
using UnityEngine;

namespace SuperMarket.Core.Enitites.Character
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
