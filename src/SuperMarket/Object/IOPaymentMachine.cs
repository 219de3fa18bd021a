/*
 * Models a payment machine that, when tapped, shows a random whole-dollar price and plays a cash
 * sound.
 */
using SuperMarket.Core.Enitites;
using TMPro;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOPaymentMachine : IOSObject
    {
        public TextMeshProUGUI numberText;
        public override void Init()
        {
            base.Init();
            tapClip = Resources.Load<AudioClip>("Audio/cash machine");
        }

        public override bool OnTap(Vector2 worldPos, int pointerId)
        {
            // The integer Random.Range excludes its upper bound, so the amount is 1 to 1000, for
            // example "$437.00".
            numberText.SetText("$" + Random.Range(1, 1001) + ".00");
            PlaySound(tapClip, true, false);
            return true;
        }
    }
}
