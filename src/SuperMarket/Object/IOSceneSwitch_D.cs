/*
 * Moves the player to another scene through the lift. If the lift door is open, it closes the
 * button and the door, waits one second, then switches; otherwise it switches at once. A switch
 * activates the target scene and carries every parcel to its spawn point. It then sets background
 * music to full volume, closes all speaker taps, and reads the camera x from the scene this object
 * sits in. A frame later it applies that x to the scene manager's current system.
 */
using SuperMarket.Core;
using SuperMarket.Core.Enitites;
using SuperMarket.Core.Systems;
using SuperMarket.Entity;
using System.Collections;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOSceneSwitch_D : IOSceneSwitch
    {
        public float x;
        public IOLiftButton liftButton;
        public InteractiveSystem currentScene;
        GameObject backgroundGO;
        AudioSource backgroundAudioSource;

        [SerializeField]
        public IOSpeakerTap[] speakerTaps;
        public override void Init()
        {
            base.Init();
            // The background music source is looked up on the object tagged "Player".
            backgroundGO = GameObject.FindGameObjectWithTag("Player");
            if (backgroundGO)
            {
                backgroundAudioSource = backgroundGO.GetComponent<AudioSource>();
            }

            // Resources.FindObjectsOfTypeAll also returns inactive objects, so speakers in scenes
            // that are not showing are collected too.
            speakerTaps = (IOSpeakerTap[])Resources.FindObjectsOfTypeAll(typeof(IOSpeakerTap));
            currentScene = GetComponentInParent<InteractiveSystem>();
        }

        public IEnumerator SceneSwitch()
        {
            liftButton.SetCurrentState(liftButton.close);
            liftButton.SetCurrentLiftDoor(liftButton.LiftDoorClosed);
            // The one-second wait lets the door close before the scene changes.
            yield return new WaitForSeconds(1f);
            SwitchDownRight();
        }

        public void CheckBeforeSceneSwitch()
        {
            if (liftButton.currentDoor == liftButton.LiftDoorOpen)
            {
                StartCoroutine(SceneSwitch());
            }
            else
            {
                SwitchDownRight();
            }
        }

        public void SwitchDownRight()
        {
            Switch();
            if (backgroundAudioSource)
            {
                backgroundAudioSource.volume = 1f;
        
            }
            // Closing each speaker fades the background music back up and stops the speaker's
            // sound when its own conditions allow it.
            if (speakerTaps != null && speakerTaps.Length > 0)
            {
                for (int i = 0; i < speakerTaps.Length; i++)
                {
                    speakerTaps[i].SetCurrentState(speakerTaps[i].close);
                }
            }
            if (currentScene)
            {
                // The x comes from the camera of this object's own scene; Switch has already run
                // by this point.
                x = currentScene.Camera.transform.position.x;

            }
            // The coroutine runs on SceneManager.Instance, not on this object.
            SceneManager.Instance.StartCoroutine(SetCameraPosition(new Vector2(x + 0, 0)));
           
        }

        IEnumerator SetCameraPosition(Vector2 newPos)
        {
            // The camera x and scroll target are written to the scene manager's current system one
            // frame after the switch.
            yield return null;
            SceneManager.Instance.currentISystem.CameraPositionX = newPos.x;
            SceneManager.Instance.currentISystem.scrollingListner.SetTargetPosition(newPos);
        }
        public override void Switch()
        {
            Stub.LogEvent("Switch Scene", "Scene", targetScene.name);
            SceneManager.SetScene(targetScene);

            foreach (var parcel in parcels)
            {
                parcel.TouchCollider.enabled = true;
                parcel.transform.SetParent(targetScene.transform);
               // The conversion to Vector2 drops the spawn point's z.
               Vector2 pos= spawnPoint.position;
                parcel.Position = pos;
                // Every parcel and each of its descendants gets its system reset for the new
                // scene.
                SetISystemRecursisvely(parcel);
                parcel.OnReleased();
            }
            // Clearing the list means the same parcels are not carried again on a later switch.
            parcels.Clear();
        }

        public override void SetISystemRecursisvely(IEntity iEntity)
        {
            // GetComponentsInChildren includes the parcel itself as well as its descendants.
            IEntity[] childIEntity = iEntity.GetComponentsInChildren<IEntity>();

            foreach (var item in childIEntity)
            {
                item.SetISystem();    //If parcel has children too. Get the IEntity from the child and set its isytem as well.

                // GetComponentInChildren also checks the item itself first.
                IObject IO = item.GetComponentInChildren<IObject>();
                if (IO)
                    IO.onRelease = false;
            }

        }
    }
}
