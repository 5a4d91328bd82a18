using UnityEngine;

// 声音管理器（单例）：音效播一次，背景音乐循环
public class SoundManage : MonoBehaviour
{
    public static SoundManage Instance;
    [SerializeField] private AudioSource soundSource;//音效
    [SerializeField] private AudioSource bgmSource;//背景音乐

    private void Awake()
    {
        Instance = this;
    }
    public void PlaySoundEffect(string name)
    {
        soundSource.clip = Resources.Load<AudioClip>(name);
        soundSource.loop = false;
        soundSource.Play();
    }
    public void PlayBgm(string name)
    {
        bgmSource.clip = Resources.Load<AudioClip>(name);
        bgmSource.loop = true;
        bgmSource.Play();
    }
}
