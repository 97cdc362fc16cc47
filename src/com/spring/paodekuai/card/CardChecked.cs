/*
 * Turns mouse input on one hand card into card selection for a RoomPanel. A click toggles the card
 * between selected and unselected: selecting raises it and adds its Card to myPlayer.playCardList,
 * and unselecting lowers it and removes the Card. While the button is held, Update raycasts every
 * frame, so each card the pointer passes over gets a shadow and is reported to roomPanel's shared
 * cardCheckedList. When the button is released, every shadowed card flips its selected state. inIt
 * must run before any input arrives, because every handler uses the cardSprite and roomPanel
 * fields it sets.
 */
using System.Collections.Generic;
using com.spring.paodekuai;
using com.spring.paodekuai.card;
using com.spring.paodekuai.prefab;
using garnotix.units;
using UnityEngine;

namespace com.spring.paodekuai.card
{
    /// <summary>
    /// 选牌
    /// </summary>
    public class CardChecked : MonoBehaviour
    {
        /// <summary>
        /// 标记是否已选上
        /// </summary>
        private bool isChecked;
        //控制器
        private RoomPanel roomPanel;
        //卡牌ID
        public int id;
        //鼠标按下
        private bool isMouseDown = false;
        //阴影
        public bool isShadow = false;
        //卡牌精灵类
        public CardSprite cardSprite;
        //鼠标移动的标记
        private bool isLeft = false;

        /// <summary>
        /// oldMousePosition is where the button went down, curMousePosition is refreshed every
        /// frame while the button is held, and nowMousePosition is where the pointer entered this
        /// card. touchEnter compares nowMousePosition with oldMousePosition, and touchExit compares
        /// nowMousePosition with curMousePosition.
        /// </summary>
        public Vector2 oldMousePosition = Vector2.zero;
        public Vector2 curMousePosition = Vector2.zero;
        public Vector2 nowMousePosition = Vector2.zero;
        //鼠标你是否进入选牌
        private bool isTouchEnter = false;
        //判断是否第一次触碰到牌
        private bool isFirstTouch = false;
        /// <summary>
        /// Set by OnClick. The next Update call then skips its drag handling and only clears this
        /// flag, so a click is not also handled as a drag release.
        /// </summary>
        private bool isClick = false;

        /// <summary>
        /// Caches the CardSprite on the same GameObject and starts the card unselected. Every later
        /// handler depends on the two references set here.
        /// </summary>
        public void inIt(RoomPanel roomPanel, int id)
        {
            cardSprite = gameObject.GetComponent<CardSprite>();
            isChecked = false;
            this.roomPanel = roomPanel;
            this.id = id;
        }

        //判断是否已选中
        public bool getIsChecked
        {
            get { return isChecked; }
        }

        //点击
        public void touchEnter()
        {
            // The guard keeps a card that already has a shadow from recording a new entry point.
            // isLeft is true when x grew since the press; for example, old x 100 and now x 160
            // give isLeft true.
            if (isShadow == false)
            {
                nowMousePosition = Input.mousePosition;
                isLeft = (nowMousePosition.x - oldMousePosition.x) > 0 ? true : false;
                cardSprite.showShadow();
                isShadow = true;
            }
        }

        //出易
        public void unTouch()
        {
            // Clears only the shadow. Unlike touchExit, it leaves roomPanel's list untouched.
            cardSprite.unShowShadow();
            isShadow = false;
        }

        //离开
        public void touchExit()
        {
            // The shadow is dropped only when the pointer leaves back against the drag direction.
            // For example, a press at x 100 and entry at x 200 set isLeft true. Exiting at cur x
            // 180 gives 200 - 180 > 0, so the card is removed. Exiting at x 240 keeps it shadowed.
            if (nowMousePosition.x - curMousePosition.x < 0 && !isLeft)
            {
                cardSprite.unShowShadow();
                isShadow = false;
                roomPanel.reCardCheckedList(this);
            }
            else if (nowMousePosition.x - curMousePosition.x > 0 && isLeft)
            {
                cardSprite.unShowShadow();
                isShadow = false;
                roomPanel.reCardCheckedList(this);
            }
        }

