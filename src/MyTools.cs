/*
 * Keeps player settings in PlayerPrefs and plays audio through one shared GameObject named Music.
 * Vibration and the two volumes are read from PlayerPrefs once, cached in static fields, and
 * written back only when they change. The other settings read and write PlayerPrefs on every
 * access. The first play method to get past its early checks creates the Music object with its
 * sources and a listener, and later calls reuse them. Stop and audioMute expect that object to
 * exist already.
 */
using UnityEngine;

public class MyTools
{
		public static int soundLanguage = 0;//音乐语言
	
    /// <summary>
    /// Each Loaded flag marks that its cached value has been read from or written to PlayerPrefs,
    /// so each getter reads PlayerPrefs at most once.
    /// </summary>
    static bool mVibrateLoaded = false;
	static bool mSoundLoaded = false;
	static bool mMusicLoaded = false;
    private static bool mIsOnVibrate = true;
	static float mSoundVolume = 1f;
	static float mMusicVolume = 1f;
	
	/// <summary>
	/// audioMgr plays music, audioSound short effects and audioVoice voice clips, all on the same
	/// Music object; audioListener being non-null is what marks that object as created.
	/// </summary>
	static AudioSource audioMgr;
	static AudioSource audioSound;
	static AudioSource audioVoice;
	static AudioListener audioListener;
	/// <summary>
	/// Name of the clip last started by PlayMusic; PlayMusic skips a request for this name, and
	/// Stop clears it so the same name can start again.
	/// </summary>
	public static string curMusicName = string.Empty;
	
	public static void Vibrate()
    {
        if (isOnVibrate)Handheld.Vibrate();
    }

    public static bool isOnVibrate
    {
        set
        {
            // Comparing through the getter loads the saved value first, so setting the value
            // already stored writes nothing.
            if (isOnVibrate == value)
				return;
			
			mVibrateLoaded = true;
			mIsOnVibrate = value;
			PlayerPrefs.SetInt("OnVibrate", mIsOnVibrate ? 1 : 0);
        }

        get
        {
			if (!mVibrateLoaded)
            {
				mVibrateLoaded = true;
				// A missing key counts as on.
				mIsOnVibrate = PlayerPrefs.GetInt("OnVibrate", 1) == 1;
			}
            return mIsOnVibrate;
        }
    }
    /// <summary>
    /// level
    /// </summary>
    public static int roomCount
    {
        get { return PlayerPrefs.GetInt("key_roomCount", 0); }
        set
        {
            // Integer division by ten minus one, and the getter returns what was stored, not what
            // was set: setting 30 or 35 saves 2, and reading then gives 2.
            var index = value / 10 - 1;
            PlayerPrefs.SetInt("key_roomCount", index);
        }
    }
    /// <summary>
    /// humanized_gameplay_handcount_num
    /// </summary>
    public static int cardCount
    {
        get { return PlayerPrefs.GetInt("key_cardCount", 1); }
        set
        {
            // Saved as 16 minus the value, and the getter returns that stored number: setting 13
            // saves 3, and an unset key reads as 1.
            var index = 16 - value;
            PlayerPrefs.SetInt("key_cardCount", index);
        }
    }

    public static bool threeFirst
    {
        // Stored inverted: 0 means true and 1 means false, so an unset key reads as true.
        get { return PlayerPrefs.GetInt("key_threeFirst", 0) == 0; }
        set
        {
            if (value)
                PlayerPrefs.SetInt("key_threeFirst", 0);
            else
                PlayerPrefs.SetInt("key_threeFirst", 1);
        }
    }
    public static int bombCount
    {
        get { return PlayerPrefs.GetInt("key_bombCount", 0); }
        set { PlayerPrefs.SetInt("key_bombCount", value); }
    }
		public static int backgroundId
		{
			get{ return PlayerPrefs.GetInt("key_background",0);}
			set{PlayerPrefs.SetInt("key_background",value);}
		}
		/// <value>The language identifier.</value>
		public static int languageId
		{
			get{ return PlayerPrefs.GetInt("key_language",1);}
			set{PlayerPrefs.SetInt("key_language",value);}
		}
		public static int backgroundBright
		{
			
			get{ return PlayerPrefs.GetInt("key_backgroundBright",0);}
			set{PlayerPrefs.SetInt("key_backgroundBright",value);}
		}
	
	
	/// <summary>
	/// 音乐声音
	/// </summary>
	/// <value>The sound volume.</value>
	public static float soundVolume{
		set
        {
			// Reads through the getter first, so the saved volume is loaded before the compare and
			// an unchanged value causes no write.
			if (soundVolume == value) return;
			mSoundLoaded = true;
			mSoundVolume = value;
			// Until a play call creates the sound source, the value is only cached and saved.
			if (audioSound != null) audioSound.volume = mSoundVolume;
			PlayerPrefs.SetFloat("SoundVolume",value);
        }
		
		get
		{
			if (!mSoundLoaded)
			{
				mSoundLoaded = true;
				mSoundVolume = PlayerPrefs.GetFloat("SoundVolume",1f);
				if (audioSound != null) audioSound.volume = mSoundVolume;
			}
			return mSoundVolume;
		}
	}
	/// <summary>
	/// 声音大小
	/// </summary>
	/// <value>The music volume.</value>
	public static float musicVolume{
		set{
			if (musicVolume == value) return;
			mMusicLoaded = true;
			mMusicVolume = value;
			if (audioMgr != null) audioMgr.volume = mMusicVolume;
			// The getter reads the same MusiVolume key, so both must change together.
			PlayerPrefs.SetFloat("MusiVolume",value);
		}
		get
		{
			if (!mMusicLoaded)
			{
				mMusicLoaded = true;
				mMusicVolume = PlayerPrefs.GetFloat("MusiVolume",1f);
				if(audioMgr != null) audioMgr.volume = mMusicVolume;
			}
			return mMusicVolume;
		}
	}

