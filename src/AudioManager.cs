using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    private AudioSource bgmSource;
    private AudioSource seSource;

    void Awake()
    {
        bgmSource = gameObject.AddComponent<AudioSource>();
        bgmSource.loop = true;
        seSource = gameObject.AddComponent<AudioSource>();
    }

    public void PlayBGM(string name)
    {
        bgmSource.Stop();
        bgmSource.clip = Resources.Load<AudioClip>("Audio/" + name);
        bgmSource.Play();
    }

    public void StopBGM()
    {
        bgmSource.Stop();
    }

    public void PlaySE(string name)
    {
        seSource.PlayOneShot(Resources.Load<AudioClip>("Audio/" + name));
    }
}
