/*
 * Names five input event kinds, from onClick (0) to onShake (4).
 */
namespace garnotix.units
{
	public enum EventMessageType
	{
		onClick,
		onDoubleClick,
		onDrag,
		onKeyPress,
		onShake
	}
}
