/*
 * Plays background music on the object's own AudioSource and short sound effects on pooled
 * SoundPlay objects. Effects are spawned from SoundPool and tracked in one of three lists (UI,
 * fish and boss, special). Once a list holds fifteen, the oldest entry's ObjDestroy is called
 * before a new one is added. Typed effects are also recorded by enum name in regualerSound so
 * StopSound can end them, and DestroySound takes a sound out of the lists and returns it to the
 * pool. The sound and music switches are read from SetMgr in Awake and written back through
 * SaveToggleDB when changed.
 */
using FrameWork;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏声音控制类
/// </summary>
public class MusicMngr : MonoBehaviour
{

    /// <summary>
    /// _instance is set either by CreateInstance or by the first Awake to run; isInstance records
    /// that setup has finished, so later calls skip the scene search.
    /// </summary>
    protected static MusicMngr _instance;
    protected static bool isInstance = false;
    /// <summary>
    /// Gets the singleton instance of this object
    /// </summary>
    public static MusicMngr Instance() { CreateInstance(); return _instance; }

    /// <summary>
    /// Outside play mode this returns without creating anything, so Instance() gives null there
    /// unless an instance already exists. Otherwise it reuses a MusicMngr found in the scene, or
    /// instantiates the UIMgr prefab for MUSICMNGR, and keeps the result alive across scene loads.
    /// </summary>
    private static void CreateInstance()
    {
        if (null != _instance) { isInstance = true; }
        if (!isInstance)
        {
            if (!Application.isPlaying)
            {
                return;
            }

            if (null == _instance)
            {
                _instance = UnityEngine.Object.FindObjectOfType(typeof(MusicMngr)) as MusicMngr;
                if (null == _instance)
                {
                    _instance = UnityEngine.Object.Instantiate(MonoSingleton<UIMgr>.Instance().GetPrefab(EN_UI_TYPE.MUSICMNGR)).GetComponent<MusicMngr>();
                }
            }
            UnityEngine.Object.DontDestroyOnLoad(_instance);
            isInstance = true;
        }
    }

