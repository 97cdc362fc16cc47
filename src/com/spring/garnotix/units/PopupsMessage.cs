/*
 * Shows short toast messages: each call instantiates a label prefab under a scene object named
 * PopupsMessage, fades it in, holds it, fades it out and destroys it, all with HOTween. AddData
 * drops a message equal to the last one, AddMsgObj builds the object, and DoHoTween chains the
 * phases through completion callbacks: the fade-in finishes into MsgObjLeave, which schedules the
 * delayed fade-out; the fade-out's start callback shrinks the background and its end callback
 * destroys the object. ChangeQueue restacks all children whenever one is added or starts leaving.
 * The lazily created instance shares previousMessage and residenceTime across every message.
 */
namespace com.spring.garnotix.units
{
	using System;
	using com.spring.paohuzi.effect;
	using Holoville.HOTween;
	using Holoville.HOTween.Core;
	using garnotix.units;
	using UnityEngine;

	public class PopupsMessage
	{
		private static PopupsMessage _inst;

		private float residenceTime;

		private string colorString;

		private Transform parentTransform;

		private string previousMessage = string.Empty;

		public static PopupsMessage messagePopups
		{
			get
			{
				if (_inst == null)
				{
					_inst = new PopupsMessage();
					// GameObject.Find returns only active objects, so an active object named
					// PopupsMessage must exist when the first message is shown or reading
					// .transform fails.
					_inst.parentTransform = GameObject.Find("PopupsMessage").transform;
				}
				return _inst;
			}
		}

		public static void PopupsMsg(string msgString, float residenceTime = 2f, string colorStr = "")
		{
			messagePopups.AddData(msgString, residenceTime, colorStr);
		}

		public void ClearLeisureObj()
		{
			this.previousMessage = string.Empty;
			if (this.parentTransform != null)
			{
				int childCount = this.parentTransform.childCount;
				for (int i = 0; i < childCount; i++)
				{
					Transform child = this.parentTransform.GetChild(i);
					child.gameObject.SetActive(false);
					// Destroy takes effect at the end of the frame, so the indices stay valid
					// through the loop, while SetActive hides each child at once.
					UnityEngine.Object.Destroy(child.gameObject);
				}
			}
		}

		/// <summary>
		/// A message equal to previousMessage is dropped until CloseMsgPanel or ClearLeisureObj
		/// resets it, which keeps repeated calls from stacking copies. A non-empty cStr goes in
		/// front and "[-]" after, the NGUI markup that closes a colour tag.
		/// </summary>
		public void AddData(string msgStr, float rTime, string cStr)
		{
			if (this.previousMessage != msgStr)
			{
				this.previousMessage = msgStr;
				if (cStr != string.Empty)
				{
					msgStr = cStr + msgStr + "[-]";
				}
				// residenceTime is one shared field, so the hold time applied is whichever value
				// is current when MsgObjLeave schedules the fade-out.
				this.residenceTime = rTime;
				this.AddMsgObj(msgStr);
			}
		}

		protected void TweenProperty(object targetObj, string propertyStr, object p_value, float tTime, float dTime, EaseType easeType, Action<object> onStartCallBack, Action<object> onEndCallBack)
		{
			TweenParms tweenParms = new TweenParms();
			tweenParms.Prop(propertyStr, p_value);
			tweenParms.Ease(easeType);
			tweenParms.Delay(dTime);
			if (onEndCallBack != null)
			{
				tweenParms.OnComplete(this.TweenCallBack, new object[]
				{
					targetObj,
					onEndCallBack
				});
			}
			if (onStartCallBack != null)
			{
				tweenParms.OnPlay(this.TweenCallBack, new object[]
				{
					targetObj,
					onStartCallBack
				});
			}
			HOTween.To(targetObj, tTime, tweenParms);
		}

