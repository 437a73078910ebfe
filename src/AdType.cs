/// <summary>
/// Ad formats, with Unknown as the first and default value.
/// </summary>
public enum AdType
{
    Unknown,
    Banner,
    Interstitial,
    Reward,
}
