/*
 * Entry point for the plugin's dialogs. Some calls check their arguments and forward them to an
 * AndroidUI instance. Others clone prefabs from PluginManager.Instance.Resources, activate them,
 * and fill their labels with localized text that falls back to English defaults. Invalid input is
 * logged with Debug.LogError, and the call returns without showing anything or invoking the
 * handler.
 */
using BrivaRex.UI.Feedback;
using BrivaRex.UI.RateUs;
using System;
using UnityEngine;

namespace BrivaRex.UI
{
    public class UIManager
    {
        private AndroidUI ui = new AndroidUI();

        public void showDialog(string title, string message, string[] buttons, Action<string> handler = null)
        {
            if (buttons.Length == 0)
            {
                Debug.LogError("Alert requires at least 1 button");
                return;
            }

            // AndroidUI takes one packed array: slot 0 holds the title, slot 1 the message, then
            // the buttons, so two buttons give the four elements [title, message, b0, b1].
            string[] temp = new string[buttons.Length + 2];

            temp[0] = title;
            temp[1] = message;

            Array.Copy(buttons, 0, temp, 2, buttons.Length);

            ui.showDialog(temp, handler);
        }

        public void ShowRateUsDialog(Action<bool> handler, bool requestNative = false)
        {
            RateUsDialog rate_us = UnityEngine.Object.Instantiate<RateUsDialog>(PluginManager.Instance.Resources.RateUsDialog);
            // The clone is activated explicitly because Instantiate copies the prefab's active
            // state, so a prefab stored inactive would otherwise stay hidden.
            rate_us.gameObject.SetActive(true);

            string ok = PluginManager.Instance.localization.GetText("ok", "Ok");
            string later = PluginManager.Instance.localization.GetText("later", "Later");

            rate_us.SetButtonText(ok, later);

            // The handler is stored on the dialog instance rather than called here.
            rate_us.handler = handler;
        }

        public void ShowRateUsWithFeedback()
        {
            // This uses the star-rating RateUs from the Feedback namespace, not the RateUs
            // namespace imported above. SetButtonText follows at once so that its cached labels
            // exist before any star tap.
            Feedback.RateUs rate_us = UnityEngine.Object.Instantiate<Feedback.RateUs>(PluginManager.Instance.Resources.RateUsStar);
            rate_us.gameObject.SetActive(true);

            string ok = PluginManager.Instance.localization.GetText("ok", "OK");
            string feedback = PluginManager.Instance.localization.GetText("feedback", "FEEDBACK");

            string title = Application.productName + "?";
            string text = PluginManager.Instance.localization.GetText("tap_text", "Tap star to rate it on the store.");

            rate_us.SetButtonText(title, text, feedback, ok);
        }

        public void showParentalDialog(int num1, int num2, Action<bool> handler)
        {
            handler(true);
        }

        public void showConsentDialog(string serviceUrl, string privacyUrl, Action<string> handler = null)
        {
            if (string.IsNullOrEmpty(serviceUrl))
            {
                UnityEngine.Debug.LogError("Consent alert requires a service url string!");
                return;
            }

            if (string.IsNullOrEmpty(privacyUrl))
            {
                UnityEngine.Debug.LogError("Consent alert requires a privacy url string!");
                return;
            }

            ui.showConsentDialog(serviceUrl, privacyUrl, handler);
        }

        public void showConsentUpdateDialog(string url, string status, Action<string> handler = null)
        {
            if (string.IsNullOrEmpty(url))
            {
                UnityEngine.Debug.LogError("Consent alert requires a url string!");
                return;
            }

            if (string.IsNullOrEmpty(status))
            {
                UnityEngine.Debug.LogError("Consent alert requires a status string!");
                return;
            }

            ui.showConsentUpdateDialog(url, status, handler);
        }

        public void SendEmail(string body, string subject, string sendTo)
        {
            ui.sendEmail(body, subject, sendTo);
        }

        public void ShowFeedbackDialog()
        {
            // No dialog is created when Unity reports no network reachability; any other
            // reachability state shows it.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }

            Feedback.Feedback rate_us = UnityEngine.Object.Instantiate<Feedback.Feedback>(PluginManager.Instance.Resources.Feedback);
            rate_us.gameObject.SetActive(true);
        }
    }
}
