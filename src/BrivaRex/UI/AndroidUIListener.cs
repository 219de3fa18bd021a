using System;
using UnityEngine;

namespace BrivaRex.UI
{
    // Receives the native side's answer, sent to the GameObject NAME as a call of METHOD.
    public class AndroidUIListener : MonoBehaviour
    {
        public const string NAME = "BrivaRexAndroidUI";

        public const string METHOD = "OnNativeAnswer";

        public Action<string> handler;

        public void OnNativeAnswer(string answer)
        {
            Action<string> h = handler;
            handler = null;

            if (h != null)
            {
                h(answer);
            }
        }
    }
}
