/*
 * Collects a typed feedback message, adds app and device details to it, and posts it as a form to
 * the configured feedback URL. Send builds the form and starts the Request coroutine. Request
 * waits for the post, disposes it, and then either re-enables Send after an error or destroys the
 * dialog's GameObject.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.Feedback
{
    public class Feedback : MonoBehaviour
    {
        [SerializeField]
        private InputField feedback;

        [SerializeField]
        private Button send;

        public void Send()
        {
            // Nothing is posted, and Send stays enabled, when the message box, the config URL or
            // the config mail address is empty.
            if (string.IsNullOrEmpty(feedback.text) || string.IsNullOrEmpty(BrivaRexConfig.FEEDBACK_URL) || string.IsNullOrEmpty(BrivaRexConfig.FEEDBACK_MAIL))
            {
                return;
            }

            // Disabling the button blocks a second post while this one is in flight; only Request
            // turns it back on, and only after a failure.
            send.enabled = false;

            string msg = feedback.text;
            // Three newlines separate the user's text from the device report lines that follow.
            msg += "\n\n\nApp Name - " + Application.productName + "\n";
            msg += "Device Model - " + SystemInfo.deviceModel + "\n";
            msg += "Device Type - " + SystemInfo.deviceType + "\n";
            msg += "Operating System - " + SystemInfo.operatingSystem + "\n";
            msg += "System Memory Size - " + SystemInfo.systemMemorySize + " MB" + "\n";
            msg += "Processor Type - " + SystemInfo.processorType + "\n";
            msg += "Graphics Device Name - " + SystemInfo.graphicsDeviceName + "\n";
            msg += "Graphics Memory Size - " + SystemInfo.graphicsMemorySize + " MB";

            WWWForm form = new WWWForm();
            form.AddField("message", msg);
            form.AddField("mail", BrivaRexConfig.FEEDBACK_MAIL);

            WWW w_w_w = new WWW(BrivaRexConfig.FEEDBACK_URL, form);

            StartCoroutine(Request(w_w_w));
        }

        IEnumerator Request(WWW www)
        {
            yield return www;

            print("WWW Error: " + www.error);

            // A failed post keeps the form and its message, with Send enabled again.
            bool failed = !string.IsNullOrEmpty(www.error);
            www.Dispose();
            if (failed)
            {
                send.enabled = true;
                yield break;
            }

            Destroy(gameObject);
        }

        public void Close()
        {
            Destroy(gameObject);
        }
    }
}
