namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the AdMob banner ad's position on a screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are explicit, so reordering members leaves them unchanged.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5
    }
}
