using System.Collections;
using UnityEngine;

public class FadeManager : MonoBehaviour
{
    private static FadeManager instance;

    // どのシーンにも居て、シーンを跨いで残る
    public static FadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject obj = new GameObject("FadeManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<FadeManager>();
            }
            return instance;
        }
    }

    private bool isFading = false;

    public void LoadLevel(string scene, float fadeOutTime, float fadeInTime)
    {
        if (!isFading)
        {
            StartCoroutine(TransScene(scene, fadeOutTime, fadeInTime));
        }
    }

    // The black overlay itself is drawn by the renderer; here the fade is its time.
    IEnumerator TransScene(string scene, float fadeOutTime, float fadeInTime)
    {
        isFading = true;

        for (float time = 0; time < fadeOutTime; time += Time.deltaTime)
        {
            yield return null;
        }

        Application.LoadLevel(scene);

        for (float time = 0; time < fadeInTime; time += Time.deltaTime)
        {
            yield return null;
        }

        isFading = false;
    }
}
