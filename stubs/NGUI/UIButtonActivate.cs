// Stand-in for NGUI's UIButtonActivate: a tap sets the target's active state (not the real NGUI).
using UnityEngine;

public class UIButtonActivate : MonoBehaviour
{
    public GameObject target;
    public bool state = true;

    void OnClick()
    {
        if (target != null) NGUITools.SetActive(target, state);
    }
}
