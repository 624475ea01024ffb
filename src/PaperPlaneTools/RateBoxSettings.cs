/*
 * Holds rate box options, with the iOS review switched off by default.
 */
namespace PaperPlaneTools
{
    public class RateBoxSettings
    {
        public RateBoxSettings() {
            UseIOSReview = false;
        }

        public bool UseIOSReview { get; set; }
    }
}
