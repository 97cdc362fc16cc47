/*
 * Plays the listed particle systems when the object is enabled. Update counts frames and
 * deactivates the object after duration + 1 frames. OnDisable then destroys it, so however the
 * object gets disabled, it is removed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.spring.paohuzi.effect
{
    public class TimingClose : MonoBehaviour
    {
        private int times = 0;
        public int duration = 100;

        public List<ParticleSystem> plList = new List<ParticleSystem>();
        void OnEnable()
        {
            times = 0;
            foreach (ParticleSystem m in plList)
            {
                m.Play();
            }
        }
        void Update()
        {
            if (++times > duration)
            {
                times = 0;
                this.gameObject.SetActive(false);
            }
        }
        void OnDisable()
        {
            Destroy(this.gameObject);
        }
    }
}
