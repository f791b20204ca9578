public enum PopUpType
{
    Ok,
    YesNo
}

/// <summary>
/// Indexes PopUpMenuScript's arrays: 0 the small popup, 1 the medium one.
/// </summary>
public enum PopUpSize
{
    Shrink,
    Normal
}
