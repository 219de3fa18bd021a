/*
 * A static switch that collects parcels and carries them into targetScene when Switch is called.
 * Switch logs the event, activates the scene, then re-homes each parcel at spawnPoint. It rebinds
 * the system for every entity in the parcel and releases the parcel so it settles there. The list
 * is emptied afterward.
 */
using SuperMarket.Core.Systems;
using System.Collections.Generic;
using UnityEngine;

namespace SuperMarket.Core.Enitites
{
    public class IOSceneSwitch : IObject
    {
        public InteractiveSystem targetScene;
        public Transform spawnPoint;
        public List<IObject> parcels;

        public override void Init()
        {
            isStatic = true;
            parcels = new List<IObject>();
        }

        public void SendParcel(IObject parcel)
        {
            parcels.Add(parcel);
        }

        public virtual void Switch()
        {
			Stub.LogEvent("Switch Scene",
				"Scene",
				targetScene.name);

			SceneManager.SetScene(targetScene);
            foreach (var item in parcels)
            {
                item.transform.SetParent(targetScene.transform);
                Vector2 spawnPoint = this.spawnPoint.position;
                // Only x and y come from the spawn point, and z becomes 0. Example: a spawn point
                // at (3, 4, -5) puts the item at (3, 4, 0). The setter also runs OnPositionUpdate.
                item.Position = spawnPoint;
                SetISystemRecursisvely(item);
                // The release runs after the new system is set, so the drop resolves against the
                // target scene.
                item.OnReleased();
            }
            parcels.Clear();
        }

        public virtual void SetISystemRecursisvely(IEntity iEntity)
        {
            // GetComponentsInChildren also returns the item itself.
            foreach(var entity in iEntity.GetComponentsInChildren<IEntity>())
            {
                entity.SetISystem();
            }
        }
         
    }
}
