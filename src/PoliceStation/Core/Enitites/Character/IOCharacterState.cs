/*
 * Holds no data of its own; its name is what IOCharacter.CopyStateFrom reads to pick a pose.
 */
using PoliceStation.Core.StateManagement;
using UnityEngine;

namespace PoliceStation.Core.Enitites.Character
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