        // 按下和抬起
        private void OnPress(bool isPressed)
        {
            // A disabled component ignores presses.
            if (enabled)
            {
                if (isPressed)
                {
                    // isFirstTouch makes Update skip drag tracking for this card while it is held.
                    // The pressed card is shadowed and listed immediately, before any raycast sees
                    // it.
                    isFirstTouch = true;
                    isShadow = true;
                    cardSprite.showShadow();
                    roomPanel.addCardCheckedList(this);
                }
                else
                {
                    isFirstTouch = false;
                    cardSprite.unShowShadow();
                }
            }

        }

        /// <summary> 
        /// 点击此牌（下移） 
        /// </summary>  
        private void OnClick()
        {
            if (enabled)
            {
                // Clearing the shared drag list keeps a click from also being applied as a slide
                // selection.
                isClick = true;
                isShadow = false;
                roomPanel.cardCheckedList.Clear();
                MyTools.PlaySound("Audio/sound/choose");
                isChecked = !isChecked;
                if (isChecked)
                {
                    store();
                    // The count is read after store has added this card. A count of 1 means this
                    // is the first selected card, and 2 means it is the second.
                    if (roomPanel.myPlayer.playCardList.Count == 1 && !roomPanel.myPlayer.isPlay)
                    {
                        roomPanel.addCardCheckTwain();
                    }

                    else if (roomPanel.myPlayer.playCardList.Count == 2)
                    {
                        roomPanel.addCardCheckedAi();
                    }
                }
                else
                {
                    restore();
                }
            }
        }
        /// <summary>
        /// 移动卡牌
        /// </summary>
        public void store()
        {
            // Raises the card by setting its local y to 20 and keeping x and z. Update calls store
            // only when isChecked is false, so a drag does not add the Card to playCardList twice.
            isChecked = true;
            roomPanel.myPlayer.playCardList.Add(cardSprite.card);
            Vector3 target = new Vector3(transform.localPosition.x, 20, transform.localPosition.z);
            transform.localPosition = target;
        }

        /// <summary>
        /// 回复卡牌
        /// </summary>
        public void restore()
        {
            // Lowers the card back to local y 0. List.Remove does nothing if the Card is not in
            // playCardList.
            isChecked = false;
            roomPanel.myPlayer.playCardList.Remove(cardSprite.card);
            Vector3 target = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
            transform.localPosition = target;
        }

        void Update()
        {
            if (!isClick)
            {
                if (isFirstTouch == false)
                {
                    // A new press records the drag origin and resets the entry state.
                    if (Input.GetMouseButtonDown(0))
                    {
                        isMouseDown = true;
                        isTouchEnter = false;
                        oldMousePosition = Input.mousePosition;
                    }
                    if (Input.GetMouseButtonUp(0))
                    {
                        isMouseDown = false;
                        // Clearing the shared list after slideCheckedCardAi keeps other shadowed
                        // cards that update in the same frame from making the call again.
                        if (isShadow && roomPanel.cardCheckedList.Count > 0)
                        {
                            roomPanel.slideCheckedCardAi();
                            roomPanel.cardCheckedList.Clear();
                        }
                        // Each shadowed card flips: an unselected card is stored and a selected
                        // one is restored.
                        if (isShadow)
                        {
                            isShadow = false;
                            cardSprite.unShowShadow();
                            if (!isChecked)
                            {
                                store();
                            }
                            else
                            {
                                restore();
                            }
                        }
                    }
                    if (isMouseDown)
                    {
                        // Refreshed every frame so touchExit can compare it with the entry point.
                        curMousePosition = Input.mousePosition;
                        Ray ray = UICamera.currentCamera.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hits;

                        // The hit is matched by transform name, so each card GameObject needs a
                        // distinct name. The ray is limited to 100 units.
                        if (Physics.Raycast(ray, out hits, 100) && hits.collider.transform.name == transform.name)
                        {
                            Debug.Log("hits.collider.transform.name=" + hits.collider.transform.name);
                            // isTouchEnter makes touchEnter and addCardCheckedList run once per
                            // entry, not once per frame.
                            if (isTouchEnter == false)
                            {
                                isTouchEnter = true;
                                touchEnter();
                                roomPanel.addCardCheckedList(this);
                            }
                        }
                        else
                        {
                            // The first frame the ray misses this card after an entry counts as
                            // leaving it.
                            if (isTouchEnter)
                            {
                                isTouchEnter = false;
                                touchExit();
                            }
                        }
                    }
                }
            }
            else
            {
                isClick = false;
            }
        }
    }
}
