/*
 * Clicking sends the body and contact label texts through UserClient.SendMail if the contact text
 * is longer than two characters, then clears both labels and shows a prompt.
 */
using UnityEngine;
using com.spring.paohuzi.socket;

/// <summary>
/// 联系客服
/// </summary>
public class ContactUs : MonoBehaviour {
	public UILabel bodyInput;
	public UILabel contactInput;
	void OnClick(){
		if(contactInput.text.Length>2){
			UserClient.SendMail(bodyInput.text,contactInput.text);
			contactInput.text = string.Empty;
			bodyInput.text = string.Empty;
			Game.game.commonPrompt(Game.game.messageDict[33],string.Empty, null);
		}
    }
}
