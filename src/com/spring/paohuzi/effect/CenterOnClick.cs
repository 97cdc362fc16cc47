/*
 * Keeps a centered scroll view and a list of toggles in step, with toggleList[j] standing for
 * transformList[j]. Finishing a drag switches on the toggle of the centered child, and switching a
 * toggle on centers its child.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.spring.paohuzi.effect
{
    public class CenterOnClick : MonoBehaviour
    {
        public UICenterOnChild center;
        public List<UIToggle> toggleList;
        public List<Transform> transformList;
        public UIScrollView mScrollView;


        void OnEnable()
        {
            mScrollView.onDragFinished = OnDragFinished;
            if (toggleList.Count > 0)
            {
                foreach (UIToggle toggle in toggleList)
                {
                    // Handlers are added on every enable and never removed; the enabled check in
                    // OnChange makes them do nothing while the component is off.
                    EventDelegate.Add(toggle.onChange, OnChange);
                }
            }
        }

        void OnDragFinished()
        {
            center.Recenter();
            // The loop runs over toggleList, so transformList needs at least as many entries.
            for (int j = 0; j < toggleList.Count; j++)
            {
                Transform childTransform = transformList[j];
                if (center.centeredObject == childTransform.gameObject)
                {
                    UIToggle toggle = toggleList[j];
                    toggle.value = true;
                }
            }
        }

        void OnChange()
        {
            if (this.enabled)
            {
                for (int j = 0; j < toggleList.Count; j++)
                {
                    UIToggle toggle = toggleList[j];
                    Transform childTransform = transformList[j];
                    // Each toggle that is on calls CenterOn for its own child.
                    if (toggle.value == true)
                    {
                        center.CenterOn(childTransform);
                    }
                }
            }
        }
    }
}
