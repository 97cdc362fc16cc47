/*
 * Fits a UI root to the screen once in Awake, relative to a design size of 1280x720. It takes the
 * width ratio sw and the height ratio sh, picks a scale for mainPanel according to scaleStyle, and
 * moves edge-anchored objects to the screen edges in the panel's scaled units. It then stretches
 * the x positions in positionScaleList, applies the scale, and in fill mode enlarges the
 * backgrounds. The public helpers read sw and sh, so they give meaningful results only after Awake
 * has run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.spring.paohuzi
{
	public class LoginScale : MonoBehaviour
	{
		public enum ScaleStyle
		{
			fill,  /*固定一端，保持整体xy成比例*/
			width, /*固定高度，适应宽度*/
			height, /*固定宽度，适应高度*/
			full, /*充满全屏拉伸*/
			cut,/*保留最大*/
		}

        public ScaleStyle scaleStyle;
        
        public float designWidth = 1280;

        public float designHeight = 720;

        /// <summary>
        /// Backgrounds enlarged only in fill mode, when the chosen ratio is not exactly 1.
        /// </summary>
        public List<GameObject> bgList;

        public List<GameObject> leftScaleList;

        /// <summary>
        /// Objects whose x is stretched in proportion to the screen width.
        /// </summary>
        public List<GameObject> positionScaleList;

        /// <summary>
        /// Objects placed on the left screen edge; rightOffsetList does the same for the right
        /// edge.
        /// </summary>
        public List<GameObject> leftOffsetList;

        public List<GameObject> rightOffsetList;

        public GameObject mainPanel;

        public List<UIPanel> panelClippList;

        public GameObject startBg;

		private int  width;//设备宽度
		private int height;

		private float sw;//宽比例
		private float sh;//高比例

		private float sa;//上面两个比例的比值


		void Start ()
		{
            
		}

        void Awake()
        {
            // On the Windows player the window is set to the design size before the screen size is
            // read.
            if (Application.platform == RuntimePlatform.WindowsPlayer)
            {
                Screen.SetResolution((int)designWidth, (int)designHeight, false);
            }
            //设备的宽高
            width = Screen.width;
            height = Screen.height;

            //身高比例
            sw = width / designWidth;
            // E.g. 2340x1080 gives sw ≈ 1.828 and sh = 1.5.
            sh = height / designHeight;

            //必须赋值为一个GameObject，否则放大缩小的整个程序就是一个控件
            if (!mainPanel)
            {
                // Without a mainPanel the component's own object is scaled.
                mainPanel = gameObject;
            }

            Vector3 scale = mainPanel.transform.localScale;

            float bgScale = 1;
            switch (scaleStyle)
            {
                case ScaleStyle.fill: //原比例（相对高固定）
                    // Uses the smaller ratio so the whole design fits. Backgrounds get the same
                    // ratio, inverted when below 1: 1024x768 gives sw 0.8 and sh ≈ 1.067, so scale
                    // ×0.8 and bgScale 1.25.
                    scale *= Mathf.Min(sw, sh);
                    bgScale = Mathf.Min(sw, sh);
                    if (bgScale < 1)
                    {
                        bgScale = 1 / bgScale;
                    }
                    break;
                case ScaleStyle.width: //（按width进行放大或缩小）
                    scale *= sw;
                    break;
                case ScaleStyle.height:
                    scale *= sh;
                    break;
                case ScaleStyle.full:
                    // Stretches x and y independently and sets z to 1 instead of scaling it.
                    scale = new Vector3(scale.x * sw, scale.y * sh, 1);
                    break;
                case ScaleStyle.cut:
                    scale *= Mathf.Max(sw, sh);
                    break;
            }

            if (leftOffsetList.Count > 0)
            {
                for (int i = 0; i < leftOffsetList.Count; i++)
                {
                    GameObject lef = leftOffsetList[i];

                    // Half the screen width in panel-local units, using the scale computed above,
                    // which mainPanel receives below. E.g. width 2340 and scale.x 1.5 give x =
                    // -780.
                    lef.transform.localPosition = new Vector3(-width / (2 * scale.x), lef.transform.localPosition.y, lef.transform.localPosition.z);
                }
            }

            if (rightOffsetList.Count > 0)
            {
                for (int i = 0; i < rightOffsetList.Count; i++)
                {
                    GameObject go = rightOffsetList[i];

                    go.transform.localPosition = new Vector3(width / (2 * scale.x), go.transform.localPosition.y, go.transform.localPosition.z);
                }
            }

            if (positionScaleList.Count > 0)
            {
                for (int i = 0; i < positionScaleList.Count; i++)
                {
                    GameObject go = positionScaleList[i];

                    // Keeps the x position at the same fraction of the screen width: x 400 at
                    // width 2340 and scale 1.5 becomes 400 / 1280 * 2340 / 1.5 = 487.5.
                    go.transform.localPosition = new Vector3(go.transform.localPosition.x / designWidth * width / scale.x, go.transform.localPosition.y, go.transform.localPosition.z);
                }
            }

            mainPanel.transform.localScale = scale;
            // All styles except fill leave bgScale at 1, so they never touch the backgrounds.
            if (bgScale != 1)
            {
                //放大或缩小背景
                for (int i = 0; i < bgList.Count; i++)
                {
                    bgList[i].transform.localScale = bgList[i].transform.localScale * bgScale;
                }

            }


        }

        /// <summary>
        /// 固定高度按比例放大与缩小
        /// </summary>
        private void autoScale()
        {
            Vector3 mainPanelScale = mainPanel.transform.localScale;
            mainPanelScale.x = sw;

            mainPanelScale.y = sw;
            mainPanelScale.z = sw;
            
            mainPanel.transform.localScale = mainPanelScale;
        }

        /// <summary>
        /// 按全屏拉伸（变形）
        /// </summary>
        /// <param name="go"></param>
        public void autoWightScale(GameObject go)
        {
            Vector3 goScale = go.transform.localScale;
            // Widens x by the aspect ratio change, e.g. 1.828 / 1.5 ≈ 1.219 for 2340x1080.
            goScale.x = sw / sh;
            go.transform.localScale = goScale;
        }

        /// <summary>
        /// 对齐左右边界
        /// </summary>
        /// <param name="go"></param>
        /// <param name="left">Left为true,Right则为false</param>
        public void leftAlign(GameObject go, bool left)
        {
            Vector3 rightLocalPosition = go.transform.localPosition;

            if (left)
            {
                // With sw / sh ≈ 1.219, the left position is 576 * (1 - 1.219) / 2 ≈ -63.1 and the
                // right one is +63.1. When the aspect matches the design, both are 0.
                rightLocalPosition.x = 576 * (1 - sw / sh) / 2;
            }
            else
            {
                rightLocalPosition.x = 576 * (sw / sh - 1) / 2;
            }
            go.transform.localPosition = rightLocalPosition;
        }

        public void leftOffset(GameObject go, bool left)
        {
            Vector3 rightLocalPosition = go.transform.localPosition;

            if (left)
            {
                // The same offset as leftAlign divided by 6 instead of 2, ≈ ±21.0 for sw / sh ≈
                // 1.219.
                rightLocalPosition.x = 576 * (1 - sw / sh) / 6;
            }
            else
            {
                rightLocalPosition.x = 576 * (sw / sh - 1) / 6;
            }
            go.transform.localPosition = rightLocalPosition;
        }

        /// <summary>
        /// 修正剪裁
        /// </summary>
        /// <param name="panel"></param>
        public void scaleClipp(UIPanel panel)
        {

            Vector4 panelVec = panel.baseClipRegion;
            // The z component of baseClipRegion is the clip width, widened by the same aspect
            // ratio change.
            panelVec.z = panelVec.z * sw / sh;
            panel.baseClipRegion = panelVec;
        }

        private void scaleBg(GameObject bg)
        {
            float  bgWidth= width / 1024.0f;
            float bgHeight = height / 768.0f;

            Vector3 bgScale = bg.transform.localScale;
            bgScale.x = bgWidth / bgHeight;
            
            bg.transform.localScale = bgScale;
        }
	}
}
