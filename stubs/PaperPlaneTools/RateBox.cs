// Stand-in for the rating plugin's RateBox (PaperPlaneTools): the prompt is shown through the MNPopup stand-in, and there is no store to open.
using UnityEngine;

namespace PaperPlaneTools
{
    public class RateBoxTextSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string RateButtonTitle { get; set; }
        public string PostponeButtonTitle { get; set; }
        public string RejectButtonTitle { get; set; }
    }

    public class RateBox
    {
        // Set once the player has rated or refused, so that the prompt is not shown again.
        const string AnsweredKey = "RateBox.Answered";
        static RateBox instance;

        public static RateBox Instance
        {
            get { return instance ?? (instance = new RateBox()); }
        }

        public RateBoxTextSettings DefaultTextSettings { get; } = new RateBoxTextSettings();

        public void Show()
        {
            if (PlayerPrefs.HasKey(AnsweredKey))
            {
                return;
            }
            MNPopup popup = new MNPopup(DefaultTextSettings.Title, DefaultTextSettings.Message);
            popup.AddAction(DefaultTextSettings.RateButtonTitle, () => PlayerPrefs.SetString(AnsweredKey, "rated"));
            popup.AddAction(DefaultTextSettings.PostponeButtonTitle, () => { });
            popup.AddAction(DefaultTextSettings.RejectButtonTitle, () => PlayerPrefs.SetString(AnsweredKey, "rejected"));
            popup.Show();
        }
    }
}
