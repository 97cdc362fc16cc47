/*
 * Drives one seat's panel for a bound PlayerData. Init binds the player and registers PlayerUpDate
 * as its listener, so later data changes refresh the gold, name, online state and owner mark.
 * clear unbinds the player and resets the panel, while clearAg resets only the per-round marks.
 * Timed visuals use GlobalManager timers: a turn countdown, a voice icon, and a gold label that
 * counts step by step when addScoreEffect arms it. Start must have run before setScore or
 * bombScoreEffect, since they use the label text, position and colour it caches.
 */
using System;
using UnityEngine;
using Holoville.HOTween;
using garnotix.units;
using com.spring.garnotix.units;
using com.spring.paohuzi.socket;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.effect;

namespace com.spring.paohuzi.prefab
{
	public class PlayerFrame : MonoBehaviour
	{
		public GameObject clockOb;//时钟图片
		public GameObject info;
		public GameObject readySprite;//准备图片
		public GameObject ownerOb;
		public GameObject offLineOb;
		public GameObject soundOb;
		public GameObject alarmLamp;
		public GameObject passSprite;

        public UITexture head;
        public QLabelEffect nameLabel;
        public UILabel soundSeconds;
		public UILabel timeLabel;//倒计时
		public UILabel LabelScore;
		public UILabel addLabelScore;//添加分数
		public UILabel MoneyLabel;

		public UILabel playerStateLabel;//用户状态


		public int seatType = 0;//0 自己 1 右边 2 左边

		public TalkTextPrefab talkTextPrefab;


		int playTime;
		private PlayerData player;
		private string scoreStr;
		private int playerCurScore;

		public void Init(PlayerData player)
		{

			// The previous player's listener is removed first; the player is stored before clear
			// runs, so clear removes the listener of the new player, which is added again below.
			if (this.player != null)
				this.player.removeListener(PlayerUpDate);
			this.player = player;

			this.isAddScoreEffect = false;

			this.clear();
			this.PlayerUpDate();
			this.setHead(player.AvatarUrl, player.Sex);

			player.addListener(PlayerUpDate);
		}
		/// <summary>
		/// Resets only the round visuals; the bound player, gold, name and ready mark stay.
		/// </summary>
		public void clearAg()
		{

			this.isAddScoreEffect = false;

			this.unShowClock();


			this.setScore(false, 0);



			this.showPass(false, 0);
			this.showOne(false);

			this.addLabelScore.gameObject.SetActive(false);
			this.talkTextPrefab.unShow();
		}
		/// <summary>
		/// Needs player to be set, since the default head uses player.Sex. isAddScoreEffect is
		/// cleared before setGold(0) so that the gold label is written at once instead of counting.
		/// </summary>
		public void clear()
		{
			if(player != null)
            {
				player.removeListener(PlayerUpDate);
			}
			

			this.isAddScoreEffect = false;

			this.unShowClock();
			GlobalManager.removeInterval(setGoldEffect);

			this.setScore(false, 0);
			this.setReady(false);
			this.addLabelScore.gameObject.SetActive(false);


			this.talkTextPrefab.unShow();


			this.setGold(0);
			this.setHead(string.Empty, player.Sex);
			this.head.mainTexture = Resources.Load("Textures/head/touxiang") as Texture;

			this.setName(string.Empty);

			this.showPass(false, 0);
			this.showOne(false);

			this.playerStateLabel.text = string.Empty;

			this.ownerOb.SetActive(false);
		}


		

		
		/// <summary>
		/// A new voice message cancels the previous hide timer, so the icon stays for the new
		/// length in seconds.
		/// </summary>
		public void setSound(bool isShow,int seconds)
		{
			GlobalManager.removeTimeout(unShowSound);
			this.soundOb.SetActive(isShow);
			this.soundSeconds.text = seconds + "\"";
			GlobalManager.setTimeout(unShowSound, 1000 * seconds);
		}
		private void unShowSound()
        {
			this.soundOb.SetActive(false);
		}

		public void setScore(bool isShow,int score)
		{
			// The cached label text keeps its first two characters and the rest in colour 00c0ff,
			// with the score inserted between them in the default colour. The text must therefore
			// have at least two characters.
			this.LabelScore.text = "[00c0ff]"+ scoreStr.Insert(2, "[-]" + score + "[00c0ff]")+ "[-]";
			this.LabelScore.gameObject.SetActive(isShow);
		}

		/**
 * 显示倒计时
 * 
 */
		public void setShowClock(int timer)
		{
			GlobalManager.removeInterval(setTime);
			playTime = timer;
			// Calling setTime once before the interval starts shows the starting value immediately
			// instead of a second later.
			setTime();
			clockOb.SetActive(true);

			GlobalManager.setInterval(setTime, 1000,timer);
		}

		public void unShowClock()
		{
			clockOb.SetActive(false);
			GlobalManager.removeInterval(setTime);
		}
		/**
		 * 显示不要
		 */
		public void showPass(bool isShow, int id)
        {
			this.passSprite.SetActive(isShow);
        }

		public void showOne(bool isShow)
		{
			this.alarmLamp.SetActive(isShow);
		}


		public void setHeadBoxCollider(bool isOpen)
		{
			BoxCollider headCollider = this.head.GetComponent<BoxCollider>();
			headCollider.enabled = isOpen;
		}


