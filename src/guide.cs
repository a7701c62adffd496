/*
 * Waits for the first left click, then plays the button sound and fades into the game scene; flag
 * blocks repeat clicks.
 */
using UnityEngine;

public class Guide : MonoBehaviour
{
    bool flag = true;

    void Start()
    {
    }
    
    void Update()
    {
        crickController();
    }
    
    //クリックでゲーム開始
    void crickController()
    {
        if (Input.GetMouseButtonDown(0) && flag)
        {
            flag = !flag;
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("button");
            FadeManager.Instance.LoadLevel("game", 0.2f, 0.2f);
        }
    }
}
