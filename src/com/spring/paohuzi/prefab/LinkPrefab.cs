/*
 * Shows a text label and, when clicked, opens the URL stored by setInit with Application.OpenURL.
 */
using com.spring.garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
    public class LinkPrefab : MonoBehaviour
    {
		public UILabel label;
		string url;
        public void setInit(string labelStr, string urlText)
		{
			this.label.text = labelStr;
			this.url = urlText;
		}
		void OnClick()
        {
			Application.OpenURL(this.url);
        }
	}
}
