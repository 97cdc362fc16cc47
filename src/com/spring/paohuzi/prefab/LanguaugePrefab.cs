/*
 * Sends a preset quick-chat message on click, but only while Game.game.isTalkText allows it.
 * Sending clears that flag, so taps made before it is set again only show a rate warning, and the
 * panel closes either way.
 */
using com.spring.garnotix.units;
using com.spring.paohuzi.socket;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
    public class LanguaugePrefab : MonoBehaviour
    {
		public GameObject ob;

		public string talkText;
		public string talkId;

		private void OnClick()
		{
			if (Game.game.isTalkText)
			{
				Game.game.isTalkText = false;
				GameClient.RaiseChatText(this.talkText, this.talkId);
				this.ob.SetActive(false);
			}
			else
			{
				PopupsMessage.PopupsMsg("你发送快捷聊天频率太快", 2.0f, string.Empty);
				this.ob.SetActive(false);
			}
		}
    }
}
