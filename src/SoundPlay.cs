/*
 * Plays one clip on an AudioSource that survives scene loads, and hands itself back to MusicMngr
 * once playback has ended.
 */
using UnityEngine;

public class SoundPlay : MonoBehaviour
{

    private AudioSource mAudio;
    void Awake()
    {
        mAudio = gameObject.GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }

    public void Play(AudioClip clip, bool isLoop, float volume = 1f)
    {
        if (clip == null)
        {
            Debuger.Log("@SoundPlay, clip null!");
            ObjDestroy();
            return;
        }

        mAudio.clip = clip;
        mAudio.loop = isLoop;
        // When MusicMngr reports sound off, the clip still plays but at volume 0, so Update's
        // isPlaying check ends it as usual.
        if (!MusicMngr.Instance().isPlayingSound)
        {
            mAudio.volume = 0f;
        }
        else
        {
            mAudio.volume = volume;
        }
        mAudio.Play();
    }

    void Update()
    {
        if (mAudio.mute)
        {
            mAudio.mute = false;
        }

        // A looping clip keeps playing, so it is removed only by an explicit ObjDestroy.
        if (!mAudio.isPlaying)
        {
            ObjDestroy();
        }
    }

    public void ObjDestroy()
    {
        mAudio.Stop();
        MusicMngr.Instance().DestroySound(this);
    }
}
