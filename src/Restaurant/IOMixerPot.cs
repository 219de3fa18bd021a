/*
 * Turns fruit, juicable sliced food or a tap into juice glasses. Each request tints and shows the
 * mixing sprite, plays the mixer sound and starts a coroutine. After 1.5 seconds that coroutine
 * builds a glass, fills it from this pot and moves it to its slot. Up to ten glasses are tracked,
 * and a slot counts as taken while it holds a live object. The pot is static, has Mixing.id and is
 * seated by the stand with GlassMixer.id.
 */
using System.Collections;
using UnityEngine;
using Restaurant.Core.Enitites;
using Restaurant.Common;
using Restaurant.Library;
using Restaurant.DTO;

namespace Restaurant {
    public class IOMixerPot : IOSimple, ILiquidFiller {
        public Sprite mixingSprite;
        public Sprite juiceGlass;
        public Sprite glassContents;

        private GameObject mixing;
        private GameObject[] glasses;
        private AudioClip mixer;
        private Color juiceColor;
        private SpriteRenderer mixingSpriteRenderer;

        public override void Init () {
            base.Init();
            isStatic = true;
            id = Mixing.id;
            onReleaseFilter.AddInteractors(GlassMixer.id);
            InstantiateMixingObj();
            // Ten slots, matching the limit checked before each new glass.
            glasses = new GameObject[10];
            mixer = Resources.Load<AudioClip>("Audio/mixer");
        }

        public override bool OnHandleInteractee(IObject interactee) {
            switch (interactee.id) {
                case 4: // fruit
                    if (GlassCount() < 10) {
                        juiceColor = ((IOFruit) interactee).fruitJuiceColor;
                        mixingSpriteRenderer.color = juiceColor;
                        // The fruit is sent back to its start position rather than destroyed.
                        StartCoroutine(((IOFruit) interactee).ResetPosition());
                        mixing.SetActive(true);
                        StartCoroutine(InstantiateJuiceGlass());
                        PlaySound(mixer, true);
                        return true;
                    }
                
                    return false;                

                case 5142: // slicedFood
                    // Sliced food must be juicable as well as find a free slot.
                    if (((IOSlicedFood) interactee).isJuicable && GlassCount() < 10) {
                        juiceColor = ((IOSlicedFood) interactee).fruitJuiceColor;
                        mixingSpriteRenderer.color = juiceColor;
                        ((IOSlicedFood) interactee).OnTrashed();
                        mixing.SetActive(true);
                        StartCoroutine(InstantiateJuiceGlass());
                        PlaySound(mixer, true);
                        return true;
                    }
                    return false;
                // Any other interactee is reported as handled without change.
                default: 
                    return true;
            }
        }

        public override bool OnTap(Vector2 worldPos, int pointerId) {
            Debug.Log("on tap mixer pot");
            if (GlassCount() < 10) {
                // A tap uses a fixed orange: full red, half green, no blue.
                juiceColor = new Color(1, 0.5f, 0, 1);
                mixingSpriteRenderer.color = juiceColor;
                mixing.SetActive(true);
                StartCoroutine(InstantiateJuiceGlass());
                PlaySound(mixer, true);
            }
            return true;
        }

        IEnumerator InstantiateJuiceGlass() {
            // The slot is taken at once, so drops during the wait count it.
            GameObject newJuice = new GameObject("JuiceGlass");
            // Reserving before the wait means two quick requests get slots 0 and 1 instead of both
            // taking 0.
            int index = AvailableSlot();
            glasses[index] = newJuice;
            yield return new WaitForSeconds(1.5f);
            newJuice.transform.SetParent(transform);
            newJuice.transform.localPosition = new Vector3(0, -2, -1);
            newJuice.AddComponent<SpriteRenderer>().sprite = juiceGlass;
            // This local GameObject is the filler child and hides the juiceColor field inside this
            // method; GetLiquidColor still reads the field.
            GameObject juiceColor = new GameObject("filler");
            juiceColor.transform.SetParent(newJuice.transform);
            juiceColor.transform.localPosition = new Vector3(0, -0.15f, 0);
            juiceColor.AddComponent<SpriteRenderer>().sprite = glassContents;
            IOGlass glass = newJuice.AddComponent<IOGlass>();
            BoxCollider2D collider = newJuice.GetComponent<BoxCollider2D>();
            collider.offset = new Vector2(0, 0.2163458f);
            collider.size = new Vector2(0.72f, 1.442692f);
            glass.FillLiquid(this, 0);
            LerpFunction juiceLerpFunc =
                LerpFunction.GetLerpFunction(EasingFunction.Linear,
                                            Time.deltaTime);
            Vector3 pos = glass.transform.localPosition;
            // Slots are spaced 0.75 apart. For example, slot 3 ends at local x 2.25, with y -2 and
            // z -1.
            pos.x = index * 0.75f;
            glass.MoveTo(pos, juiceLerpFunc);
            mixing.SetActive(false);
        }

        private void InstantiateMixingObj() {
            mixing = new GameObject("Mixing");
            mixing.transform.SetParent(transform);
            mixing.transform.localPosition = new Vector3(0, -0.27f, 0);
            mixingSpriteRenderer = mixing.AddComponent<SpriteRenderer>();
            mixingSpriteRenderer.sprite = mixingSprite;
            mixing.SetActive(false);
        }

        private int GlassCount() {
            int count = 0;
            for (int i = 0; i < glasses.Length; ++i) {
                // A destroyed glass compares as null in Unity, so its slot frees up.
                if (glasses[i]) {
                    count++;
                }
            }
            return count;
        }

        private int AvailableSlot() {
            for (int i = 0; i < glasses.Length; ++i) {
                if (glasses[i] == null) return i;
            }
            // Reached only when all ten slots are filled, which callers rule out by checking
            // GlassCount first.
            return 0;
        }

        public IEntity GetEntity() {
            return this;
        }

        public Color GetLiquidColor() {
            Debug.Log("juiceColor = " + juiceColor);
            return juiceColor;
        }
    }
}
