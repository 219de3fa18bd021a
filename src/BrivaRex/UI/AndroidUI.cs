/*
 * Hands dialog, consent and email requests to NativeDialogs, giving the listener's GameObject name
 * and method for the reply. Listen creates the AndroidUIListener on first use and stores each new
 * handler on it, replacing any earlier one still waiting, so only the latest request's handler
 * receives the answer.
 */
using AndroidNative;
using System;
using UnityEngine;

namespace BrivaRex.UI
{
    // The bridge to the native Android dialogs; the answer comes back as a message to AndroidUIListener.
    public class AndroidUI
    {
        private AndroidUIListener listener;

        public void showDialog(string[] titleMessageButtons, Action<string> handler)
        {
            // The first two entries are the title and message, and the rest are buttons: {"Rate",
            // "Like it?", "Yes", "No"} shows the buttons Yes and No.
            string[] buttons = new string[titleMessageButtons.Length - 2];

            Array.Copy(titleMessageButtons, 2, buttons, 0, buttons.Length);

            NativeDialogs.ShowDialog(Listen(handler), AndroidUIListener.METHOD, titleMessageButtons[0], titleMessageButtons[1], buttons);
        }

        public void showConsentDialog(string serviceUrl, string privacyUrl, Action<string> handler)
        {
            NativeDialogs.ShowConsentDialog(Listen(handler), AndroidUIListener.METHOD, serviceUrl, privacyUrl);
        }

        public void showConsentUpdateDialog(string url, string status, Action<string> handler)
        {
            NativeDialogs.ShowConsentUpdateDialog(Listen(handler), AndroidUIListener.METHOD, url, status);
        }

        public void sendEmail(string body, string subject, string sendTo)
        {
            NativeDialogs.SendEmail(body, subject, sendTo);
        }

        string Listen(Action<string> handler)
        {
            if (listener == null)
            {
                listener = new GameObject(AndroidUIListener.NAME).AddComponent<AndroidUIListener>();
            }

            listener.handler = handler;

            return AndroidUIListener.NAME;
        }
    }
}
