/// <summary>
/// Game states shared with other classes; the values match Game's own constants.
/// </summary>
public static class STATES {
    public const int STATE_PLAY = 1;
}