	//播放背景音乐
	public static void PlayMusic(string fileName,bool isLoop){
		// Only the music and sound sources and the listener are made here; PlayVoice adds the
		// voice source later when it is missing.
		if(audioListener == null){
			GameObject obj = new GameObject ("Music");
			audioMgr = obj.AddComponent<AudioSource>();
			audioSound = obj.AddComponent<AudioSource>();
			audioListener = obj.AddComponent<AudioListener>();
		}
		// Set here, not only on creation: PlaySound or PlayVoice may have made the object first.
		audioMgr.volume = musicVolume;
		// A repeat of the current name returns without restarting and without applying isLoop,
		// even if the clip has already finished.
		if(fileName.Equals (curMusicName))
			return;
		AudioClip clip = Resources.Load (fileName) as AudioClip;
		audioMgr.Stop ();
		audioMgr.clip = clip;
		audioMgr.loop = isLoop;
		audioMgr.Play ();
		curMusicName = fileName;
	}

    public static AudioSource PlaySound(string fileName, float volume = 1f, float pitch = 1f)
    {
        // Example: volume 0.5 with soundVolume 0.4 gives 0.2. A result at or under 0.01, or a clip
        // that fails to load, returns null before anything is created.
        volume *= soundVolume;
		AudioClip clip = Resources.Load (fileName) as AudioClip;
        if (clip==null || volume <= 0.01f)
            return null;

        if (audioListener == null)
        {
            GameObject obj = new GameObject("Music");
            audioMgr = obj.AddComponent<AudioSource>();
            audioSound = obj.AddComponent<AudioSource>();
            audioListener = obj.AddComponent<AudioListener>();
        }
        if (audioListener != null)
        {
            // The pitch stays on the shared source and applies to later one-shots until it is
            // changed; the caller gets that shared source back.
            audioSound.pitch = pitch;
            audioSound.PlayOneShot(clip, volume);
            return audioSound;
        }
        return null;
    }
    //播放短语音
	public static void PlayVoice(AudioClip clip){
		if(clip != null){
			if(audioListener == null){
				GameObject obj = new GameObject("Music");
				audioMgr = obj.AddComponent<AudioSource>();
				audioSound = obj.AddComponent<AudioSource>();
				audioVoice = obj.AddComponent<AudioSource>();
				audioListener = obj.AddComponent<AudioListener>();
			}
			if(audioListener != null){
				// If PlayMusic or PlaySound made the object, it has no voice source yet, so one is
				// added to the same object here.
				if (audioVoice == null)
					audioVoice = audioListener.gameObject.AddComponent<AudioSource>();
				// Voice always plays at pitch 1 and full scale, not scaled by soundVolume.
				audioVoice.pitch = 1f;
				audioVoice.PlayOneShot (clip,1f);
			}
		}
	}
    public static bool isMusicPlaying
    {
        get
        {
            // False before any play call has created the music source.
            if (audioMgr == null)
                return false;
            return audioMgr.isPlaying;
        }
    }

    public static void Stop()
	{
		// Needs the music source that only a play call creates; clearing curMusicName lets
		// PlayMusic restart the same clip.
		audioMgr.Stop();
		curMusicName = string.Empty;
	}
    /// <summary>
    /// 停止播音
    /// </summary>
    /// <param name="isMute"></param>
	public static void audioMute(bool isMute){
		// Mutes the music and sound sources only, not the voice source.
		audioMgr.mute = isMute;
		audioSound.mute = isMute;
	}
}
