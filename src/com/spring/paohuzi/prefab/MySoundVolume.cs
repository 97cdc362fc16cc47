/*
 * One on/off switch for a setting chosen by type: sound, music, language or brightness, each
 * stored in MyTools. Awake shows onOb or offOb from the stored value. OpenMax stores 0 and shows
 * offOb, while CloseMin stores 1 and shows onOb, and each change then runs the static setAction so
 * that other code can apply it. Instances with a toggle list also select the saved background.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
	public class MySoundVolume : MonoBehaviour
	{
        private UISlider mSlider;
        public GameObject onOb;
        public GameObject offOb;

        //0 音效
        //1 音乐
        //2 语言
        //3 亮度
        public int type = 0;
        public static Action setAction;



		public List<UIToggle> toggleList = new List<UIToggle>();


		private void Awake()
        {
            // Without an offOb the on/off state is not shown, while OpenMax and CloseMin use both
            // objects unconditionally.
            if (this.offOb != null)
            {
                if (this.type == 0)
                {
					this.onOb.SetActive(MyTools.soundVolume != 0);
					this.offOb.SetActive(MyTools.soundVolume == 0);
				}
				else if (this.type == 1)
				{
					this.onOb.SetActive(MyTools.musicVolume != 0);
					this.offOb.SetActive(MyTools.musicVolume == 0);
				}
				else if (this.type == 2)
				{
					this.onOb.SetActive(MyTools.languageId != 0);
					this.offOb.SetActive(MyTools.languageId == 0);
				}
				else if (this.type == 3)
				{
					this.onOb.SetActive(MyTools.backgroundBright != 0);
					this.offOb.SetActive(MyTools.backgroundBright == 0);
				}

			}

			if(this.toggleList.Count > 0)
			{
				// backgroundId is used as an index, so it must be within toggleList.
				UIToggle toggle = this.toggleList[MyTools.backgroundId];
				toggle.value = true;
			}
		}

		public void OpenMax()
		{
            this.onOb.SetActive(false);
            this.offOb.SetActive(true);
            if (this.type == 0)
            {
                MyTools.soundVolume = 0;
            }
            else if (this.type == 1)
            {
                MyTools.musicVolume = 0;
            }
			else if (this.type == 2)
			{
                MyTools.languageId = 0;
			}
			else if (this.type == 3)
			{
				MyTools.backgroundBright = 0;
			}
			if (setAction != null)
			{
				setAction();
			}
        }
        public void CloseMin()
		{
            this.onOb.SetActive(true);
            this.offOb.SetActive(false);
            if (this.type == 0)
            {
                MyTools.soundVolume = 1;
            }
            else if (this.type == 1)
            {
                
                MyTools.musicVolume = 1;
            }
			else if (this.type == 2)
			{
                MyTools.languageId = 1;
			}
			else if (this.type == 3)
			{
				MyTools.backgroundBright = 1;
			}
			if (setAction != null)
			{
				setAction();
			}
        }

		/// <summary>
		/// The id is parsed with int.Parse, which throws on text that is not an integer. The stored
		/// value is later used as the toggleList index in Awake.
		/// </summary>
		public void setBackGround(string id)
		{
			int idInt = int.Parse(id);
			UnityEngine.Debug.Log(idInt);
            MyTools.backgroundId = idInt;
			if (setAction != null)
			{
				setAction();
			}
		}


	}
}
