/*
 * Carries objects between scenes. SendParcel queues objects, and Switch activates the target
 * through SceneManager. Each queued parcel is then placed under the target's transform near
 * spawnPoint. Its entities' ISystem is refreshed, OnReleased is called, and the queue is emptied.
 */
using System.Collections.Generic;
using Restaurant.Core.Systems;
using UnityEngine;

namespace Restaurant.Core.Enitites
{
    public class IOSceneSwitch : IObject
    {
        public InteractiveSystem targetScene;
        public Transform spawnPoint;

        /// <summary>
        /// Objects waiting for the next Switch. Duplicates are not filtered.
        /// </summary>
        List<IObject> parcels;

        public override void Init()
        {
            isStatic = true;
            parcels = new List<IObject>();
        }

        public void SendParcel(IObject parcel)
        {
            parcels.Add(parcel);
        }

        public void Switch()
        {
            Stub.LogEvent("Switch Scene", "Scene", targetScene.name);

            SceneManager.SetScene(targetScene);

            foreach (IObject parcel in parcels)
            {
                parcel.transform.SetParent(targetScene.transform);
                // Only x and y are set from spawnPoint; the parcel's z comes from the
                // Vector2-to-Position conversion.
                Vector2 spawnPosition = spawnPoint.position;
                // The x shift is a float in [-2, 1]. The y shift is a float in [-2, 2].
                spawnPosition.x += Random.Range(-2f, 1f);
                spawnPosition.y+= Random.Range(-2f, 2f);

                parcel.Position = spawnPosition;
                // Run after reparenting so that each entity picks up the target scene.
                SetISystemRecursisvely(parcel);

                parcel.OnReleased();
            }

            // Cleared after the loop, so each queued parcel moves once per Switch.
            parcels.Clear();
        }

        private void SetISystemRecursisvely(IEntity iEntity)
        {
            // Unity's GetComponentsInChildren includes the parcel itself, but only active objects.
            IEntity[] ents = iEntity.GetComponentsInChildren<IEntity>();

            foreach (IEntity ent in ents)
            {
                ent.SetISystem();
            }
        }
    }
}
