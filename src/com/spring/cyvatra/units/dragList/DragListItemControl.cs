using System;
using UnityEngine;

namespace com.spring.cyvatra.units.dragList
{
	/// <summary>
	/// 可拖动列表单个节点对象.
	/// </summary>
	public class DragListItemControl : MonoBehaviour
	{
		public  Action<DragListItemControl> onClickCallBack;
		public Action<bool> onDragCallBack;
		public Action<DragListItemControl> onMouseDoubleClickCallBack;
		public Action<object,Vector3> onLongPress;
		//节点Index ->  data在数组中的index
		public int dataIndex;
		//节点Index ->  节点在显示列表中的位置
		public int locationIndex;
		//节点数据
		public object itemData;
		//节点组，0表示无组
		public int toggleGroupId;
		//节点选中标记对象
		public GameObject toggleObj;
		/// <summary>
		///是否拖到操作
		/// </summary>
		protected Boolean isDrag = false;
		/// <summary>
		/// 是否可以点击
		/// </summary>
		protected Boolean isCanClick = true;
		
		public DragListItemControl ()
		{
		}
		/// <summary>
		/// 单击
		/// </summary>
		public void onClick ()
		{
			if (this.gameObject.activeSelf && this.isCanClick) {
				this.onClickCallBack (this);
			}
		}
		/// <summary>
		/// 双击事件
		/// </summary>
		public void onMouseDoubleClick ()
		{
			if (this.gameObject.activeSelf) {
				this.onMouseDoubleClickCallBack (this);
			}
		}
		
		/// <summary>
		/// 长按事件
		/// </summary>
		public virtual void onCardItemLongPress ()
		{
			if (onLongPress != null) {
				onLongPress (this.itemData,this.gameObject.transform.localPosition);
			}
		}
		/// <summary>
		/// 设置item数据
		/// </summary>
		/// <param name='data'>
		/// Data.
		/// </param>
		public virtual void setItemData (object data)
		{ 	
		}
		
		private void Start ()
		{

		}
		/// <summary>
		/// 拖动结束处理
		/// </summary>
		/// <param name='isPress'>
		/// 是否点击
		/// </param>
		private void OnPress (bool isPress)
		{				
			if (isDrag == true) {
				
				isDrag = false;
				CancelInvoke ("dragCallBack");
				Invoke ("dragCallBack", 0.1f);
				
			}
		}
		/// <summary>
		/// 拖动事件处理
		/// </summary>
		private void OnDrag ()
		{
			if (isDrag == false) {
				isDrag = true;
				onDragCallBack (this.isDrag);
			}
		}
		
		private void dragCallBack ()
		{
			onDragCallBack (this.isDrag);
		}
	}
}
