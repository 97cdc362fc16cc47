namespace AnimationOrTween
{
    /// <summary>
    /// Specifies what to do when the tween finishes animating in the specified direction.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// The sign matches the Direction value after which the object is disabled.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
