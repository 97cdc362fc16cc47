namespace AnimationOrTween
{
    /// <summary>
    /// Which direction the animation should play (or is currently playing).
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// The sign gives the direction, and 0 means flip whichever direction is current.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
}
