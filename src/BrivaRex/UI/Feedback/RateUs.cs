/*
 * A star-rating dialog in which tapping star n fills stars 0 to n and unlocks the Feedback and
 * Submit buttons. Submit opens the store page only for a high rating, and Feedback hands off to
 * the feedback dialog. Every button path destroys the dialog's GameObject. SetButtonText must run
 * before the first star tap, because it caches the label components that EnableButtons recolours.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrivaRex.UI.Feedback
{
    public class RateUs : MonoBehaviour
    {
        [SerializeField]
        private Image[] stars;

        [SerializeField]
        private Sprite hollowStar;

        [SerializeField]
        private Sprite ratedStar;

        [SerializeField]
        private Button feedback;

        [SerializeField]
        private Button submit;

        [SerializeField]
        private Text title;

        [SerializeField]
        private Text tapText;

        private bool alreadyEnabled;

        private int starsGiven;

        private Text feedbackText;

        private Text submitText;

        /// <summary>
        /// The label colour applied by EnableButtons, given as 0-255 components scaled to Unity's
        /// 0-1 range.
        /// </summary>
        private Color enabledColor = new Color(29f / 255f, 132f / 255f, 83f / 255f, 1);

        public void Star(int index)
        {
            if (stars.Length == 0 || index >= stars.Length)
            {
                return;
            }

            EnableButtons();

            // Ratings are 1-based: tapping index 3 gives starsGiven = 4, which Submit treats as
            // high enough to open the store.
            starsGiven = index + 1;

            for (int i = 0; i < stars.Length; i++)
            {
                if (i <= index)
                {
                    stars[i].sprite = ratedStar;
                }
                else
                {
                    stars[i].sprite = hollowStar;
                }
            }
        }

        void EnableButtons()
        {
            // The flag makes the unlock run once, so later star taps skip the recolouring.
            if (alreadyEnabled)
            {
                return;
            }

            feedback.enabled = true;
            feedbackText.color = enabledColor;

            submit.enabled = true;
            submitText.color = enabledColor;

            alreadyEnabled = true;
        }

        public void Feedback()
        {
            Debug.Log("feedback called");

            PluginManager.Instance.ui.ShowFeedbackDialog();

            Destroy(gameObject);
        }

        public void Submit()
        {
            Debug.Log("submit called starsGiven = " + starsGiven);

            // A rating of 4 or more opens the store page; 3 or less, or 0 when no star was tapped,
            // only closes the dialog.
            if (starsGiven > 3)
            {
                Rate();
            }

            Destroy(gameObject);
        }

        public void Background()
        {
            Debug.Log("background called");

            Destroy(gameObject);
        }

        void Rate()
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.kidsapp");
        }

        public void SetButtonText(string title, string tapText, string feedbackText, string submitText)
        {
            // GetComponentInChildren finds the label under each button, and these cached
            // references are the ones EnableButtons later recolours.
            this.feedbackText = feedback.GetComponentInChildren<Text>();
            this.feedbackText.text = feedbackText;

            this.submitText = submit.GetComponentInChildren<Text>();
            this.submitText.text = submitText;

            this.title.text = title;
            this.tapText.text = tapText;
        }
    }
}