    /// <summary>
    /// Caches the AudioSource used for background music, the SoundPlay prefab loaded from Resources
    /// and the saved sound and music switches; a second MusicMngr leaves _instance pointing at the
    /// first.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        mGameAudio = GetComponent<AudioSource>();
        mSoundUIList.Clear();
        mSoundFishList.Clear();
        mSoundSpecialList.Clear();
        mSoundPrefab = (Resources.Load("SoundPlay") as GameObject).transform;
        isPlayingSound = Singleton<SetMgr>.Instance().Get(Toggle.Sound);
        isPlayingBGM = Singleton<SetMgr>.Instance().Get(Toggle.Music);
    }

	private Transform mSoundPrefab;
	private AudioSource mGameAudio;
    private EN_MUSIC_TYPE mlLastBGM = EN_MUSIC_TYPE.NONE;
    public bool isPlayingSound;//音效是否开启
    public bool isPlayingBGM;//bgm效果是否开启

    /// <summary>
    /// Sixteen cash-room voice clips that PlayRandomWordsByFish picks at random.
    /// </summary>
    private EN_MUSIC_TYPE[] mCashSoundClip = new EN_MUSIC_TYPE[]
    {
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_0,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_1,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_2,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_3,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_4,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_5,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_6,
        EN_MUSIC_TYPE.CASH_MUSIC_CHILD_7,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_0,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_1,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_2,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_3,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_4,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_5,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_6,
        EN_MUSIC_TYPE.CASH_MUSIC_OLD_7
    };

    /// <summary>
    /// Twenty-five fish lines followed by eight boss speech and swim clips; PlayRandomWordsByFish
    /// draws only from the first twenty-four.
    /// </summary>
    private EN_MUSIC_TYPE[] mGameSoundClip = new EN_MUSIC_TYPE[]
    {
		EN_MUSIC_TYPE.MUSIC_001_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_002_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_003_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_004_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_005_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_006_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_007_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_008_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_009_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_010_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_011_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_012_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_013_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_014_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_015_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_016_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_017_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_018_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_019_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_020_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_021_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_022_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_023_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_024_FISH_SPECH,
		EN_MUSIC_TYPE.MUSIC_025_FISH_SPECH,

		EN_MUSIC_TYPE.MUSIC_026_BOSSLANBIRD_SPECH,
		EN_MUSIC_TYPE.MUSIC_027_BOSSHAILANG_SPECH,
		EN_MUSIC_TYPE.MUSIC_028_BOSSNUYU_SPECH,
		EN_MUSIC_TYPE.MUSIC_029_BOSSDRAGON_SPECH,
		EN_MUSIC_TYPE.MUSIC_030_BOSSLANBIRD_SWIM,
		EN_MUSIC_TYPE.MUSIC_031_BOSSHAILANG_SWIM,
		EN_MUSIC_TYPE.MUSIC_032_BOSSNUYU_SWIM,
		EN_MUSIC_TYPE.MUSIC_033_BOSSDRAGON_SWIM
    };

    /// <summary>
    /// PlayRandomWordsByNmw and PlayRandomWordsByMry pick entries by position, so inserting or
    /// reordering entries changes which clips those methods play.
    /// </summary>
    private EN_MUSIC_TYPE[] mGameBossSoundClip = new EN_MUSIC_TYPE[]
    {
        EN_MUSIC_TYPE.MUSIC_001_NMW_SKILL,
        EN_MUSIC_TYPE.MUSIC_002_NMW_SKILL,
        EN_MUSIC_TYPE.MUSIC_003_NMW_SKILL,
        EN_MUSIC_TYPE.MUSIC_004_NMW_DROP,
        EN_MUSIC_TYPE.MUSIC_005_NMW_DEATH,
        EN_MUSIC_TYPE.MUSIC_006_NMW_DEFEAT,
        EN_MUSIC_TYPE.MUSIC_007_FISH_SPECH,
        EN_MUSIC_TYPE.MUSIC_008_NMW_SPECH,
        EN_MUSIC_TYPE.MUSIC_009_NMW_SPECH,
        EN_MUSIC_TYPE.MUSIC_010_NMW_SPECH,
        EN_MUSIC_TYPE.MUSIC_011_NMW_SPECH,
        EN_MUSIC_TYPE.MUSIC_012_NMW_SPECH,
        EN_MUSIC_TYPE.MUSIC_013_NMW_SPECH,

        EN_MUSIC_TYPE.MUSIC_014_MRY_SPECH,
        EN_MUSIC_TYPE.MUSIC_015_MRY_SPECH,
        EN_MUSIC_TYPE.MUSIC_016_MRY_SPECH,
        EN_MUSIC_TYPE.MUSIC_017_MRY_SPECH,
        EN_MUSIC_TYPE.MUSIC_018_MRY_SPECH,
        EN_MUSIC_TYPE.MUSIC_019_MRY_SPECH
    };

    /// <summary>
    /// Active effects per category: PlayUISound and Play feed the UI and special lists, while
    /// PlayFishGameSound and PlayBossGameSound share the fish list.
    /// </summary>
    private List<SoundPlay> mSoundUIList = new List<SoundPlay>();
    private List<SoundPlay> mSoundFishList = new List<SoundPlay>();
    private List<SoundPlay> mSoundSpecialList = new List<SoundPlay>();

    /// <summary>
    /// Maps an EN_MUSIC_TYPE name to every recorded sound of that type so StopSound can end them;
    /// sounds started through Play(string) are never recorded here.
    /// </summary>
    public Dictionary<string, List<SoundPlay>> regualerSound = new Dictionary<string, List<SoundPlay>>();

    /// <summary>
    /// 添加到音乐记录
    /// </summary>
    /// <param name="soundType"></param>
    /// <param name="sound"></param>
    /// <param name="isLoop"></param>
    private void AddIntoMusicDic(string soundType, SoundPlay sound, bool isLoop = false)
    {
        if (!regualerSound.ContainsKey(soundType))
        {
            regualerSound[soundType] = new List<SoundPlay>();
        }

        if (isLoop)
        {
            //如果当前有，且需要循环的音乐，则删除上一个。
            if (regualerSound[soundType] != null)
            {
                StopSound(soundType);
            }
        }
        regualerSound[soundType].Add(sound);
    }

    //保存声音开启时间
    private void SaveToggleDB(Toggle togglekey, bool toggle)
    {
        Singleton<SetMgr>.Instance().SaveToggleDB(togglekey, toggle);
    }

    /// <summary>
    /// 发射子弹时说出话
    /// </summary>
    /// <param name="fishType"></param>
    public void PlayRandomWordsByFish(FishType fishType)
    {
        //播放音效
        if (!isPlayingSound) return;

        // Fish whose FishExpMin is below 10 stay silent. Random.Range with int bounds excludes the
        // upper bound, so the cash room (RoomId 1100) picks an index from 0 to 14 and other rooms
        // pick from 0 to 23.
        if (TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)fishType,1].FishExpMin < 10)
            return;

        if(GameMgr.Instance().RoomId == 1100)
        {
            PlayFishGameSound(mCashSoundClip[UnityEngine.Random.Range(0, 15)]);

        }
        else
        {
            PlayFishGameSound(mGameSoundClip[UnityEngine.Random.Range(0, 24)]);

        }
    }

    /// <summary>
    /// 鱼死亡时的语音
    /// </summary>
    /// <param name="fishType"></param>
    public void PlayAllKindsOfDieFish(FishType fishType)
    {
        if (!isPlayingSound) return;
        if ((int)fishType >= 1 && (int)fishType <= 9)
        {
            PlayUISound(EN_MUSIC_TYPE.MUSIC_006_GOLDLITTLE);
        }
        else if ((int)fishType >= 10 && (int)fishType <= 18)
        {
            PlayUISound(EN_MUSIC_TYPE.MUSIC_007_GOLDMUCH);
        }
        else if ((int)fishType >= 21 && (int)fishType <= 24)
        {
            PlayUISound(EN_MUSIC_TYPE.MUSIC_007_GOLDMUCH);
        }
        else if ((int)fishType >= 61 && (int)fishType <= 62)
        {
            PlayUISound(EN_MUSIC_TYPE.MUSIC_007_GOLDMUCH);
        }
        else if ((int)fishType >= 25 && (int)fishType <= 51)
        {
            PlayUISound(EN_MUSIC_TYPE.MUSIC_007_GOLDMUCH);
        }
    }

    /// <summary>
    /// 法海发射子弹时，语言
    /// </summary>
    public void PlayRandomWordsByNmw()
    {
        // Range(8, 10) yields index 8 or 9, that is MUSIC_009_NMW_SPECH or MUSIC_010_NMW_SPECH;
        // the sound switch is checked inside PlayBossGameSound.
        PlayBossGameSound(mGameBossSoundClip[UnityEngine.Random.Range(8, 10)]);
    }

    /// <summary>
    /// 珠穆拉玛发射子弹时，语言
    /// </summary>
    public void PlayRandomWordsByMry()
    {
        // Range(13, 15) yields index 13 or 14, that is MUSIC_014_MRY_SPECH or MUSIC_015_MRY_SPECH.
        PlayBossGameSound(mGameBossSoundClip[UnityEngine.Random.Range(13, 15)]);
    }

    /// <summary>
    /// 捕捉鱼时，语言
    /// </summary>
    /// <param name="fishType"></param>
    public void PlayFishCaught(FishType fishType)
    {
        if (!isPlayingSound) return;
        FishTemplate fishTemplate = TemplateMgr<FishTemplateMgr, FishTemplate>.Dic[(int)fishType,1];
        int exp = fishTemplate.FishExpMin;

        // The cash room uses fixed exp bands: 1 to 9 is small, 10 to 18 middle, and 20 and up big,
        // so an exp of 19 or 0 plays nothing. Other rooms always play one clip: below 10 small,
        // below 200 middle, otherwise big, so 150 gives middle and 250 gives big.
        if (GameMgr.Instance().RoomId == 1100)
        {
            if (exp <= 9 && exp >= 1)
            {
                PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_SMALLFISHCAUGHT);
            }
            else if (exp <= 18 && exp >= 10)
            {
                PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_MIDDLEFISHCAUGHT);
            }
            else if (exp >= 20)
            {
                PlayUISound(EN_MUSIC_TYPE.CASH_MUSIC_BIGFISHCAUGHT);
            }
        }
        else
        {
            if (fishTemplate.FishExpMin < 10)
            {
                PlayUISound(EN_MUSIC_TYPE.MUSIC_025_SMALLFISHCAUGHT);
            }
            else if (fishTemplate.FishExpMin < 200)
            {
                PlayUISound(EN_MUSIC_TYPE.MUSIC_026_MIDDLEFISHCAUGHT);
            }
            else
            {
                PlayUISound(EN_MUSIC_TYPE.MUSIC_027_BIGFISHCAUGHT);
            }
        }
    }

	/// <summary>
	/// Play the specified music and isLoop.
	/// </summary>
	/// <param name="music">音效枚举类型名称.</param>
	/// <param name="isLoop">是否循环.</param>
	public void Play(string music, bool isLoop = false)
	{
        if (!isPlayingSound)
            return;
        if (string.IsNullOrEmpty(music))
        {
			return;
		}
        // Once fifteen special sounds are active, ObjDestroy is called on the oldest before a new
        // one is spawned.
        if (mSoundSpecialList.Count >= 15)
        {
            mSoundSpecialList[0].ObjDestroy();
        }

        SoundPlay sound = (PoolManager.Pools["SoundPool"].Spawn(mSoundPrefab)).gameObject.GetComponent<SoundPlay>();
        sound.Play(ResLoadManager<EN_MUSIC_TYPE, AudioClip>.Create(music), isLoop);
        mSoundSpecialList.Insert(mSoundSpecialList.Count, sound);
	}


    /// <summary>
    /// Play the musicType and isLoop.
    /// </summary>
    /// <param name="type">Music枚举类型.</param>
    /// <param name="isLoop">是否循环.</param>
    public void PlayUISound(EN_MUSIC_TYPE type, bool isLoop = false)
    {
        if (!isPlayingSound)
            return;
        if (type == EN_MUSIC_TYPE.NONE)
        {
            return;
        }

        // Both caps are checked because the type, tested below, decides which list the new sound
        // joins.
        if (mSoundUIList.Count >= 15)
        {
            mSoundUIList[0].ObjDestroy();
        }
        if (mSoundSpecialList.Count >= 15)
        {
            mSoundSpecialList[0].ObjDestroy();
        }

        float playVolume = 1;
        // Net and turret sounds play at half volume.
        if (type == EN_MUSIC_TYPE.MUSIC_015_NORMALNET || type == EN_MUSIC_TYPE.MUSIC_016_VIPNET || type == EN_MUSIC_TYPE.MUSIC_012_PAOTAINORMAL)
            playVolume = 0.5f;
        SoundPlay sound = (PoolManager.Pools["SoundPool"].Spawn(mSoundPrefab)).gameObject.GetComponent<SoundPlay>();
        sound.Play(ResLoadManager<EN_MUSIC_TYPE, AudioClip>.Create(type), isLoop, playVolume);
        // These six types join the special list, so the UI list's cap never ends them; every other
        // type joins the UI list.
        if (type == EN_MUSIC_TYPE.MUSIC_029_BOSSCOMING || type == EN_MUSIC_TYPE.MUSIC_008_GOLDEXPLORE
            || type == EN_MUSIC_TYPE.MUSIC_030_PLAYERENGER || type == EN_MUSIC_TYPE.MUSIC_031_PROPSUODING
            || type == EN_MUSIC_TYPE.MUSIC_009_CHANGESCENE || type == EN_MUSIC_TYPE.MUSIC_AWARDANIMATION_RAISERPOWER)
        {
            mSoundSpecialList.Insert(mSoundSpecialList.Count, sound);
        }
        else
        {
            mSoundUIList.Insert(mSoundUIList.Count, sound);
        }
        //做记录
        AddIntoMusicDic(type.ToString(), sound, isLoop);
    }

    public void StopSound(EN_MUSIC_TYPE soundType)
    {
        StopSound(soundType.ToString());
    }

    /// <summary>
    /// An unknown key gets an empty list, so stopping a type that was never played only adds an
    /// empty entry.
    /// </summary>
    public void StopSound(string soundType)
    {
        if (!regualerSound.ContainsKey(soundType))
        {
            regualerSound[soundType] = new List<SoundPlay>();
        }
        List<SoundPlay> soundList = regualerSound[soundType];
        // ObjDestroy is called on each live entry and the list is then cleared, so the record no
        // longer refers to those sounds.
        for (int i = 0; i < soundList.Count; i++)
        {
            if (soundList[i] != null)
            {
                soundList[i].ObjDestroy();
            }
        }
        soundList.Clear();
    }

    /// <summary>
    /// 播放捕捉鱼时候的声音效果
    /// </summary>
    /// <param name="soundType"></param>
    /// <param name="isLoop"></param>
    public void PlayFishGameSound(EN_MUSIC_TYPE soundType, bool isLoop = false)
    {
        if (!isPlayingSound)
            return;
        if (soundType == EN_MUSIC_TYPE.NONE)
        {
            return;
        }

        // Fish and boss effects share this list and its cap of fifteen.
        if (mSoundFishList.Count >= 15)
        {
            
            mSoundFishList[0].ObjDestroy();
        }

        SoundPlay sound = (PoolManager.Pools["SoundPool"].Spawn(mSoundPrefab)).gameObject.GetComponent<SoundPlay>();
        sound.Play(ResLoadManager<EN_MUSIC_TYPE, AudioClip>.Create(soundType), isLoop);
        mSoundFishList.Insert(mSoundFishList.Count, sound);
        //做记录
        AddIntoMusicDic(soundType.ToString(), sound, isLoop);
    }

    /// <summary>
    /// 播放Boss的声音效果
    /// </summary>
    /// <param name="soundType"></param>
    /// <param name="isLoop"></param>
    public void PlayBossGameSound(EN_MUSIC_TYPE soundType, bool isLoop = false)
    {
        if (!isPlayingSound)
            return;
        if (soundType == EN_MUSIC_TYPE.NONE)
        {
            return;
        }

        // This is the same list PlayFishGameSound uses, so boss and fish clips can end each
        // other's oldest entries.
        if (mSoundFishList.Count >= 15)
        {

            mSoundFishList[0].ObjDestroy();
        }

        SoundPlay sound = (PoolManager.Pools["SoundPool"].Spawn(mSoundPrefab)).gameObject.GetComponent<SoundPlay>();
        sound.Play(ResLoadManager<EN_MUSIC_TYPE, AudioClip>.Create(soundType), isLoop);
        mSoundFishList.Insert(mSoundFishList.Count, sound);
        //做记录
        AddIntoMusicDic(soundType.ToString(), sound, isLoop);
    }

    /// <summary>
    /// The background music type that last started successfully, or NONE before any has.
    /// </summary>
    public EN_MUSIC_TYPE PreBG
    {
        get
        {
            return mlLastBGM;
        }
    }
    /// <summary>
    /// Play the background music.
    /// </summary>
    /// <param name="typ">音乐类型.</param>
    /// <param name="isLoop">是否循环.</param>
    public void PlayBGM(EN_MUSIC_TYPE typ, bool isLoop = true)
    {
        if (typ == EN_MUSIC_TYPE.NONE)
        {
            return;
        }
        // Asking for the clip that is already set returns at once, so repeated calls do not
        // restart the track.
        if (mlLastBGM == typ)
        {
            return;
        }

        // The previous clip is released before the new one loads; if the new one fails to load,
        // mlLastBGM keeps its old value and nothing new plays.
        ResLoadManager<EN_MUSIC_TYPE, AudioClip>.Clear(mlLastBGM);

        AudioClip ball = ResLoadManager<EN_MUSIC_TYPE, AudioClip>.Create(typ);

        if (mGameAudio != null && ball != null)
        {
            if (mGameAudio.isPlaying) { mGameAudio.Stop(); }
            mGameAudio.loop = isLoop;
            mGameAudio.clip = ball;
            // When music is switched off the track still plays at volume 0, so SetMusicOnOff only
            // has to change the volume.
            mGameAudio.volume = isPlayingBGM ? 1 : 0;
            mGameAudio.Play();
            mlLastBGM = typ;
        }
        else
        {
            Debuger.Log("_playSound clip null!");
        }
    }

    public void StopBGM()
    {
        mGameAudio.Stop();
    }

    /// <summary>
    /// Continues the background music.
    /// </summary>
    public void ContinueBGM()
    {
        // AudioSource.Play after StopBGM starts the current clip again from its beginning.
        mGameAudio.Play();
    }

    //delete sound
    public void DestroySound(SoundPlay sound)
    {
        // A sound is removed from whichever lists hold it before it goes back to SoundPool; it
        // stays in regualerSound until StopSound clears its type.
        if (mSoundUIList.Contains(sound))
        {
            mSoundUIList.Remove(sound);
        }
        if (mSoundFishList.Contains(sound))
        {
            mSoundFishList.Remove(sound);
        }
        if (mSoundSpecialList.Contains(sound))
        {
            mSoundSpecialList.Remove(sound);
        }
        PoolManager.Pools["SoundPool"].Despawn(sound.gameObject.transform);
    }

    /// <summary>
    /// Destroies all sound.
    /// </summary>
    public void DestroyAllSound()
    {
        mSoundUIList.Clear();
        mSoundFishList.Clear();
        mSoundSpecialList.Clear();
        // After the lists are emptied, every pooled object goes back to SoundPool and every clip
        // loaded through ResLoadManager is released.
        PoolManager.Pools["SoundPool"].DespawnAll();
        ResLoadManager<EN_MUSIC_TYPE, AudioClip>.ClearAll();
    }

    /// <summary>
    /// Sets the game music volume.
    /// </summary>
    /// <param name="fVolume">F volume.</param>
    public void SetGameMusicVolume(float fVolume)
    {
        // While music is off the call is ignored, so the track stays silent; otherwise the value
        // is clamped to 0..1, so 1.4 becomes 1.
        if (!isPlayingBGM)
            return;
        mGameAudio.volume = Mathf.Clamp(fVolume, 0, 1);
    }

    /// <summary>
    /// 开关背景音乐
    /// </summary>
    /// <param name="isTurnOn">If set to <c>true</c> is turn on.</param>
    public void SetMusicOnOff(bool isTurnOn)
    {
        isPlayingBGM = isTurnOn;
        // Turning music on sets volume 1, not a level chosen earlier through SetGameMusicVolume;
        // the choice is then saved.
        if (!isPlayingBGM)
        {
            mGameAudio.volume = 0;
        }
        else
        {
            mGameAudio.volume = 1;
        }
        this.SaveToggleDB(Toggle.Music, isTurnOn);
    }

    /// <summary>
    /// 开关游戏FX音乐
    /// </summary>
    /// <param name="isTurnOn">If set to <c>true</c> is turn on.</param>
    public void SetMusicFxOnOff(bool isTurnOn)
    {
        isPlayingSound = isTurnOn;
        if (!isPlayingSound)
        {
            // Turning effects off also ends every effect that is already playing.
            DestroyAllSound();
        }
        this.SaveToggleDB(Toggle.Sound, isTurnOn);
    }
}
