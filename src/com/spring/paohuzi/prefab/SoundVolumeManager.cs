/*
 * Music on/off switch: OnEnable shows onOb while musicVolume is 0 and offOb while it is above 0.
 * OpenMax sets the volume to 1 and shows offOb, while CloseMin sets it to 0 and shows onOb.
 */
using com.spring.garnotix.units;
using UnityEngine;

namespace com.spring.paohuzi.prefab
{
    public class SoundVolumeManager : MonoBehaviour
    {
        public GameObject onOb;
        public GameObject offOb;
        private float curValue;

        private void OnEnable()
        {
            this.curValue = MyTools.musicVolume;
            this.onOb.SetActive( MyTools.musicVolume == 0);
            this.offOb.SetActive(MyTools.musicVolume > 0 );
        }


        void OpenMax()
        {
            MyTools.musicVolume = 1;
            this.offOb.SetActive(true);
            this.onOb.SetActive(false);
        }
        void CloseMin()
        {
            MyTools.musicVolume = 0f;
            this.offOb.SetActive(false);
            this.onOb.SetActive(true);
        }

    }
}
