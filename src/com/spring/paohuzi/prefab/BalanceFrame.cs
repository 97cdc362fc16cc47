/*
 * Fills one player's row on a result screen with name, score, card count, head image and optional
 * stats, and shows or hides a money panel. setInit formats its own text for a fixed set of labels,
 * while setInit2 takes preformatted strings and skips every label the prefab leaves unassigned, so
 * it also suits frames that carry only some of the fields.
 */
namespace com.spring.paohuzi.prefab
{
    using com.spring.paohuzi.effect;
    using UnityEngine;

    public class BalanceFrame : MonoBehaviour
    {
        public UILabel cardNumbleLabel;
        public UILabel curScoreLabel;
        public UITexture headTexture;
        public UILabel LabelLv;
        public UILabel LabelMoney;
        public UILabel LabelName;
        public UILabel LabelReward;
        public UILabel maxBombLabel;
        public UILabel springLabel;
        public UILabel totalScoreLabel;
        public UILabel winOrLostLabel;
        private QLabelEffect qLabel;

        public void setAddMoney(string str)
        {
            this.LabelMoney.text = str;
            // Shows the panel that contains the money label; setInit2 hides it again.
            this.LabelMoney.transform.parent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Assumes LabelName, totalScoreLabel, cardNumbleLabel and headTexture are all assigned;
        /// the name label's QLabelEffect is looked up once and cached in qLabel.
        /// </summary>
        public void setInit(string name, string cardNumble, int score, Texture texture, bool isOff)
        {
            if (this.qLabel == null)
            {
                this.qLabel = this.LabelName.transform.GetComponent<QLabelEffect>();
            }
            this.qLabel.setEmojiText(name);
            // Only a positive score gets an explicit plus after the prefix, e.g. +5; a negative
            // score shows its own minus, e.g. -5, and 0 shows no sign.
            if (score < 0)
            {
                this.totalScoreLabel.text = "积分" + score;
            }
            else if (score == 0)
            {
                this.totalScoreLabel.text = "积分" + score;
            }
            else
            {
                this.totalScoreLabel.text = "积分+" + score;
            }
            // isOff appends an extra marker after the card count.
            if (isOff)
            {
                this.cardNumbleLabel.text = cardNumble + "张(全关)";
            }
            else
            {
                this.cardNumbleLabel.text = cardNumble + "张";
            }
            this.headTexture.mainTexture = texture;
        }

        public void setInit2(string name, string head, string maxSpring, string maxBomb, string winOrLost, string totalScore, int reward, string curScore, Texture mTex2D = null)
        {
            if (this.LabelMoney != null)
            {
                this.LabelMoney.transform.parent.gameObject.SetActive(false);
            }
            if (this.LabelName != null)
            {
                if (this.qLabel == null)
                {
                    this.qLabel = this.LabelName.transform.GetComponent<QLabelEffect>();
                }
                this.qLabel.setEmojiText(name);
            }
            if (this.springLabel != null)
            {
                this.springLabel.text = maxSpring;
            }
            if (this.totalScoreLabel != null)
            {
                this.totalScoreLabel.text = totalScore;
            }
            if (this.maxBombLabel != null)
            {
                this.maxBombLabel.text = maxBomb;
            }
            if (this.winOrLostLabel != null)
            {
                this.winOrLostLabel.text = winOrLost;
            }
            if (this.curScoreLabel != null)
            {
                this.curScoreLabel.text = curScore;
            }
            if (this.LabelReward != null)
            {
                // The reward number is shown as plain decimal text.
                this.LabelReward.text = reward + string.Empty;
            }
            if (this.headTexture != null)
            {
                // Without a passed texture, the default head texture is loaded from Resources.
                if (mTex2D != null)
                {
                    this.headTexture.mainTexture = mTex2D;
                }
                else
                {
                    this.headTexture.mainTexture = Resources.Load("Textures/head/touxiang") as Texture;
                }
            }
        }
    }
}
