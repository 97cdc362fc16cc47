using UnityEngine;

namespace com.spring.cyvatra.units.dragList
{
	/// <summary>
	/// 可拖动列表. Held by RecordPanel; nothing is called on it yet.
	/// </summary>
	public class DragListManager : MonoBehaviour
	{
	}
}
