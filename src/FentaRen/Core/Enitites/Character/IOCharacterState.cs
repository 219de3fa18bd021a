using FentaRen.Core.StateManagement;
using UnityEngine;

namespace FentaRen.Core.Enitites.Character {
/// <summary>
/// Represent the IObject Ceracter state
/// </summary>
[RequireComponent (typeof (SpriteRenderer))]
[RequireComponent (typeof (BoxCollider2D))]
public class IOCharacterState : IState {
    /// <summary>
    /// Needs no setup; RequireComponent adds the sprite renderer and box collider.
    /// </summary>
    public override void Init () {
    }
}
}
