/*
 * Fills a game record panel from a dictionary of ShareRoomdData. With type 0 it groups rows into
 * up to three day sections, each with a header and a score total; with any other type it lays rows
 * in one grid, ordered by round. Each row is a prefab whose RecordPrefab.setInit fills it and
 * returns its score. After setInit, the next OnEnable selects the toggle after a delay, and with
 * type 1 disabling the panel destroys its rows.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using garnotix.units;
using com.spring.cyvatra.units.dragList;
using com.spring.paohuzi.prefab;
using com.spring.paohuzi.domain;
namespace com.spring.paohuzi
{
	public class RecordPanel : MonoBehaviour
	{
		public Transform grid;
		public List<Transform> transformList;
		/// <summary>
		/// 0 selects the day-section layout; any other value selects the single grid layout.
		/// </summary>
		public int type;
		public UILabel scoreLabel;
		public List<UILabel> timeLables;
		public List<UILabel> scoreLables;
		public UIToggle toggle;
		public DragListManager dragListManager;
		/// <summary>
		/// Set by setInit and cleared by the first OnEnable after it, so the toggle is selected
		/// once per fill.
		/// </summary>
		private bool isInit = false;
		private Dictionary<string,object> dayShareRoomdData = new Dictionary<string, object>();
		public RecordPanel ()
		{
		}
		public void setInit(Dictionary<int,ShareRoomdData> shareRoomdDict,int userId,Action ac = null)
		{
			int count = 0;
			isInit = true;
			if(type == 0)
			{
				ArrayList roundList = new ArrayList();
				foreach(int index in shareRoomdDict.Keys)
				{
					roundList.Add(index);
				}
				int roundLength = roundList.Count;
				// Orders the keys from largest to smallest, so {1, 3, 2} becomes 3, 2, 1 and the
				// rows run newest first when keys rise with time.
				for(int i = 0; i < roundLength-1;++i)
				{
					for(int j = i + 1;j<roundLength;++j)
					{
						int temp1 = (int)roundList[i];
						int temp2 = (int)roundList[j];
						if(temp1<temp2)
						{
							int temp = temp1;
							roundList[i] = temp2;
							roundList[j] = temp;
						}
					}
				}

				string timeStr = string.Empty;
				Transform t = null;
				UILabel lab = null;
				int transformIndexCount = 0;
				int number = 0;
				// Resets every section: headers hidden, only the first score label and section
				// shown, old rows destroyed. lab ends on the last score label.
				for(int j = 0; j < timeLables.Count;++j)
				{
					lab = timeLables[j];
					lab.transform.parent.gameObject.SetActive(false);
					lab = scoreLables[j];
					lab.gameObject.SetActive(j == 0);
					t = transformList[j];
					for(int i = t.childCount-1;i >=0;--i)
					{
		                GameObject go = t.GetChild(i).gameObject;
		                UnityEngine.Object.Destroy(go);
					}
					t.parent.parent.gameObject.SetActive(j == 0);
				}
				int score = 0;
				for(int j = 0; j < roundLength;++j)
				{
					count = (int)roundList[j];
					ShareRoomdData sd = shareRoomdDict[count];
					GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/RecordPrefab1"));
					// Rows are assumed grouped by timeStr in key order; each change opens the next
					// section. The finished section's total goes into the previous score label
					// before score is reset.
					if(timeStr != sd.timeStr)
					{
						// There are three day sections; the games of a fourth day and later
						// are not listed, so the third day keeps its rows, header and total.
						if(transformIndexCount>2)
						{
							UnityEngine.Object.Destroy(go);
							break;
						}
						lab.text = score+string.Empty;
						score = 0;
						timeStr = sd.timeStr;
						t= transformList[transformIndexCount];
						lab = timeLables[transformIndexCount];
						lab.transform.parent.gameObject.SetActive(true);
						lab.text = sd.timeStr;
						lab = scoreLables[transformIndexCount];
						transformIndexCount++;
						number = 0;
					}
					go.transform.parent = t;
					RecordPrefab rp = go.GetComponent<RecordPrefab>();
					score += rp.setInit(sd,userId,ac,string.Empty);
					// Rows stack 160 units apart within a section: the third row sits at y = -320.
					go.transform.localPosition = new Vector3(0, -160*number,0);
					go.transform.localScale = new Vector3(1, 1,1);
					++number;
				}
				// Writes the total of the last section that was filled.
				lab.text = score+string.Empty;
			}
			else
			{
				foreach(ShareRoomdData sd in shareRoomdDict.Values)
				{
					GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/RecordPrefab2"));
					go.transform.parent = grid;
					RecordPrefab rp = go.GetComponent<RecordPrefab>();
					rp.setInit(sd,userId,ac,string.Empty);
					// Position comes from the round number, so round 3 sits at y = -320 whatever
					// the dictionary order.
					go.transform.localPosition = new Vector3(0, -160*(sd.round-1),0);
					go.transform.localScale = new Vector3(1, 1,1);
					count++;
				}
			}
		}
		private void OnEnable()
		{
			if(isInit)
			{
				isInit = false;
				GlobalManager.setTimeout(coming,50);
			}     
		}
		public void coming()
		{
			if(toggle!=null)
				toggle.value = true;
		}
		private void OnDisable()
		{
			if(type == 1)
				clearChild();
		}
		/// <summary>
		/// Destroys the rows of both layouts and hides the panel.
		/// </summary>
		public void clearChild()
		{
			for(int i = 0; i < grid.childCount;++i)
			{
				Transform t = grid.GetChild(i);
				Destroy(t.gameObject);
			}
			gameObject.SetActive(false);
			for(int j = 0; j < transformList.Count;++j)
			{
				Transform t = transformList[j];
				for(int i = t.childCount-1;i >=0;--i)
	            {
	                GameObject go = t.GetChild(i).gameObject;
	                UnityEngine.Object.Destroy(go);
	            }
			}
		}
		public void shareImg()
		{
			SharePanel.InitCallback().shareImg();
		}
		public void switchList(string str)
		{
		}

	}
}
