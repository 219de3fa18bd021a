/*
 * A dialog whose Ok and Later buttons call handler with true or false, then destroy its GameObject
 * whether or not a handler is set; SetButtonText fills the two serialized labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.RateUs
{
    public class RateUsDialog : MonoBehaviour
    {
        [SerializeField]
        private Text okText;

        [SerializeField]
        private Text laterText;

        public Action<bool> handler;

        public void SetButtonText(string ok, string later)
        {
            okText.text = ok;
            laterText.text = later;
        }

        public void Ok()
        {
            Close(true);
        }

        public void Later()
        {
            Close(false);
        }

        void Close(bool rate)
        {
            if (handler != null)
            {
                handler(rate);
            }

            Destroy(gameObject);
        }
    }
}
