/*
 * Plays an explosion animation, then a shockwave, and destroys its own GameObject once the
 * shockwave stops playing or the component is disabled.
 */
using UnityEngine;
using garnotix.units;

public class BombEffect : MonoBehaviour
{
    public UISpriteAnimation bombAnimation;//爆炸效果1

    public UISpriteAnimation balstAnimation;//冲击波

    public void Init()
    {

        // A clear color hides the explosion sprite while its animation keeps running underneath.
        bombAnimation.GetComponent<UISprite>().color = Color.clear;
    }

    void Update()
    {
        if (!balstAnimation.isPlaying)
        {
            Destroy(gameObject);
        }
        if (!bombAnimation.isPlaying)
        {
            balstAnimation.gameObject.SetActive(true);
            bombAnimation.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        Destroy(gameObject);
    }

}
