/*
 * A static object that queues parcels and, on Switch, carries them into targetScene. Switch logs,
 * makes targetScene current, and for each parcel reparents it under the scene, scatters it around
 * spawnPoint, calls SetISystem on it and every IEntity below it, and calls OnReleased. The queue
 * is cleared afterwards.
 */
using System.Collections.Generic;
using PoliceStation.Core.Systems;
using UnityEngine;

namespace PoliceStation.Core.Enitites {
    public class IOSceneSwitch : IObject {
        public InteractiveSystem targetScene;
        public Transform spawnPoint;
        List<IObject>            parcels;

        public override void Init() {
            isStatic = true;
            parcels     = new List<IObject>();
        }

        /// <summary>
        /// Only stores the parcel; nothing moves until Switch. Adding the same parcel twice
        /// processes it twice.
        /// </summary>
        public void SendParcel(IObject parcel) {
            parcels.Add(parcel);
        }

        public void Switch() {
            Stub.LogEvent("Switch Scene", "Scene", targetScene.name);
            SceneManager.SetScene(targetScene);
            foreach (var parcel in parcels) {
                parcel.transform.SetParent(targetScene.transform);
                // Only spawnPoint's x and y are kept. For example, spawn (5,3) places a parcel
                // between (3,1) and (6,5).
                Vector2 pos = spawnPoint.position;
                // x moves by any float from -2 to 1. The y offset is any float from -2 to 2.
                pos.x     += Random.Range(-2f, 1f);
                pos.y     += Random.Range(-2f, 2f);
                parcel.Position = pos;
                SetISystemRecursisvely(parcel);

                parcel.OnReleased();
            }
            parcels.Clear();
        }

        void SetISystemRecursisvely(IEntity iEntity) {
            // GetComponentsInChildren also returns the component on iEntity itself, so the parcel
            // is refreshed too.
            foreach (var childIEntity in iEntity.GetComponentsInChildren<IEntity>()) {
                childIEntity.SetISystem();
            }
        }
    }
}
