/// <summary>
/// Ad load states; None is the default value, End the last.
/// </summary>
public enum AdState
{
    None,
    Loading,
    Loaded,
    End,
}
