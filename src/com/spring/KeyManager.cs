/*
 * Records which of eight mapped keys are held on each physics step. FixedUpdate advances a step
 * counter and drops cache entries that have left the window. It then adds a KeyDownTime for each
 * held key to skillKeyCache and, for the four direction keys, also to moveKeyCache. The key map is
 * filled in Start, so nothing can be recorded before Start has run.
 */
using com.spring;
using UnityEngine;
using System.Collections;
using com.spring.units;
using System.Collections.Generic;

namespace com.spring
{
    public class KeyManager : MonoBehaviour
    {
        /// <summary>
        /// Maps each action to a key: W, S, A and D for the directions and U, I, J and K for
        /// actions A to D. Adding the same action twice would throw.
        /// </summary>
        private Dictionary<PlayerKeyCode, KeyCode> playerDownKey = new Dictionary<PlayerKeyCode, KeyCode>();
        private ArrayList moveKeyCache = new ArrayList();
        private ArrayList skillKeyCache = new ArrayList();
        /// <summary>
        /// step counts FixedUpdate calls and is the time stamp stored in each KeyDownTime.
        /// </summary>
        private int step = 0;
        void Start()
        {
            playerDownKey.Add(PlayerKeyCode.Up, KeyCode.W);
            playerDownKey.Add(PlayerKeyCode.Down, KeyCode.S);
            playerDownKey.Add(PlayerKeyCode.Left, KeyCode.A);
            playerDownKey.Add(PlayerKeyCode.Right, KeyCode.D);

            playerDownKey.Add(PlayerKeyCode.A, KeyCode.U);
            playerDownKey.Add(PlayerKeyCode.B, KeyCode.I);
            playerDownKey.Add(PlayerKeyCode.C, KeyCode.J);
            playerDownKey.Add(PlayerKeyCode.D, KeyCode.K);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void FixedUpdate()
        {
            step++;
            // Drops entries whose step is at or before the current step - 60. At step 100, for example,
            // entries from step 40 and earlier go, so each cache holds the last 60 steps.
            clearKeyCache(step - 60);
            // Input.anyKey lets steps with no key held skip the eight GetKey lookups.
            if (Input.anyKey)
            {
                foreach (PlayerKeyCode pk in playerDownKey.Keys)
                {
                    // GetKey is true on every step the key stays held, so a key held for ten steps
                    // adds ten entries, one per step.
                    if (Input.GetKey(playerDownKey[pk]))
                    {
                        Debug.Log(step + "keyCode=" + pk);
                        KeyDownTime ktd = new KeyDownTime(step, pk);
                        skillKeyCache.Add(ktd);
                         if (pk == PlayerKeyCode.Up || pk == PlayerKeyCode.Down || pk == PlayerKeyCode.Left || pk == PlayerKeyCode.Right)
                        {
                            // The same KeyDownTime object goes into both caches, and clearKeyCache
                            // removes it from each by its step alone.
                            moveKeyCache.Add(ktd);
                        }
                    }
                }

            }
        }

        void Awake()
        {

        }

        private void clearKeyCache(int upToStep)
        {
            // Walking from the end keeps the indices not yet visited valid while items are
            // removed.
            for (int i = moveKeyCache.Count - 1; i >= 0; i--)
            {
                KeyDownTime ktd = (KeyDownTime)moveKeyCache[i];
                if (ktd.step <= upToStep)
                {
                    moveKeyCache.Remove(ktd);
                }
            }
            for (int i = skillKeyCache.Count - 1; i >= 0; i--)
            {
                KeyDownTime ktd = (KeyDownTime)skillKeyCache[i];
                if (ktd.step <= upToStep)
                {
                    skillKeyCache.Remove(ktd);
                }
            }
        }

    }
    /// <summary>
    /// Pairs a step number with the action whose key was held on that step.
    /// </summary>
    class KeyDownTime
    {
        public int step;
        public PlayerKeyCode keyCode;
        public KeyDownTime(int t, PlayerKeyCode k)
        {
            step = t;
            keyCode = k;
        }
    }

}
