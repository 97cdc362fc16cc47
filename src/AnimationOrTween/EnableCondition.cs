namespace AnimationOrTween
{
    /// <summary>
    /// How the event should behave when the script is disabled.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// Values are stored as integers, so they must stay fixed.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
