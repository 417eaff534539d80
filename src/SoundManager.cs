/*
 * Plays background music on one looping AudioSource and sound effects across three round-robin
 * AudioSources, all kept in static fields so callers use static methods. The first SoundManager to
 * Start becomes the persistent instance, adds the sources, preloads each listed clip from
 * Resources/Sounds into a dictionary keyed by name, then applies the saved BGM and SE on/off
 * preferences. Muting sets volume to zero instead of stopping playback. Play and PlaySE do nothing
 * for a name whose clip did not load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SoundManager : MonoBehaviour {
	/// <summary>
	/// BGM_NONE has no clip; Play ignores it, so passing it leaves the current music running.
	/// </summary>
	public const string BGM_NONE  = "NONE";
	public const string BGM_1 = "bgm01_base_rough";
	public const string BGM_2 = "bgm02_soupmake_rough";
	public const string BGM_3 = "bgm03_Opposition_rough";
	public const string BGM_4 = "bgm04_friend_rough";
	public const string BGM_5 = "bgm05_shop_roughmix";
	public const string BGM_6 = "bgm06_system";
	public const string BGM_7 = "bgm07_delivery";
	public const string BGM_8 = "bgm08_delivery_stage";
	public const string SE_1   = "se1";
	public const string SE_4   = "se4";
	public const string SE_6   = "se6";
	public const string SE_7   = "se7";
	public const string SE_8   = "se8";
	public const string SE_9   = "se9";
	public const string SE_10   = "se10";
	public const string SE_11   = "se11";
	public const string SE_12   = "se12";
	public const string SE_20   = "se20";
	public const string SE_21   = "se21";
	public const string SE_22   = "se22";
	public const string SE_23   = "se23";
	public const string SE_24   = "se24";
	public const string SE_25   = "se25";
	public const string SE_26   = "se26";
	public const string SE_28   = "se28";
	public const string SE_29   = "se29";
	public const string SE_31   = "se31";
	public const string SE_32   = "se32";
	public const string SE_34   = "se34";
	public const string SE_35   = "se35";
	public const string SE_36   = "se36";
	public const string SE_37   = "se37";
	public const string SE_38   = "se38";
	public const string SE_39   = "se39";
	public const string SE_40   = "se40";
	public const string SE_41   = "se41";
	public const string SE_42   = "se42";
	public const string SE_43_A = "se43_a";
	public const string SE_43_B = "se43_b";
	public const string SE_43_C = "se43_c";
	public const string SE_44   = "se44";
	public const string SE_45   = "se45";
	public const string SE_46   = "se46";
	public const string SE_47   = "se47";
	public const string SE_48   = "se48";
	public const string SE_49   = "se49";

	/// <summary>
	/// Marks the surviving instance; any later instance destroys itself in Start.
	/// </summary>
	private static SoundManager self;
	private static Dictionary<string, AudioClip> audioClips;
	private static AudioSource audioBGM;
	private static List<AudioSource> audioSEs = new List<AudioSource>();
	/// <summary>
	/// Index of the SE source PlaySE uses next; it wraps to 0 after the last source.
	/// </summary>
	private static int audioSEIndex = 0;
	/// <summary>
	/// Lets Play skip restarting a track that is already current; StopAll clears it.
	/// </summary>
	private static string currentBGM = null;
	
	private static bool enableBGM = false;
	public static bool EnableBGM
	{
		get { return enableBGM; }
		set
		{
			enableBGM = value;
			// Before Start runs audioBGM is null, so only the flag is stored; Start then
			// overwrites it from the saved preferences.
			if( audioBGM != null )
			{
				if( enableBGM )
					audioBGM.volume = 1.0f;
				else
					audioBGM.volume = 0.0f;
			}
		}
	}
	
	private static bool enableSE = false;
	public static bool EnableSE
	{
		get { return enableSE; }
		set
		{
			enableSE = value;
			foreach( AudioSource audioSE in audioSEs )
			{
				if( enableSE )
					audioSE.volume = 1.0f;
				else
					audioSE.volume = 0.0f;
			}
		}
	}
	public static void SetEnabled( bool iBGM, bool iSE )
	{
		EnableBGM = iBGM;
		EnableSE = iSE;
	}
	
	private static void loadAudioClip( string iBGM )
	{
		AudioClip clip = Resources.Load( "Sounds/" + iBGM, typeof( AudioClip ) ) as AudioClip;
		// A missing asset is skipped, so that name later counts as unknown; a name added twice
		// would make Dictionary.Add throw.
		if(clip != null)
			audioClips.Add( iBGM, clip );
	}

	public void Start()
	{	
		// When another instance already exists, this one removes its whole GameObject so the
		// static sources stay tied to the first.
		if( self != null )
		{
			UnityEngine.Object.Destroy(this.gameObject);
			return;
		}
		
		self = this;
		// Passing the component keeps its root GameObject, with all the added AudioSources, alive
		// across scene loads.
		DontDestroyOnLoad(this);
		
		createAudioListener();
		
		audioBGM = this.gameObject.AddComponent<AudioSource>();
		audioSEs.Add( this.gameObject.AddComponent<AudioSource>() );
		audioSEs.Add( this.gameObject.AddComponent<AudioSource>() );
		audioSEs.Add( this.gameObject.AddComponent<AudioSource>() );
		
		audioBGM.loop = true;
		
		audioClips= new Dictionary<string, AudioClip>();
		loadAudioClip( BGM_1 );
		loadAudioClip( BGM_2 );
		loadAudioClip( BGM_3 );
		loadAudioClip( BGM_4 );
		loadAudioClip( BGM_5 );
		loadAudioClip( BGM_6 );
		loadAudioClip( BGM_7 );
		loadAudioClip( BGM_8 );
		loadAudioClip( SE_1 );
		loadAudioClip( SE_4 );
		loadAudioClip( SE_6 );
		loadAudioClip( SE_7 );
        loadAudioClip( SE_8 );
        loadAudioClip( SE_9 );
        loadAudioClip( SE_10 );
        loadAudioClip( SE_11 );
        loadAudioClip( SE_12 );
        loadAudioClip( SE_20 );
        loadAudioClip( SE_21 );
        loadAudioClip( SE_22 );
        loadAudioClip( SE_23 );
        loadAudioClip( SE_24 );
        loadAudioClip( SE_25 );
        loadAudioClip( SE_26 );
        loadAudioClip( SE_28 );
        loadAudioClip( SE_29 );
        loadAudioClip( SE_31 );
        loadAudioClip( SE_32 );
        loadAudioClip( SE_34 );
        loadAudioClip( SE_35 );
        loadAudioClip( SE_36 );
        loadAudioClip( SE_37 );
        loadAudioClip( SE_38 );
        loadAudioClip( SE_39 );
        loadAudioClip( SE_40 );
        loadAudioClip( SE_41 );
        loadAudioClip( SE_42 );
		loadAudioClip( SE_43_A );
		loadAudioClip( SE_43_B );
		loadAudioClip( SE_43_C );
        loadAudioClip( SE_44 );
        loadAudioClip( SE_45 );
        loadAudioClip( SE_46 );
        loadAudioClip( SE_47 );
        loadAudioClip( SE_48 );
        loadAudioClip( SE_49 );
		
		ReloadEnable();
	}
	public static void ReloadEnable() {
		SetEnabled( GetPref("BGM"), GetPref("SE") );
	}
	
	private static bool GetPref(string key)
	{
		// Preferences are stored as strings; a missing key counts as enabled, and any value other
		// than "true" counts as disabled.
		return PlayerPrefs.GetString( key, "true" ) == "true";
	}
	
	private static bool GetStatus( ClientData.ClientDataTypes iType )
	{
		return StatusAccessor.Status.MyStatus.ClientData.GetBool( iType, false );
	}
	
	public void Update()
	{
		// Checked every frame so a scene that has no AudioListener still gets one added to this
		// object.
		createAudioListener();
	}
	
	void OnApplicationPause( bool pauseStatus )
	{
	}
	
	private string pausedBGM = string.Empty;
	
	private void createAudioListener()
	{
		// FindObjectOfType only finds active objects, so an inactive listener elsewhere does not
		// count and one is added here.
		AudioListener al = GameObject.FindObjectOfType(typeof(AudioListener)) as AudioListener;
		if ( null == al ) {
			this.gameObject.AddComponent<AudioListener>();
		}
	}
	
	public static AudioSource Play( string iBGM )
	{
		// Returns null for the current track or BGM_NONE; an unknown name still returns the BGM
		// source, left unchanged.
		if( currentBGM == iBGM || SoundManager.BGM_NONE == iBGM ) return null;
		
		AudioClip clip;
		if( audioClips != null && audioClips.TryGetValue( iBGM, out clip ) )
		{
			if( audioBGM.isPlaying )
				audioBGM.Stop();
			audioBGM.clip = clip;
			audioBGM.Play();
			currentBGM = iBGM;
		}

		return audioBGM;
	}
	
	public static AudioSource PlaySE( string iSE )
	{
		AudioSource result = null;
		AudioClip clip;
		if( audioClips != null && audioClips.TryGetValue( iSE, out clip ) )
		{
			// With three sources, index 2 plays and the index wraps to 0; a fourth overlapping
			// effect reuses the oldest source and cuts it off.
			result = audioSEs[audioSEIndex];
			audioSEIndex++;
			if(audioSEIndex >= audioSEs.Count)
				audioSEIndex = 0;
			result.clip = clip;
			result.Play();
		}
			
		return result;
	}
	
	public static void StopIfCurrent( AudioSource iAudio )
	{
		// The last-started source sits just before audioSEIndex, wrapping: index 0 means source 2.
		// iAudio is stopped only if it is that source, so a source already reused by a newer
		// effect is left playing.
		int idx = audioSEIndex - 1;
		if(idx < 0)
			idx = audioSEs.Count - 1;
		AudioSource current = audioSEs[idx];
		if(current == iAudio)
			iAudio.Stop();
	}
	
	public static void StopAll()
	{
		if( audioBGM != null )
			audioBGM.Stop();
		foreach( AudioSource audioSE in audioSEs )
			audioSE.Stop();
		
		// Clearing currentBGM lets the next Play of the same track start it again.
		currentBGM = null;
	}
}
