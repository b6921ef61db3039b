namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender options for ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so default(Gender) is Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
