/*
 * Shows inline emoji in an NGUI label. setEmojiText scans the text with a small state machine for
 * [e]name[/e] tags. It removes each complete tag from the text, leaves four spaces in its place
 * and records the label width at that point. After the scan it adds a UISprite from EmojiAtlas for
 * each tag, at its recorded offset adjusted for the label's pivot. The sprites are children of
 * this object and are destroyed at the start of each call. init caches the label, its default font
 * size and the atlas.
 */
using System;
using System.Collections;
using UnityEngine;

namespace com.spring.paohuzi.effect
{
    public class QLabelEffect : MonoBehaviour
    {

        private UILabel mlabel;
        private UIAtlas atlas;
        /// <summary>
        /// fontSize sets both the side length of each emoji sprite and, halved, the gap added
        /// before it.
        /// </summary>
        private int fontSize;
        void Start()
        {
            init();
        }

        void init()
        {
            mlabel = this.gameObject.GetComponent<UILabel>();
            fontSize = mlabel.defaultFontSize;
            atlas = (UIAtlas)Resources.Load("EmojiAtlas", typeof(UIAtlas));
        }

        public void setEmojiText(string paramContent)
        {
            // mlabel is still null before Start has run, so the label, font size and atlas are
            // loaded here on demand.
            if (mlabel == null)
            {
                init();
            }

            // Earlier emoji sprites are removed before anything else, so repeated calls do not
            // stack them. With null content the sprites are cleared and the label text is left
            // unchanged.
            for (int i = this.transform.childCount - 1; i >= 0; --i)
            {
                Destroy(this.transform.GetChild(i).gameObject);
            }
            if (paramContent == null)
            {
                return;
            }
            // state tracks progress through the pattern [e]name[/e]: 0 is outside a tag, 1 and 2
            // have read "[" and "[e", 3 reads the name, and 4 to 6 match "[/e" and the closing
            // "]". count caps the name at 20 characters.
            int state = 0;
            int count = 0;
            ArrayList list = new ArrayList();
            ArrayList xList = new ArrayList();
            string printerChar;
            string content;
            printerChar = string.Empty;
            content = string.Empty;
            mlabel.text = paramContent;
            for (int i = 0; i < paramContent.Length; i++)
            {			
                // Every character is appended before the switch. content therefore holds all text
                // read so far, and a tag that never completes stays in it as literal text.
                char temp = paramContent[i];
                content += temp;
                switch (state)
                {
                    case 0:
                        printerChar = string.Empty;
                        count = 0;
                        if (temp == '[')
                        {
                            state = 1;
                        }
                        else
                        {
                            state = 0;
                        }
                        break;
                    case 1:
                        if (temp == 'e')
                        {
                            state = 2;
                        }
                        else
                        {
                            state = 0;
                        }
                        break;
                    case 2:
                        if (temp == ']')
                        {
                            state = 3;
                        }
                        else
                        {
                            state = 0;
                        }
                        break;
                    case 3:
                        if (temp == '[')
                        {
                            // A "[" right after "[e]" means an empty name, so the tag is dropped;
                            // continue moves on to the next character.
                            if (printerChar.Length == 0)
                            {
                                state = 0;
                                continue;
                            }
                            state = 4;
                        }
                        else
                        {
                            // A 21st name character ends the tag match, and the tag stays in the
                            // text as written.
                            if (count < 20)
                            {
                                count++;
                            }
                            else
                            {
                                state = 0;
                                break;
                            }
                            printerChar += temp;
                            state = 3;
                        }
                        break;
                    case 4:
                        if (temp == '/')
                        {
                            state = 5;
                        }
                        else
                        {
                            state = 0;
                        }
                        break;
                    case 5:
                        if (temp == 'e')
                        {
                            state = 6;
                        }
                        else
                        {
                            state = 0;
                        }					
                        break;
                    case 6:
                        if (temp == ']')
                        {
                            // For "ab[e]smile[/e]c", content here is "ab[e]smile[/e]". Replace
                            // leaves "ab", the offset is the width of "ab" plus half the font
                            // size, and the four spaces give "ab    " before "c" is appended.
                            list.Add(printerChar);
                            content = content.Replace("[e]" + printerChar + "[/e]", string.Empty);
                            mlabel.text = content;
                            // fontSize is an int, so fontSize/2 truncates; a font size of 21 adds
                            // 10.
                            float tempX = mlabel.width+(fontSize/2);
                            // A tag at the very start of the text puts its sprite at half the font
                            // size instead of at the label width.
                            if (content.Length == 0)
                            {
                                tempX = (fontSize/2);
                            }
                            // The four spaces reserve room in the text where the sprite will sit.
                            content += "    ";
                            xList.Add(tempX);
                            mlabel.text = content;
                        }
                        state = 0;
                        break;
                }
            }
            mlabel.text = content;
            // The final width is needed for right and centre pivots. With an offset of 34 and a
            // final width of 80, a left pivot gives 34, a right pivot -46 and any other pivot -6.
            float labelW = mlabel.width;
            // list and xList grow together in the closing case, so index i pairs each name with
            // its offset.
            for(int i = 0; i<xList.Count; i++)
            {
                printerChar = (string) list[i];
                float xL = (float) xList[i];
                float localPositionX = 0;
                if (mlabel.pivot == UIWidget.Pivot.Left || mlabel.pivot == UIWidget.Pivot.TopLeft || mlabel.pivot == UIWidget.Pivot.BottomLeft)
                {
                    localPositionX = xL;
                }
                else if (mlabel.pivot == UIWidget.Pivot.Right || mlabel.pivot == UIWidget.Pivot.TopRight || mlabel.pivot == UIWidget.Pivot.BottomRight)
                {
                    localPositionX = xL - labelW;
                }
                else
                {
                    localPositionX = xL - (labelW/2f);
                }
                addEmojiSprite(printerChar, localPositionX);

            }
        }

        /// <summary>
        /// Adds one square sprite, fontSize on each side, at the given x and y 0 under this object,
        /// with the label's depth. It returns true in every case.
        /// </summary>
        bool addEmojiSprite(string spriteName, float localPositionX)
        {

            GameObject itemOb = new GameObject("emojiItem");
            itemOb.transform.parent = this.transform;
            itemOb.transform.localPosition = new Vector3(localPositionX, 0, 0);
            itemOb.transform.localScale = Vector3.one;
            UISprite itemSprite = itemOb.AddComponent<UISprite>();
            itemSprite.atlas = atlas;
            itemSprite.SetDimensions(fontSize, fontSize);
            itemSprite.spriteName = spriteName;
            itemSprite.depth = mlabel.depth;
            return true;
        }
    }
}
