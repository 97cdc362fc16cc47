/*
 * Fills the chat panel's phrase grid once, on the first enable, and closes the panel or slides the
 * emoticon view to one of two positions. Each phrase from DataXml.Language becomes a prefab item
 * that knows this panel, its text and its zero-based id.
 */
using UnityEngine;
using com.spring.paohuzi.prefab;
using System.Collections.Generic;
using com.spring.paohuzi.domain;
using com.spring.paohuzi.socket;
using ALMETRA.Operations;

public class TalkPanel : MonoBehaviour {
    public GameObject gridOb,gridLook;
    public UIInput talkInput;
    public Game game;
	void OnEnable () {
        // game also acts as a first-run flag. Once it is set, later enables skip building, so the
        // grid is never filled twice.
        if (game == null)
        {
            game = Game.game;
            List<string> phrases = DataXml.Language();
            int index = 0;
            foreach (string phrase in phrases)
            {
                index++;
                GameObject gameOb = (GameObject)Instantiate(Resources.Load("Prefabs/LanguagePrefabs"));
                gameOb.name = "item" + index;
                gameOb.transform.parent = gridOb.transform;
                // Items stack 44 units apart from the top: item1 sits at y=0 and item3 at y=-88.
                gameOb.transform.localPosition = new Vector3(0, -44 * (index - 1), 0);
                gameOb.transform.localScale = new Vector3(1, 1, 1);
                gameOb.transform.GetChild(0).GetComponent<UILabel>().text = phrase;
                LanguaugePrefab prefab = gameOb.GetComponent<LanguaugePrefab>();
                prefab.ob = this.gameObject;
                prefab.talkText = phrase;
                // Ids are zero-based strings, so the first phrase gets "0" while its object is
                // named "item1".
                prefab.talkId = (index - 1) + string.Empty;
            }
        }
	}

    void sendTalk()
    {
    }

    public void closeActivate()
    {
        gameObject.SetActive(false);
    }

    void showVipLook()
    {
        // The two SpringPanel targets differ only in x (-670 here, 0 in showLook). Both move the
        // parent of gridLook at strength 8.
        SpringPanel.Begin(gridLook.transform.parent.gameObject, new Vector3(-670f, -56f, 0f), 8f);
    }

    void showLook()
    {
        SpringPanel.Begin(gridLook.transform.parent.gameObject, new Vector3(0, -56f, 0), 8f);
    }
}
