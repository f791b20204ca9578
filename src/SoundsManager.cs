/*
 * Plays the game's audio from one persistent object that owns an array of AudioSources created in
 * Awake. Sources 0 and 1 take turns as the looping music track, so PlayBackgroundMusic can start a
 * new clip on one while Update fades the other out. Sources 2 to 4 rotate for menu sounds, and
 * sources from index 5 up form a shared pool for effects. Sound IDs become clips through two
 * inspector lists, with the alternative list tried first when willCheckAlternateSoundsFirst is
 * set. Init should run before music plays, and numberOfAudioSources must be at least five for the
 * fixed indexes to exist.
 */
using System.Collections.Generic;
using UnityEngine;

/* this singleton will manage scenes sounds like player owns sounds
 * shurriken throw, wind blowing and falling sounds.
 * It can pause unpause a specific sounds as well as a list.
 */
public sealed class SoundsManager : MonoBehaviour
{

    static AudioSource audioSource;

    AudioClip backgroundSound;
    public AudioClip[] backgroundSounds;
    /// <summary>
    /// Which of sources 0 and 1 holds the music now playing; Update raises its volume toward
    /// musicVolume.
    /// </summary>
    int currentAudioSourceIndex = 0;
    public AudioClip[] wallSteps;
    public AudioClip[] roofSteps;
    public AudioClip[] stoneSteps;
    public AudioClip[] woodSteps;

    /// <summary>
    /// Values index backgroundSounds directly, so the enum order must match the array order.
    /// </summary>
    public enum BackgroundMusicSoundsEnum
    {
        NinjaRun1,
        NinjaRun2,
        NinkaRun3,
        NinjaRun4,
        NinjaRun5
    }

    public List<InGameSounds> inGameSounds;

    public List<InGameSounds> alternativeSounds;

    /// <summary>
    /// Built in Awake with numberOfAudioSources entries; the index layout is fixed by the two
    /// fields below.
    /// </summary>
    AudioSource[] allAudioSources;

    public int numberOfAudioSources;

    [HideInInspector]
    public bool willCheckAlternateSoundsFirst;

    /// <summary>
    /// Next menu source to use; it cycles through 2, 3 and 4, and freeSoundSourcesStart marks the
    /// first pool source for effects.
    /// </summary>
    int menuSoundSourceIndex = 2;
    int freeSoundSourcesStart = 5;

    //SoundsManager Singleton
    private SoundsManager()
    {
    }

    static SoundsManager instance = null;

    public float musicVolume = 1.0f;

    public float menuSoundVolume = 1.0f;

    public enum LevelSoundsEnum
    {
        ThrowShuriken,
            PlayerJump,
            Trip,
            WallFootSteps,
            WoodFootSteps,
            StoneFootSteps,
            RooftopFootSteps,
            WallSlide,
            WoodSlide,
            HitObstacle,
            PlayerFalling,
            TripDeath,
            VortexLoop,
            VortexGet,
            ShadowGet,
            ShadowLoop,
            GetTurbo,
            FireSpeedLoop,
            GetMegaStar,
            ButtonClickSound,
            MenuOpeningSound,
            ActiveWingsSound,
            PlayButtonSound,
            GameOver,
            CountDown,
            StarGet1,
            StarGet2,
            StarGet3,
            StarGet4,
            StarGet5,
            StarGet6,
            StarGet7,
            ResurrectionUsed,
            BreakVase,
            MileMarker,
			WallRunningLanding
    }

    float _soundEffectsVolume = 1.0f;
    /// <summary>
    /// Setting this also sets menuSoundVolume, so one value drives both effect and menu loudness.
    /// </summary>
    public float soundEffectsVolume
    {
        get
        {
            return _soundEffectsVolume;
        }

        set
        {
            menuSoundVolume = _soundEffectsVolume = value;
        }
    }

    /* Find the sound manager instance */

