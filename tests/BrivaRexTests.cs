/*
 * Drives the BrivaRex scene through Run.Scene, which takes a scene name and a newline-separated
 * script and returns the printed log. The tests check that log for dialogs, rating screens, the
 * feedback form, consent prompts and email. Native answers are fed back through
 * AndroidUIListener.OnNativeAnswer. Two tests change static state (the BrivaRexConfig fields and
 * Application.internetReachability) and restore it themselves. One of them runs a local HTTP
 * listener to receive the feedback form.
 */
using System.IO;
using BrivaRex;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BrivaRexTests
    {
        /// <summary>
        /// Each script line built on this calls a method of PluginManager.Instance.ui, and the
        /// words after the method name are its arguments. As the expected errors show, a bracketed
        /// group such as "[Yes No]" or "[]" is read as a list, and "" as an empty string.
        /// </summary>
        private const string Ui = "call - PluginManager.Instance.ui.";

        [Fact]
        public void AlertHandsThePressedButtonToTheHandler()
        {
            // The second line answers the native dialog with No. EndsWith requires the handler's
            // line to be the last thing printed.
            string output = Run.Scene("BrivaRex", Ui + "showDialog Title Message [Yes No]\ncall BrivaRexAndroidUI AndroidUIListener.OnNativeAnswer No\n");
            Assert.Contains("Android dialog: Title | Message | buttons: Yes, No", output);
            Assert.EndsWith("handler: No\n", output);
        }

        [Fact]
        public void AlertWithoutButtonsShowsNothing()
        {
            // Assert.Equal checks the whole log, so an empty button list must print only the error
            // and no dialog.
            Assert.Equal("Error: Alert requires at least 1 button\n", Run.Scene("BrivaRex", Ui + "showDialog Title Message []\n"));
        }

        [Fact]
        public void RateUsDialogAnswersOkAndLater()
        {
            // Answers Later, waits and checks that the clone is gone, then opens a fresh dialog
            // and answers Ok. Later reaches the handler as False and Ok as True.
            string output = Run.Scene("BrivaRex", Ui + "ShowRateUsDialog\nshow RateUsDialog(Clone)/Ok\nshow RateUsDialog(Clone)/Later\n"
                + "call RateUsDialog(Clone) RateUsDialog.Later\nwait 0.1\nshow RateUsDialog(Clone)\n"
                + Ui + "ShowRateUsDialog\ncall RateUsDialog(Clone) RateUsDialog.Ok\n");
            Assert.Contains("text \"Ok\"", output);
            Assert.Contains("text \"Later\"", output);
            Assert.Contains("handler: False\nRateUsDialog(Clone): gone\nhandler: True\n", output);
        }

        [Fact]
        public void StarRatingEnablesButtonsAndSubmitsHighRatingsToTheStore()
        {
            string open = Ui + "ShowRateUsWithFeedback\n";
            // RateUs.Star takes a zero-based index. Star 2 lights three stars, so Star3 shows
            // RatedStar, Star4 stays HollowStar and Submit reports starsGiven = 3. The second run
            // picks Star 3, which gives 4.
            string output = Run.Scene("BrivaRex", open + "show RateUsStar(Clone)/Submit\ncall RateUsStar(Clone) RateUs.Star 2\n"
                + "show RateUsStar(Clone)/Star3\nshow RateUsStar(Clone)/Star4\nshow RateUsStar(Clone)/Submit\nshow RateUsStar(Clone)/Submit/Label\n"
                + "call RateUsStar(Clone) RateUs.Submit\nwait 0.1\n" + open + "call RateUsStar(Clone) RateUs.Star 3\ncall RateUsStar(Clone) RateUs.Submit\n");
            Assert.Contains("Submit: active at (0.00, 0.00, 0.00) in RateUsStar(Clone) | button disabled", output);
            Assert.Contains("Star3: active at (0.00, 0.00, 0.00) in RateUsStar(Clone) | sprite RatedStar", output);
            Assert.Contains("Star4: active at (0.00, 0.00, 0.00) in RateUsStar(Clone) | sprite HollowStar", output);
            Assert.Contains("button enabled", output);
            Assert.Contains("text \"OK\" RGBA(0.114, 0.518, 0.325, 1.000)", output);
            Assert.Contains("submit called starsGiven = 3\nsubmit called starsGiven = 4\nOpenURL: ", output);
            // Only the rating of 4 may be followed by OpenURL; the rating of 3 must not be.
            Assert.DoesNotContain("starsGiven = 3\nOpenURL", output);
        }

        [Fact]
        public void StarOutsideTheRowIsIgnoredAndFeedbackOpensTheForm()
        {
            // An index outside the star row lights nothing, so Feedback stays disabled. Calling
            // RateUs.Feedback directly still closes the rating screen and opens the form.
            string output = Run.Scene("BrivaRex", Ui + "ShowRateUsWithFeedback\ncall RateUsStar(Clone) RateUs.Star 5\nshow RateUsStar(Clone)/Feedback\n"
                + "call RateUsStar(Clone) RateUs.Feedback\nwait 0.1\nshow RateUsStar(Clone)\nshow Feedback(Clone)\n");
            Assert.Contains("Feedback: active at (0.00, 0.00, 0.00) in RateUsStar(Clone) | button disabled", output);
            Assert.Contains("RateUsStar(Clone): gone\nFeedback(Clone): active", output);
        }

        [Fact]
        public void FeedbackFormPostsTheMessageToTheServer()
        {
            StringWriter server = new StringWriter();
            // The port is 41000 plus the process id modulo 1000, so it falls in 41000–41999; for
            // example, process id 12345 gives port 41345.
            string url = "http://127.0.0.1:" + (41000 + System.Environment.ProcessId % 1000) + "/";
            using var listener = FeedbackServer.FeedbackServer.Start(url, server);
            try
            {
                // These static settings are read by the feedback form; the finally block empties
                // both.
                BrivaRexConfig.FEEDBACK_URL = url;
                BrivaRexConfig.FEEDBACK_MAIL = "team@example.com";
                // The first Send has an empty message, so the form stays open and nothing is
                // posted. The second Send posts and closes the form; on success the WWW error is
                // null, so nothing follows "WWW Error: ".
                string output = Run.Scene("BrivaRex", Ui + "ShowFeedbackDialog\ncall Feedback(Clone) Feedback.Send\nshow Feedback(Clone)\n"
                    + "set Feedback(Clone)/Message InputField.text \"Love the car\"\ncall Feedback(Clone) Feedback.Send\nwait 0.1\nshow Feedback(Clone)\n");
                Assert.Contains("Feedback(Clone): active", output);
                Assert.Contains("WWW Error: \nFeedback(Clone): gone", output);
                string form = server.ToString();
                // Splitting on the marker gives one more piece than there are markers, so exactly
                // one form arrived.
                Assert.Equal(1, form.Split("form received").Length - 1);
                Assert.Contains("message: Love the car", form);
                Assert.Contains("App Name - ", form);
                Assert.Contains("mail: team@example.com", form);
            }
            finally
            {
                BrivaRexConfig.FEEDBACK_URL = BrivaRexConfig.FEEDBACK_MAIL = "";
            }
        }

        [Fact]
        public void FeedbackNeedsTheNetworkAndAConfiguredServer()
        {
            // Reachability is restored on the next line, before any assert, so a failing assert
            // cannot leave other tests offline.
            Application.internetReachability = NetworkReachability.NotReachable;
            string output = Run.Scene("BrivaRex", Ui + "ShowFeedbackDialog\nshow Feedback(Clone)\n");
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Assert.Equal("Feedback(Clone): gone\n", output);
            // With the network back but no feedback address set by this test, Send leaves the form
            // open.
            output = Run.Scene("BrivaRex", Ui + "ShowFeedbackDialog\nset Feedback(Clone)/Message InputField.text Hi\ncall Feedback(Clone) Feedback.Send\nwait 0.1\nshow Feedback(Clone)\n");
            Assert.StartsWith("Feedback(Clone): active", output);
        }

        [Fact]
        public void ConsentDialogsNeedTheirAddressesAndStatus()
        {
            // Each call leaves one argument empty, and the errors must appear in call order with
            // nothing else.
            string output = Run.Scene("BrivaRex", Ui + "showConsentDialog \"\" http://p\n" + Ui + "showConsentDialog http://t \"\"\n"
                + Ui + "showConsentUpdateDialog \"\" s\n" + Ui + "showConsentUpdateDialog http://u \"\"\n");
            Assert.Equal("Error: Consent alert requires a service url string!\nError: Consent alert requires a privacy url string!\n"
                + "Error: Consent alert requires a url string!\nError: Consent alert requires a status string!\n", output);
            output = Run.Scene("BrivaRex", Ui + "showConsentDialog http://t http://p\ncall BrivaRexAndroidUI AndroidUIListener.OnNativeAnswer agree\n"
                + Ui + "showConsentUpdateDialog http://u personal\ncall BrivaRexAndroidUI AndroidUIListener.OnNativeAnswer ok\n");
            Assert.Contains("Android consent dialog: terms http://t | privacy http://p", output);
            Assert.Contains("handler: agree\nAndroid consent update dialog: http://u | status personal", output);
            Assert.EndsWith("handler: ok\n", output);
        }

        [Fact]
        public void EmailIsSentAndTheParentalGateOpens()
        {
            // The email line lists recipient, subject and body, the reverse of the argument order,
            // and the parental dialog reports True.
            string output = Run.Scene("BrivaRex", Ui + "SendEmail Body Subject kid@example.com\n" + Ui + "showParentalDialog 2 3\n");
            Assert.Equal("Android email to kid@example.com | Subject | Body\nhandler: True\n", output);
        }
    }
}
