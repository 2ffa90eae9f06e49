/*
 * Plays looping background music from Resources/Sound/bgm, which starts once the object runs
 * Start. It also plays sound effects by name. Each effect gets its own AudioSource on first use,
 * kept in a dictionary so later plays of that name reuse it. StopAudio only keeps new effects from
 * starting and does not stop ones already playing. BGMPause and BGMReplay need Start to have run
 * first, since bgm is only set there.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 音效和背景音乐管理
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;
    //音效开关
    public bool StopAudio = false;
    //背景音乐开关
    public bool BgmPause = false;
    private AudioSource bgm;
    private Dictionary<string, AudioSource> sounds = new Dictionary<string, AudioSource>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        bgm = gameObject.AddComponent<AudioSource>();
        bgm.clip = Resources.Load<AudioClip>("Sound/bgm");
        bgm.loop = true;
        bgm.Play();
    }

    public void SoundPlay(string name, float volume = 1, bool loop = false)
    {
        if (StopAudio)
        {
            return;
        }
        AudioSource source;
        if (!sounds.TryGetValue(name, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("Sound/" + name);
            sounds.Add(name, source);
        }
        // Volume and loop are set again on every call, so the latest call for a name decides them.
        source.volume = volume;
        source.loop = loop;
        source.Play();
    }

    public void SoundStop(string name)
    {
        AudioSource source;
        if (sounds.TryGetValue(name, out source))
        {
            source.Stop();
        }
    }

    public void BGMPause()
    {
        bgm.Pause();
    }

    public void BGMReplay()
    {
        bgm.UnPause();
    }
}
