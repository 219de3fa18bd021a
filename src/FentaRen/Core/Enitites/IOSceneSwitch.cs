using System.Collections;
using System.Collections.Generic;
using FentaRen.Core.Systems;
using UnityEngine;

namespace FentaRen.Core.Enitites {
/// <summary>
/// Represents a IObject Entity to Collect parcels and change to a specific <see cref="InteractiveSystem"/>
/// </summary>
public class IOSceneSwitch : IObject {
    public InteractiveSystem targetScene; //scene to switch to
    public Transform spawnPoint;
    List<IObject> parcels;
    public Animator transAnim;

    public override void Init() {
        isStatic = true;
        // Parcels build up here until Switch runs, which empties the list.
        parcels = new List<IObject> ();
    }

    /// <summary>
    /// Send a <see cref="IObject"/> entity to the list contendo parcels to be sent to
    /// target <see cref="InteractiveSystem"/>
    /// </summary>
    /// <param name="parcel"></param>
    public void SendParcel (IObject parcel) {
        parcels.Add (parcel);
    }
    /// <summary>
    /// Switch to the target <see cref="InteractiveSystem"/> sending all parcels
    /// there and releasing the objects
    /// </summary>
    public void Switch () {
        Stub.LogEvent ("Switch Scene", "Scene", targetScene.name);
        // The target scene is made current first; each parcel is then moved under it and
        // re-registered.
        SceneManager.SetScene(targetScene); //seta a cena atual
        foreach (IObject parcel in parcels) {
            parcel.transform.SetParent (targetScene.transform);
            Vector2 pos = spawnPoint.position;
            // Scatters parcels around the spawn point so they do not all land on one spot; x
            // varies from 2 units left to 1 unit right, y by up to 2 units either way.
            pos.x += Random.Range (-2f, 1f);
            pos.y += Random.Range (-2f, 2f);
            parcel.Position = pos;
            // Every IEntity under the parcel, the parcel included, is re-bound, so items it holds
            // or wears come along.
            SetISystemRecursisvely (parcel);
            parcel.OnReleased ();
        }
        // Cleared so a later switch does not send the same objects again.
        parcels.Clear ();
    }

    public void CallFromButton() {
        StartCoroutine(LoadScene());
    }

    private IEnumerator LoadScene() {
        // The transition animation gets 1.5 seconds to play before the scene changes.
        transAnim.SetTrigger("end");
        yield return new WaitForSeconds(1.5f);
        Switch();
    }

    /// <summary>
    /// Set the systems resursivly giveng this start point
    /// </summary>
    /// <param name="iEntity"> start recurvisivity here</param>
    private void SetISystemRecursisvely (IEntity iEntity) {
        // GetComponentsInChildren includes the component on the parcel itself and skips inactive
        // children by default.
        foreach (var hierarchy in iEntity.GetComponentsInChildren<IEntity>())
            hierarchy.SetISystem ();
    }
}
}