		public void showTalk(string str)
        {
			this.talkTextPrefab.show(str);
        }



		Vector3 addScoreV3 = new Vector3();
		Color addScoreColor;
		bool isAddScoreEffect = false;
		public void bombScoreEffect(int addScore)
		{
			// Zero changes show nothing. The label is reset to the position and colour cached in
			// Start, floats to y 60 over one second, and fades out during the second half before
			// being hidden.
			if(addScore == 0)
            {
				return;
            }
			if(addScore<0)
				this.addLabelScore.text = addScore + string.Empty;
			else if (addScore > 0)
				this.addLabelScore.text = "+"+addScore;
			this.addLabelScore.gameObject.SetActive(true);
			this.addLabelScore.transform.localPosition = addScoreV3;
			this.addLabelScore.color = addScoreColor;

			HOTween.To(this.addLabelScore.transform, 1, new TweenParms() .Prop("localPosition", new Vector3(addScoreV3.x, 60f, addScoreV3.z)));
			HOTween.To(this.addLabelScore, 0.5f, new TweenParms().Prop("color", new Color(addScoreColor.r,addScoreColor.g, addScoreColor.b,0f)).Delay(0.5f).OnComplete(delegate ()
			{
				this.addLabelScore.gameObject.SetActive(false);

			}));

			//添加分数
		}

		public void addScoreEffect(bool isShow)
		{
			this.isAddScoreEffect = isShow;
		}

		void Start()
		{
			this.addScoreV3 = this.addLabelScore.transform.localPosition;
			this.addScoreColor = this.addLabelScore.color;

			this.scoreStr = this.LabelScore.text;
		}


		void setTime()
		{

			// The label shows playTime before it is decremented. With a start of 6, it shows 6 and
			// 5 in black, then 4 down to 0 in red with a tick sound and a swinging clock. After
			// that it keeps showing 0 without sound.
			if (playTime < 0)
			{
				playTime = 0;
			}
			else if (playTime < 5)
			{
				MyTools.PlaySound("Audio/sound/time");
				TweenRotation tr = clockOb.GetComponent<TweenRotation>();
				tr.enabled = true;
				this.timeLabel.color = Color.red;
			}
			else
			{
				TweenRotation tr = clockOb.GetComponent<TweenRotation>();
				tr.enabled = false;
				this.clockOb.transform.eulerAngles = Vector3.zero;
				this.timeLabel.color = Color.black;
			}

			timeLabel.text = string.Empty + playTime;
			playTime--;
		}

		private void setName(string text)
        {
			this.nameLabel.setEmojiText(text);
		}

		private void setGold(int gold)
        {
			// The label text is parsed with int.Parse, so it must hold a plain integer.
			int shownGold = int.Parse(this.MoneyLabel.text);
			if(this.isAddScoreEffect && gold != shownGold)
            {
				this.setGoldEffect();
			}else
            {
				this.MoneyLabel.text = string.Empty + gold;
			}
		}
		private void setGoldEffect()
		{
			// On the first call after addScoreEffect, the step interval is 1500 ms divided by the
			// difference, so the count takes about 1.5 s; for example, a gap of 300 gives 5 ms.
			// Each later call moves the label one unit toward player.Score and stops the interval
			// on reaching it.
			int curValue = int.Parse(this.MoneyLabel.text);

			if (this.isAddScoreEffect)
			{
				int time = Mathf.Abs(curValue - this.player.Score);
				if(time == 0)
                {
					time = 1500;
				}else
                {
					time = 1500 / time;
				}
				
				GlobalManager.removeInterval(setGoldEffect);
				GlobalManager.setInterval(setGoldEffect, time, 0);
				this.isAddScoreEffect = false;
			}
			if (curValue == this.player.Score)
			{
				GlobalManager.removeInterval(setGoldEffect);
			}
			else if (curValue > this.player.Score)
			{
				curValue--;
				this.MoneyLabel.text = string.Empty + curValue;
			}
			else
			{
				curValue++;
				this.MoneyLabel.text = string.Empty + curValue;
			}
		}

		private void unShowInfo()
		{
			info.SetActive(true);
		}

		private void setHead(string str,int sexId)
        {
			if (str.StartsWith("http://"))
			{
                StartCoroutine(Game.game._addHeadTexture(str, this.head, sexId));
			}
			else
			{
				this.head.mainTexture = Resources.Load("Textures/head/touxiang_" + sexId) as Texture;
			}
			
			

        }

		private void showInfo(bool isShow)
        {
			
        }

		private void PlayerUpDate()
		{
			this.setGold(player.Score);
			this.setName(player.NickName);

			
			// Not being in the room takes priority over status 1. The owner mark shows when the
			// player's id equals Game.game.roomdUserId.
			if(!player.isInRoomd)
            {
				this.playerStateLabel.text = "离线";
			}
			else if (player.Status == 1)
			{
				this.playerStateLabel.text = "忙碌";
			}
			else
			{
				this.playerStateLabel.text = string.Empty;
			}

			this.ownerOb.SetActive(Game.game.roomdUserId == player.UserId);

		}

		public void setReady(bool isShow)
		{
			this.readySprite.SetActive(isShow);
		}
	}
}
