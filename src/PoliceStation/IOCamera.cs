/*
 * A tap-animated camera that, half a second after each tap, makes a photo if a character sits on
 * the linked chair. The photo is a holder with the polaroidBorder sprite and an IOPhoto component.
 * It is parented to the camera at the SpawnPoint child's local position and has a child showing a
 * sprite loaded by the character's name. The photo is joined to its system only after it is built.
 */
using PoliceStation.Core.Enitites;
using PoliceStation.Core.Enitites.Character;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PoliceStation
{
    public class IOCamera : IOOnTapAnimation
    {
        public IOChair chair;
        public Sprite polaroidBorder;

        Transform spawnPoint;
        public override void Init()
        {
            base.Init();
            // Looks up a direct child named SpawnPoint. Its local position is reused for every
            // photo.
            spawnPoint = transform.Find("SpawnPoint");

        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // The coroutine runs on its own, while the base plays the tap animation and sound at
            // once.
            StartCoroutine( InstantiatePhoto());
            return base.OnTap(worldPos, pointerId);
        }

        IEnumerator InstantiatePhoto()
        {
            yield return new WaitForSeconds(0.5f);
            // The name is read after the delay, so the photo uses whoever is seated at that
            // moment.
            if (GetCharacterName() != null)
            {
                var photoHolder = new GameObject("Photo");
                photoHolder.AddComponent<SpriteRenderer>().sprite = polaroidBorder;

                var photo = new GameObject("pic");
                // The path is "Sprites/" plus the child's name plus " Photo". For example, a child
                // named Guard loads "Sprites/Guard Photo".
                photo.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/" + GetCharacterName() + " Photo");
                var photoEntity = photoHolder.AddComponent<IOPhoto>();
                photoEntity.SetParent(this);
                // Set as a local position because the photo is already parented to the camera.
                photoEntity.LocalPosition = spawnPoint.localPosition;

                photo.transform.parent = photoHolder.transform;
                // Offsets the picture inside the border frame. The z of 0.2 places it behind the
                // border in depth.
                photo.transform.localPosition = new Vector3(-0.006f, 0.19f, 0.2f);

                photoEntity.SetISystem();
            }
        }

        string GetCharacterName()
        {
            string chrName = null;
            // Scans the chair's direct children. If several are characters, the last one wins; if
            // none is, the result is null and no photo is made.
            foreach (Transform child in chair.transform)
            {
                if (child.GetComponent<IOCharacter>())
                {
                    chrName = child.name;
                }
            }
            return chrName;
        }
    }
}
