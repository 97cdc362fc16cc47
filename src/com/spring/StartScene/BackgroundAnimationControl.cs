/*
 * Animates a background in which a boat keeps crossing the screen and a random set of stars keeps
 * growing, shrinking and moving. OnEnable starts both loops. OnDisable cancels a pending boat
 * restart, calls MyTween.KillAllTween and destroys the stars, so each enable starts from scratch.
 * Both loops keep themselves going through tween completion callbacks, not through Update.
 */
using com.spring.units;
using System.Collections.Generic;
using UnityEngine;
using garnotix.units;
using Holoville.HOTween;

namespace com.spring.StartScene {
	public class BackgroundAnimationControl : MonoBehaviour {

		public GameObject boatObject;
		public GameObject starObject;

		private void OnEnable(){
			BoatTween();
			CreateStar();
		}

		private void OnDisable(){
			CancelInvoke("BoatTween");
			MyTween.KillAllTween();
			// The stars go too; OnEnable makes new ones.
			for (int i = 0; i < starObject.transform.childCount; i++) Destroy(starObject.transform.GetChild(i).gameObject);
		}

		private void BoatTween(){
			// Cancelling first leaves at most one queued restart, even if BoatTween is called
			// while one is pending.
			CancelInvoke("BoatTween");

			// The integer Random.Range excludes its upper bound, so endX is first 1..99. The y range has
			// its bounds reversed.
			int endX = UnityEngine.Random.Range(1,100);
			int y = UnityEngine.Random.Range(-140,-280);
			int rotateY = 0;
			// Above 50 the boat travels toward -715 and is turned 180 degrees about y, so roughly
			// half the crossings go each way.
			if(endX>50){
				endX = -715;
				rotateY = 180;
			}else{
				endX = 715;
			}
			Vector3 localPosition = new Vector3(endX,y,0f);

			y = UnityEngine.Random.Range(-140,-280);
			// Scale is |y|/240 and the start and end rows are drawn separately, so the boat grows
			// or shrinks as it changes row; y = -240 gives scale 1, y = -180 gives 0.75.
			float beginScale = Mathf.Abs(y)/240f;

			float endScale = Mathf.Abs(localPosition.y)/240f;
			LogManager.debug(beginScale,endScale);
			boatObject.transform.localScale = new Vector3(beginScale,beginScale,1);
			// The boat starts on the opposite side, at -endX, and crosses to endX in 15 s. It
			// restarts 3 s after it finishes.
			boatObject.transform.localPosition = new Vector3(-endX,y,0);
			boatObject.transform.localRotation = Quaternion.Euler(new Vector3(0,rotateY,0f));
		

			Dictionary<string,System.Object> props = new Dictionary<string, object>();
			props.Add("localPosition",localPosition);
			props.Add("localScale",new Vector3(endScale,endScale,1));
			MyTween.TweenMoreProperty(boatObject.transform,props,15,0,EaseType.Linear,(obj)=>{
				Invoke("BoatTween",3f);
			},string.Empty);
		}


		private void CreateStar(){
			// Creates 10 to 14 stars from the StarItem prefab under starObject, each starting
			// nearly invisible at scale 0.01 and growing after a random delay of up to 0.5 s.
			int starCount = UnityEngine.Random.Range(10,15);
			for (int i = 0; i < starCount; i++) {
				GameObject star = (GameObject)Instantiate(Resources.Load("Prefabs/StarItem"));
				int x = UnityEngine.Random.Range(-560,560);
				int y = UnityEngine.Random.Range(0,320);
				float scale = UnityEngine.Random.Range(0.1f,0.4f);
				float delay = UnityEngine.Random.Range(0f,0.5f);
				star.transform.parent = starObject.transform;
				star.transform.localScale = new Vector3(0.01f,0.01f,1f);
				star.transform.localPosition = new Vector3(x,y,1f);
				MyTween.TweenProperty(star.transform,"localScale",new Vector3(scale,scale,1),0.5f,delay,EaseType.EaseOutSine,TweenStarEnd,2);
			}
		}

		/// <summary>
		/// Grow-tween callback: treats its argument as the star's Transform and shrinks it back to
		/// 0.01 over 0.5 s before handing it to TweenStarLoop.
		/// </summary>
		private void TweenStarEnd(System.Object obj){
			Transform star = obj as Transform;
			MyTween.TweenProperty(star,"localScale",new Vector3(0.01f,0.01f,1),0.5f,0f,EaseType.EaseOutSine,TweenStarLoop,2);
		}

		/// <summary>
		/// Moves the shrunken star to a new random spot and grows it to 0.1 to 0.6, chaining back
		/// to TweenStarEnd so each star cycles until its tweens are killed.
		/// </summary>
		private void TweenStarLoop(System.Object obj){
			Transform star = obj as Transform;
			int x = UnityEngine.Random.Range(-560,560);
			int y = UnityEngine.Random.Range(0,320);
			star.localScale = new Vector3(0.01f,0.01f,1f);
			star.localPosition = new Vector3(x,y,1f);
			float delay = UnityEngine.Random.Range(0f,0.5f);
			float scale = UnityEngine.Random.Range(0.1f,0.6f);			
			MyTween.TweenProperty(star,"localScale",new Vector3(scale,scale,1),0.5f,delay,EaseType.EaseOutSine,TweenStarEnd,2);
		}
	}
}
