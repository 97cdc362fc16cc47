/*
 * Shows a speech bubble sized to its text and hides it after duration milliseconds. A new message
 * cancels the pending hide and restarts the timer.
 */
using com.spring.garnotix.units;
using garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
	public class TalkTextPrefab : MonoBehaviour
	{
		public UILabel label;
		public UISprite background;
		private GameObject ob;
		private int count = 0;
		Vector3 mLocalPosition;
		public int duration = 3000;

		public void show(string str)
		{

			GlobalManager.removeInterval(unShow);
			this.gameObject.SetActive(true);

			// The label's starting position is cached once and restored on each show.
			if (this.ob == null)
			{
				this.ob = label.gameObject;
				this.mLocalPosition = ob.transform.localPosition;
			}
			this.ob.transform.localPosition = mLocalPosition;
			this.label.text = str;
			// Padding is fixed, so text printed at 200 by 30 gives a 270 by 70 background.
			this.background.width = (int)this.label.printedSize.x + 70;
			this.background.height = (int)this.label.printedSize.y + 40;
			GlobalManager.setInterval(unShow, duration, 0);

		}
		public void unShow()
		{
			GlobalManager.removeInterval(unShow);

			this.gameObject.SetActive(false);


		}
	}
}
