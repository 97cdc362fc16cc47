/*
 * Lists the input events that can start an animation; members carry default values counting up
 * from zero in declared order.
 */
using System;

namespace AnimationOrTween
{
    /// <summary>
    /// Action that should trigger the animation.
    /// </summary>

    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
