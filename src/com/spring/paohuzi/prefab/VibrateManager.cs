using UnityEngine;

namespace com.spring.paohuzi.prefab
{
	public class VibrateManager : MonoBehaviour
	{
        UIToggle mToggle;

		public bool isOn;

		/// <summary>
		/// Each instance shows one state; only the instance that matches the current setting stays
		/// visible, and a tap switches to the other state, so the pair acts as a toggle.
		/// </summary>
		void Awake()
		{
			if(isOn)
            {
				this.gameObject.SetActive(MyTools.isOnVibrate);
            }
            else
            {
				this.gameObject.SetActive(!MyTools.isOnVibrate);//关闭震动时将按钮显示
			}
		
		}
		public void OnChange()
		{
			MyTools.isOnVibrate = !isOn;
		}


	}
}
