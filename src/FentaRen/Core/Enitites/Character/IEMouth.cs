using System.Collections;
using UnityEngine;

namespace FentaRen.Core.Enitites.Character {

/// <summary>
/// Entity Object that can be eat <see cref="IOEatable"/>
/// </summary>
public class IEMouth : IEntity {
    public Vector3 baseline;
    Animator eatingAnimation;
    AudioClip eatingClip;
    AudioClip drinkingClip;
    Puppet puppet;
    /// <summary>
    /// Reference to the current <see cref="IOEatable"/>
    /// </summary>
    IOEatable eatable;
    /// <summary>
    /// Counter of frames after <see cref="IOEatable"/> hovers this Entity, after 10 frames, this class will 
    /// switch to his closed state
    /// </summary>
    int counter;
    public override void Init () {
        id = EntityID.MOUTH_104;
        eatingClip = Resources.Load<AudioClip>("Audio/eating");
        drinkingClip = Resources.Load<AudioClip>("Audio/drinking");
        // Init throws if the "Eating Animation" child is missing; the animation stays hidden until
        // something is eaten.
        eatingAnimation = transform.Find ("Eating Animation").GetComponent<Animator> ();
        eatingAnimation.gameObject.SetActive (false);
        puppet = GetComponentInParent<Puppet> ();
    }
    public override void IEUpdate () {
        // counter counts updates since the last hover; after more than 10 without one, the mouth
        // is told to close on every update.
        if (++counter > 10) {
            if (puppet)
                puppet.OpenMouth (false);
        }
    }
    public override bool OnHandleInteractee (IObject interactee) {
        // Only the most recently hovered eatable is eaten; any other item is refused.
        if (eatable == interactee) {
            // The coroutine runs on the mouth, so hiding the eatable in OnConsume does not stop
            // the animation.
            StartCoroutine (Eat ());
            eatable.OnConsume ();
            return true;
        }
        return false;
    }
    IEnumerator Eat () {
        eatingAnimation.gameObject.SetActive (true);
        eatingAnimation.Play ("EatingAnimation");
        PlaySound (eatingClip);
        // The eating animation stays visible for one second.
        yield return new WaitForSeconds (1);
        eatingAnimation.gameObject.SetActive (false);
    }

    internal void Drink () {
        PlaySound (drinkingClip);
    }

    public void OnEatableHover (IOEatable eatable) {
        this.eatable = eatable;
        counter = 0;
        puppet.OpenMouth (true);
    }

    public void OnDrinkableHover (IObject entity) {
        // Only bottles open the mouth; other drinkables are ignored.
        if (entity.id == EntityID.BOTTLE_24 ) {
            counter = 0;
            puppet.OpenMouth (true);
        }
    }
}
}
