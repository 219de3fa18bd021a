// Stand-in for the Android side of the native dialogs. It prints what it was asked to show or send;
// the button the user presses comes back, as a native plug-in answers Unity, as a message (the pressed
// button's text) to the named GameObject's method, which the player sends with "call".
using System;

namespace AndroidNative
{
    public static class NativeDialogs
    {
        public static void ShowDialog(string listener, string method, string title, string message, string[] buttons)
        {
            Console.WriteLine("Android dialog: " + title + " | " + message + " | buttons: " + string.Join(", ", buttons) + " (answers " + listener + "." + method + ")");
        }

        public static void ShowConsentDialog(string listener, string method, string serviceUrl, string privacyUrl)
        {
            Console.WriteLine("Android consent dialog: terms " + serviceUrl + " | privacy " + privacyUrl + " (answers " + listener + "." + method + ")");
        }

        public static void ShowConsentUpdateDialog(string listener, string method, string url, string status)
        {
            Console.WriteLine("Android consent update dialog: " + url + " | status " + status + " (answers " + listener + "." + method + ")");
        }

        public static void SendEmail(string body, string subject, string sendTo)
        {
            Console.WriteLine("Android email to " + sendTo + " | " + subject + " | " + body);
        }
    }
}