    public static SoundsManager Instance
    {
        get
        {
            // Reuses a SoundsManager already in the scene before creating a fresh one on a new
            // GameObject, so callers get an instance even when none was placed in the scene.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundsManager)) as SoundsManager;

                if (instance != null)
                {
                    AudioSource[] audioSources = instance.GetComponents<AudioSource>();
                    if (audioSources.Length > 1)
                    {
                        audioSource = audioSources[1];
                    }
                }
            }

            if (instance == null)
            {
                GameObject newInst = new GameObject("SoundsManager");
                instance = newInst.AddComponent(typeof(SoundsManager)) as SoundsManager;

                AudioSource[] audioSources = newInst.GetComponents<AudioSource>();
                if (audioSources.Length > 1)
                {
                    audioSource = audioSources[1];
                    Debug.Log("Audio Source Found");
                }

                Debug.Log("Could not locate SoundsManager object. \n SoundsManager was Generated Automatically.");
            }

            return instance;
        }
    }

    //make sure there is only one active instance of the class
    void Awake()
    {
        // A second copy, such as one placed in a later scene, finds the first through Instance and
        // destroys itself before building any sources.
        if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(transform.gameObject);

        // The sources are added at runtime with playOnAwake off, so nothing plays until a Play
        // method sets a clip.
        allAudioSources = new AudioSource[numberOfAudioSources];

        for (int i = 0; i < numberOfAudioSources; i++)
        {
            allAudioSources[i] = gameObject.AddComponent<AudioSource>();
            allAudioSources[i].playOnAwake = false;
        }
    }

    void Start()
    {
        // Volumes saved by DataManager replace the inspector defaults once the object starts.
        musicVolume = DataManager.Instance.MusicValue;
        soundEffectsVolume = DataManager.Instance.SoundValue;
    }

    public void Init()
    {
        //stop all sounds
        for (int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)
        {
            if (allAudioSources != null && allAudioSources[i] != null)
            {
                allAudioSources[i].Stop();
                allAudioSources[i].clip = null;
            }
        }

        // The two music sources are stopped separately; menu sources 2 to 4 are left as they are.
        allAudioSources[0].Stop();
        allAudioSources[0].clip = null;

        allAudioSources[1].Stop();
        allAudioSources[1].clip = null;


        //setup the audio sources with back ground sounds
        if (backgroundSounds.Length > 0)
        {
            // Source 0 is primed with the first background clip but not played;
            // PlayBackgroundMusic starts it.
            backgroundSound = backgroundSounds[0];

            allAudioSources[0].playOnAwake = false;
            allAudioSources[0].clip = backgroundSound;
            allAudioSources[0].loop = true;


            //setup default second audio source
            allAudioSources[1].playOnAwake = false;
            allAudioSources[1].loop = true;

        }

        // Reset so the next PlayBackgroundMusic call starts on source 0 without a crossfade.
        currentAudioSourceIndex = 0;
        fadePlaySound = false;
    }

    public void PauseAllSoundEffects()
    {
        // Only the effects pool is paused; music and menu sources keep playing.
        for (int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)
        {
            allAudioSources[i].Pause();
        }
    }

    public void UnpauseAllSoundEffects()
    {
        for (int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)
        {
            allAudioSources[i].UnPause();
        }
    }

    public void PlayBackgroundMusic(BackgroundMusicSoundsEnum soundID)
    {
        if (backgroundSounds.Length > 0)
        {
            // Example: NinkaRun3 has value 2 and picks backgroundSounds[2]; the array must be
            // longer than the chosen value.
            backgroundSound = backgroundSounds[(int)soundID];
            PlayBackgroundMusic();
        }
    }

    public void PlayBackgroundMusic()
    {
        if (backgroundSound == null && backgroundSounds.Length > 0)
        {
            backgroundSound = backgroundSounds[0];
        }

        if (backgroundSounds.Length > 0)
        {
            // If the current music source is busy, the new clip goes on the other one and
            // fadePlaySound tells Update to fade the old one out; either way the new clip starts
            // at volume zero and Update fades it in.
            if (allAudioSources[currentAudioSourceIndex].isPlaying)
            {
                fadePlaySound = true;

                if (currentAudioSourceIndex == 0)
                {
                    currentAudioSourceIndex = 1;
                }
                else
                {
                    currentAudioSourceIndex = 0;
                }

                allAudioSources[currentAudioSourceIndex].volume = 0;
                allAudioSources[currentAudioSourceIndex].clip = backgroundSound;
                allAudioSources[currentAudioSourceIndex].loop = true;

                allAudioSources[currentAudioSourceIndex].Play();

               
            }
            else
            {
                allAudioSources[currentAudioSourceIndex].volume = 0;
                allAudioSources[currentAudioSourceIndex].clip = backgroundSound;
                allAudioSources[currentAudioSourceIndex].loop = true;
                allAudioSources[currentAudioSourceIndex].Play();
            }
        }
    }

    bool fadePlaySound;

    void Update()
    {
        // Example with musicVolume 1 and a frame time of about 0.0167 at 60 fps: the old source
        // loses and the new one gains that much per frame, so the swap takes about one second.
        if (fadePlaySound)
        {
            if (currentAudioSourceIndex == 0)
            {
                if (allAudioSources[1].isPlaying)
                {
                    allAudioSources[1].volume -= Time.deltaTime;
                    if (allAudioSources[1].volume <= 0)
                    {
                        fadePlaySound = false;
                    }
                }
                else
                {
                    // If the old track already ended, it is stopped and its volume restored to
                    // musicVolume for later use.
                    allAudioSources[1].Stop();
                    allAudioSources[1].volume = musicVolume;
                    fadePlaySound = false;
                }
            }
            else
            {

                if (allAudioSources[0].isPlaying)
                {
                    allAudioSources[0].volume -= Time.deltaTime;
                    if (allAudioSources[0].volume <= 0)
                    {
                        fadePlaySound = false;
                    }
                }
                else
                {
                    allAudioSources[0].Stop();
                    allAudioSources[0].volume = musicVolume;
                    fadePlaySound = false;
                }
            
            }
        }

        // Runs every frame, not only during a crossfade, so a lowered musicVolume takes effect at
        // once and a raised one is reached gradually.
        if (allAudioSources[currentAudioSourceIndex].volume < musicVolume)
        {
            allAudioSources[currentAudioSourceIndex].volume += Time.deltaTime;
        }
        else if (allAudioSources[currentAudioSourceIndex].volume > musicVolume)
        {
            allAudioSources[currentAudioSourceIndex].volume = musicVolume;
        }
    }

    public void PauseCurrentBGSound()
    {
        if (allAudioSources[currentAudioSourceIndex].isPlaying)
        {
            allAudioSources[currentAudioSourceIndex].Pause();
        }
    }

    public void ResumeCurrentBGSound()
    {
        if (!allAudioSources[currentAudioSourceIndex].isPlaying)
        {
            allAudioSources[currentAudioSourceIndex].Play();
        }
    }


    public void PauseAllSounds()
    {
        // Unlike the effect-only methods, these loops touch every source, music and menu included.
        foreach (AudioSource audioSource in allAudioSources)
        {
            audioSource.Pause();
        }
    }

    public void PlayAllSounds()
    {
        foreach (AudioSource audioSource in allAudioSources)
        {
            audioSource.Play();
        }
    }

    public void PlayMenuSoundEffects(LevelSoundsEnum soundID)
    {
        allAudioSources[menuSoundSourceIndex].clip = GetSoundClipFromID(soundID);
        allAudioSources[menuSoundSourceIndex].loop = false;
        allAudioSources[menuSoundSourceIndex].volume = menuSoundVolume;
        allAudioSources[menuSoundSourceIndex].Play();

        // Advancing after each play lets up to three menu sounds overlap: 2, 3, 4, then back to 2
        // when the index reaches freeSoundSourcesStart.
        menuSoundSourceIndex++;

        if (menuSoundSourceIndex == freeSoundSourcesStart)
        {
            menuSoundSourceIndex = 2;
        }
    }

    public void PlaySoundEffect(LevelSoundsEnum soundID, bool loop = false)
    {
        PlaySound(soundID, soundEffectsVolume, loop);
    }

	public void PlayMusic(LevelSoundsEnum soundID,bool loop = true)
	{
		// Same pool path as effects, but at musicVolume and looping by default.
		PlaySound(soundID, musicVolume, loop);
	}

    public void StopAllSounds()
    {
        foreach (AudioSource audioSource in allAudioSources)
        {
            audioSource.Stop();
        }
    }

    AudioClip GetSoundClipFromID(LevelSoundsEnum soundID)
    {
        InGameSounds sound;

        // Both lists are searched by Find on soundID; the first matching entry wins, and null is
        // returned when neither list has the ID.
        if (Instance != null && Instance.willCheckAlternateSoundsFirst)
        {
            sound = alternativeSounds.Find(delegate(InGameSounds item) { return item.soundID == soundID; });

            if (sound != null)
            {
                return sound.soundClip;
            }
        }
        
        sound = inGameSounds.Find(delegate(InGameSounds item) { return item.soundID == soundID; });

        if (sound != null)
        {
            return sound.soundClip;
        }
        

        return null;
    }

	public void PlaySoundOnce(LevelSoundsEnum soundID, float volume)
	{
		// Plays through the AudioSource returned by the legacy audio property without changing its
		// clip or loop, so the pool lookup below is not used.
		audio.PlayOneShot(GetSoundClipFromID(soundID), volume);
	}

    public void PlaySoundOnce(LevelSoundsEnum soundID)
    {
        PlaySoundOnce(soundID, 1);
    }

    public void PlaySound(SoundsManager.LevelSoundsEnum soundID, float volume, bool loop)
    {
        PlaySound(GetSoundClipFromID(soundID), volume, loop);
    }

    public void PlaySound(SoundsManager.LevelSoundsEnum soundID, bool loop)
    {
        PlaySound(GetSoundClipFromID(soundID), loop);
    }

    public void PlaySound(SoundsManager.LevelSoundsEnum soundID)
    {
        PlaySound(GetSoundClipFromID(soundID));
    }

    public void PlaySound(AudioClip clip)
    {
        PlaySound(clip, false);
    }

    public void PlaySound(AudioClip clip, bool loop)
    {
        // Clip overloads without a volume play at full volume 1.0, not at soundEffectsVolume.
        PlaySound(clip, 1.0f, loop);
    }

    public void PlaySoundWithRepeat(SoundsManager.LevelSoundsEnum soundID)
    {
        // mustPlay true skips the duplicate check, so the same clip can overlap itself.
        PlaySound(GetSoundClipFromID(soundID), soundEffectsVolume, false, true);
    }

    public void PlaySound(AudioClip clip, float volume, bool loop, bool mustPlay = false)
    {
        if (!mustPlay)
        {
            // Without mustPlay, a clip already playing in the pool is not started again, which
            // keeps rapid repeats from stacking.
            for (int i = freeSoundSourcesStart; i < allAudioSources.Length; i++)
            {
                if (allAudioSources[i].clip == clip && allAudioSources[i].isPlaying)
                {
                    return;
                }
            }
        }

        AudioSource freeAudioSource = FindFreeAudioSource();
        // A null clip or a full pool drops the request silently.
        if (freeAudioSource != null && clip != null)
        {
           
            freeAudioSource.clip = clip;
            freeAudioSource.loop = loop;
            freeAudioSource.volume = volume;

            freeAudioSource.Play();

        }
    }

    public void StopSound(SoundsManager.LevelSoundsEnum soundID)
    {
        StopSound(GetSoundClipFromID(soundID));
    }

    public void StopSound(AudioClip clip)
    {
        foreach (AudioSource audioSource in allAudioSources)
        {
            // Stops only the first source playing this clip; other copies started with mustPlay
            // keep playing.
            if (audioSource.isPlaying && audioSource.clip == clip)
            {
                audioSource.Stop();
                break;
            }
        }
    }

    AudioSource FindFreeAudioSource()
    {
        if (allAudioSources == null)
        {
            return null;
        }
        // Returns the first idle pool source from index 5 upward, or null when every one is
        // playing.
        int i = freeSoundSourcesStart;

        for (; i < allAudioSources.Length; i++)
        {
            if (!allAudioSources[i].isPlaying)
            {
                break;
            }
        }

        if (i < allAudioSources.Length)
        {
            return allAudioSources[i];
        }

        return null;
    }

    public void PlayFootStepSound(LevelSoundsEnum soundID)
    {
        // Each surface draws from its own clips; a surface without clips plays nothing.
        AudioClip[] steps = null;

        switch (soundID)
        {
            case LevelSoundsEnum.WallFootSteps:
                steps = wallSteps;
                break;
            case LevelSoundsEnum.RooftopFootSteps:
                steps = roofSteps;
                break;
            case LevelSoundsEnum.StoneFootSteps:
                steps = stoneSteps;
                break;
            case LevelSoundsEnum.WoodFootSteps:
                steps = woodSteps;
                break;
        }

        if (steps == null || steps.Length == 0)
        {
            return;
        }

        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length-1
        // can be picked; mustPlay lets consecutive steps overlap.
        PlaySound(steps[Random.Range(0, steps.Length)], soundEffectsVolume, false, true);
    }

    /// <summary>
    /// Serializable so each ID-to-clip pair can be edited in the inspector lists.
    /// </summary>
    [System.Serializable]
    public class InGameSounds
    {
        public LevelSoundsEnum soundID;
        public AudioClip soundClip;
    }
}