		protected void TweenCallBack(TweenEvent eTween)
		{
			// The parms array holds the tween target first and the caller's action second, in the
			// order TweenProperty packs them.
			object[] parms = (object[])eTween.parms;
			object eObj = parms[0];
			Action<object> action = parms[1] as Action<object>;
			if (action != null)
			{
				action(eObj);
			}
		}

		private void AddMsgObj(string mStr)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/AltText"));
			gameObject.transform.parent = this.parentTransform;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			// childCount already includes the new object, so the first message is named msgObj1.
			gameObject.name = "msgObj" + this.parentTransform.childCount;
			UILabel label = gameObject.transform.FindChild("Label").GetComponent<UILabel>();
			label.transform.GetComponent<QLabelEffect>().setEmojiText(mStr);

			label.alpha = 0f;
			UISprite background = gameObject.transform.FindChild("Background").GetComponent<UISprite>();
			// The background is 80 wider than the label, e.g. a 200-wide label gets a 280-wide
			// background.
			background.width = label.width + 80;
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
			gameObject.SetActive(true);
			this.DoHoTween(gameObject, 0);
			this.ChangeQueue();
		}

		private void ChangeQueue()
		{
			if (this.parentTransform != null)
			{
				int childCount = this.parentTransform.childCount;
				for (int i = 0; i < childCount; i++)
				{
					Transform child = this.parentTransform.GetChild(i);
					Vector3 localPosition = child.localPosition;
					// The newest child sits at y 0 and each older one 44 higher: with three
					// children, indices 0, 1 and 2 move to 88, 44 and 0. When called from
					// LeaveOnStart the leaving object is still a child, so it still counts here.
					localPosition.y = 44 * (childCount - i - 1);
					this.TweenProperty(child, "localPosition", localPosition, 0.1f, 0f, EaseType.EaseOutSine, null, null);
				}
			}
		}

		private void DoHoTween(GameObject tweenObj, int mode)
		{
			UILabel label = tweenObj.transform.FindChild("Label").GetComponent<UILabel>();
			UISprite background = tweenObj.transform.FindChild("Background").GetComponent<UISprite>();
			// Mode 0 fades the label in over 0.2 and opens the background to the label height plus
			// 6, and its completion leads to mode 1; mode 1 waits residenceTime and then fades the
			// label out over 0.2.
			if (mode == 0)
			{
				this.TweenProperty(label, "alpha", 1f, 0.2f, 0f, EaseType.EaseOutSine, null, null);
				this.TweenProperty(background, "height", label.height + 6, 0.2f, 0f, EaseType.EaseOutSine, null, this.MsgObjLeave);
			}
			else if (mode == 1)
			{
				this.TweenProperty(label, "alpha", 0f, 0.2f, this.residenceTime, EaseType.EaseOutSine, this.LeaveOnStart, this.LeaveOnEnd);
			}
		}

		private void MsgObjLeave(object eObj)
		{
			// eObj is the background sprite tweened in mode 0, and its parent is the message root.
			UISprite uisprite = eObj as UISprite;
			GameObject gameObject = uisprite.gameObject.transform.parent.gameObject;
			this.DoHoTween(gameObject, 1);
		}

		private void LeaveOnStart(object eObj)
		{
			UILabel uilabel = eObj as UILabel;
			GameObject gameObject = uilabel.gameObject.transform.parent.gameObject;
			UISprite background = gameObject.transform.FindChild("Background").GetComponent<UISprite>();
			this.ChangeQueue();
			this.TweenProperty(background, "height", 6, 0.1f, 0f, EaseType.EaseOutSine, null, this.CloseMsgPanel);
		}

		private void LeaveOnEnd(object eObj)
		{
			UILabel uilabel = eObj as UILabel;
			GameObject gameObject = uilabel.gameObject.transform.parent.gameObject;
			gameObject.SetActive(false);
			UnityEngine.Object.Destroy(gameObject);
		}

		private void CloseMsgPanel(object eObj)
		{
			this.previousMessage = string.Empty;
		}
	}
}
