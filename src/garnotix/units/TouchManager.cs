/*
 * Routes input through static state: a dispatch subclass delivers touch messages to listeners
 * keyed by EventMessageType name, a text-entry path reads either the system keyboard or typed
 * keys, and an optional shake detector watches the accelerometer. The input and shake handlers are
 * registered with GlobalManager.update, added by startInput or listenShake = true and removed by
 * stopInput or listenShake = false. Text entry keeps the current text in inputStr and reports it
 * through the onChange and onSubmit callbacks passed to startInput, which must be non-null while a
 * session runs.
 */
using garnotix.units;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace garnotix.units
{
	
	public class TouchManager
	{
		public class MouseOrTouch
		{
			public Vector2 pos;
			
			public Vector2 delta;
			
			public Vector2 totalDelta;
			
			public long clickTime;
			
			public bool pressStarted;
			
			public bool dragStarted;
			
			public bool touchBegan = true;
		}
		
		public class TouchDispatch : EventDispatch<EventMessage>
		{
			override internal void applyCommand (EventMessage msg)
			{
				EventDispatch<EventMessage>.MessageListenerList list = this.getListener (msg.type);
				if (list != null) {
					list.check ();
					List<EventDispatch<EventMessage>.MessageListener> tmpList = list.getList ();
					EventDispatch<EventMessage>.MessageListener listenItem;
					TouchTarget item;
					
					// A listener that sets msg.stop keeps every later listener in the list from
					// being called.
					for(int i=0;i<tmpList.Count;i++)
					{
						if(msg.stop)
							break;
						listenItem = tmpList[i];
						// Before each call a TouchTarget is pushed onto msg.target, so the message
						// carries the chain of all receivers so far and EventMessage.find can tell
						// whether an object was already reached; the entry holds the registered
						// object when checkObject is set, otherwise the delegate's Target.
						item = new TouchTarget();
						item.prev = msg.target;
						item.target = listenItem.checkObject ? listenItem.obj : listenItem.listener.Target;
						msg.target = item;
						
						
						listenItem.invoke(msg);
					}
				}
			}
		}
		
		public enum KeyboardType
		{
			
			Default,
			
			ASCIICapable,
			
			NumbersAndPunctuation,
			
			URL,
			
			NumberPad,
			
			PhonePad,
			
			NamePhonePad,
			
			EmailAddress
		}
		
		private static System.Action<string> onInputChange;
	
		private static System.Action<string> onInputSubmit;
	
		private static TouchScreenKeyboard mKeyboard;
		
		private static Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int,MouseOrTouch> ();
		
		/// <summary>
		/// Holds the typed text without the blinking cursor; each startInput resets it to empty.
		/// </summary>
		public static string inputStr {
			get;private set;
		}
		
		public static TouchDispatch dispatch = new TouchDispatch ();
		
		public static bool listenShake {
			set {
				if (value) {
					GlobalManager.update.addEvent (startShake);
				} else {
					GlobalManager.update.removeEvent (startShake);
				}
			}
		}
		
		public static void addEventListener (EventMessageType type,Action listener)
		{
			// hasListener keeps the same listener from being registered twice for one type.
			if(!dispatch.hasListener(type.ToString(),listener))
			{
				dispatch.addListener (type.ToString (), listener);
			}
		}
		
		public static void addEventListener (EventMessageType type, Action<EventMessage> listener)
		{
			if(!dispatch.hasListener(type.ToString(),listener))
			{
				dispatch.addListener (type.ToString (), listener);
			}
		}
		
		public static void removeEventListener(EventMessageType type,Action listener=null)
		{
			dispatch.removeListener (type.ToString (), listener);
		}
		
		public static void removeEventListener (EventMessageType type, Action<EventMessage> listener=null)
		{
			dispatch.removeListener (type.ToString (), listener);
		}
		
		private static MouseOrTouch getTouch (int tag)
		{
			if (!mTouches.ContainsKey (tag)) {
				// An entry is created on first request for an id and kept afterwards.
				mTouches [tag] = new MouseOrTouch ();
			}
			return mTouches [tag];
		}
		
		private static void onMouse ()
		{
		
		}
		
		private static void onTouch ()
		{
			for (int i = 0; i < Input.touchCount; i++) {
			}
		}
		
		public static void startInput (System.Action<string> onChange, System.Action<string> onSubmit)
		{
			onInputChange = onChange;
			onInputSubmit = onSubmit;
			inputStr = string.Empty;
			// Mobile and console platforms use the system keyboard; every other platform reads
			// Input.inputString.
			switch (Application.platform) {
			case RuntimePlatform.IPhonePlayer:
			case RuntimePlatform.PS3:
			case RuntimePlatform.XBOX360:
			case RuntimePlatform.Android:
			case RuntimePlatform.WP8Player:
			case RuntimePlatform.BlackBerryPlayer:
			case RuntimePlatform.TizenPlayer:
				mKeyboard = TouchScreenKeyboard.Open (inputStr, TouchScreenKeyboardType.Default, false);
				GlobalManager.update.addEvent (onPhoneInput); 
				break;
			default:
				// Starting cursorTime at the interval makes the first update with a positive
				// deltaTime toggle the cursor on at once.
				cursorTime = cursorInterval;
				cursor = string.Empty;
				GlobalManager.update.addEvent (onPCInput);
				break;
			}
		}
		
		public static  void stopInput ()
		{
			onInputSubmit = null;
			onInputChange = null;    
			GlobalManager.update.removeEvent (onPCInput);
			GlobalManager.update.removeEvent (onPhoneInput);
			if (mKeyboard != null) {
				mKeyboard.active = false;
				mKeyboard = null;
			}
		}
		
		private static long cursorTime = 0;
	
		private static string cursor = string.Empty;
	
		private static readonly int cursorInterval = 300;
	
		private static void onPCInput ()
		{
			char key;
			string inputKey = Input.inputString;
			for (int i = 0; i < inputKey.Length; i++) {      
				key = inputKey [i];
				// Character 8 is backspace: "abc" becomes "ab"; on an empty string nothing is
				// removed but onChange still fires.
				if (key == 8) {
					if (inputStr.Length != 0) {
						inputStr = inputStr.Substring (0,inputStr.Length - 1);
					}
					onInputChange.Invoke (inputStr);
				} else if (key == '\n' || key == '\r') {

					// Enter submits and returns at once, ignoring later characters in this frame's
					// input and skipping the cursor blink; the handler stays registered until
					// stopInput.
					onInputSubmit.Invoke (inputStr);
					return;
				} else {
					inputStr += key;
					onInputChange.Invoke (inputStr);
				}
			}

			// cursorTime is in GlobalManager.deltaTime units; once past 300 it drops by 300 and
			// the cursor flips, e.g. 280 plus 33 gives 313, leaving 13. onChange gets the text
			// with the cursor appended, while inputStr stays without it.
			cursorTime += GlobalManager.deltaTime;
			if (cursorTime - cursorInterval > 0) {
				cursorTime -= cursorInterval;
				if (cursor == "|") {
					cursor = string.Empty;
				} else {
					cursor = "|";
				}
				onInputChange.Invoke (inputStr + cursor);
			}
			
		}

		private static void onPhoneInput ()
		{
			
			if (mKeyboard != null) {
				string str = mKeyboard.text;
				// When the keyboard text changed, inputStr is rebuilt without null characters, and
				// if any were removed the cleaned text is written back to the keyboard.
				if (inputStr != str) {
					inputStr = string.Empty;
					for (int i = 0; i < str.Length; i++) {
						char c = str [i];
						if (c != 0 ) {
							
							inputStr += c;
						}
					}
					if (inputStr != str) {
						mKeyboard.text = inputStr;
					}
					onInputChange.Invoke (inputStr);
				}
				// Once the keyboard reports done it is closed and dropped, so later calls do
				// nothing until startInput opens a new one.
				if (mKeyboard.done) {
					mKeyboard.active = false;
					mKeyboard = null;
					onInputSubmit.Invoke (inputStr);
				}
			}
		}
		
		private static Vector3 shakePos = Vector3.zero;
		
		public static readonly float shakeValue = 1.5f;
		
		//震动延时
		private static long shakeSleepTime = 0;
		
		static void startShake ()
		{
			// shakeSleepTime grows on every call, and once it passes 1000 any axis differing from
			// the previous sample by more than shakeValue dispatches onShake and resets it.
			// shakePos is updated on every call that has accelerometer events, so consecutive
			// samples are compared, e.g. x going from 0.2 to 1.9 differs by 1.7 and counts as a
			// shake.
			shakeSleepTime += GlobalManager.deltaTime;
			if (Input.accelerationEventCount > 0) {
				if (shakeSleepTime > 1000) {
					if (Mathf.Abs (Input.acceleration.x - shakePos.x) > shakeValue
					    || Mathf.Abs (Input.acceleration.y - shakePos.y) > shakeValue
						|| Mathf.Abs (Input.acceleration.z - shakePos.z) > shakeValue) {
						dispatch.dispatch (EventMessageType.onShake.ToString ());
						shakeSleepTime = 0;
					}
				}
				shakePos.Set (Input.acceleration.x, Input.acceleration.y, Input.acceleration.z);
			}
		}
	}
}
