/*
 * Gives this GameObject one AudioSource per assigned clip in Awake, each with its own volume and
 * loop setting, and plays them through integer codes in playMusic. Other scripts get this
 * component and call playMusic, playButtonClickSound or stopWalkingSound. No source exists until
 * Awake has run. Most playback is gated on StaticVariables.soundsEnabled; with sounds off,
 * playMusic only acts on -2, which stops the background music, and stopWalkingSound is never
 * gated.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour {

	public AudioClip ElementGetClip;
	public AudioClip breathingClip;
	public AudioClip bgMusic;
	public AudioClip horseStandClip;
	public AudioClip SniffClip;
	public AudioClip kickGroundClip;
	public AudioClip lookAroundClip;
	public AudioClip eatingClip;
	public AudioClip buttonClick;
	public AudioClip trotClip;
	public AudioClip walkClip;
	public AudioClip runClip;
	public AudioClip singleWheenClip;
	public AudioClip crashClip;
	
	private AudioSource ElementGetSource;
	private AudioSource breathingSource;
	private AudioSource bgMusicAudioSource;
	private AudioSource horseStandSource;
	private AudioSource sniffSource;
	private AudioSource kickGroundSource;
	private AudioSource lookAroundSource;
	private AudioSource eatingSource;
	private AudioSource buttonClickSource;
	private AudioSource trotClipSource;
	private AudioSource walkSource;
	private AudioSource runSource;
	private AudioSource crashSource;
	private AudioSource singleWheenSource;
	// Use this for initialization
	void Start () 
	{
		
	}
  
	/// <summary>
	/// Each call adds a separate AudioSource component, so every clip gets its own source and can
	/// sound at the same time as the others.
	/// </summary>
	private AudioSource getAudioSource (AudioClip clip, bool loop, bool playAwake, float vol)
	{
		AudioSource _as= gameObject.AddComponent<AudioSource>();
		_as.clip=clip;
		_as.loop=loop;
		_as.playOnAwake=playAwake;
		_as.volume=vol;
		return _as;
	}
	/// <summary>
	/// Sources are built here rather than in Start so that they exist before other components'
	/// Start methods, such as the one playing code -1, reach them.
	/// </summary>
	void Awake()
	{
		//background music
		bgMusicAudioSource = getAudioSource(bgMusic, true,true,0.5f);
		
		// One-shot sources use loop false and playOnAwake false, so they stay silent until
		// playMusic starts them; volumes run from 0 to 1.
		horseStandSource = getAudioSource(horseStandClip, false,false, 1f);
		sniffSource = getAudioSource(SniffClip, false,false, 0.3f);
		kickGroundSource = getAudioSource(kickGroundClip,  false,false,0.3f);
		lookAroundSource = getAudioSource(lookAroundClip, false, false, 1f);
		eatingSource = getAudioSource(eatingClip, false, false, 0.5f);
		trotClipSource = getAudioSource(trotClip, false, false, 0.1f);
		walkSource = getAudioSource(walkClip, false, false, 0.1f);
		
		crashSource = getAudioSource(crashClip,false,false, 1f);
		runSource = getAudioSource(runClip,false,false,0.1f);
		singleWheenSource = getAudioSource(singleWheenClip,false,false,0.5f);
		//coin get
		ElementGetSource = getAudioSource(ElementGetClip,false,false,1f);
		breathingSource = getAudioSource(breathingClip,false,false,0.1f);
		//button click
		buttonClickSource = getAudioSource(buttonClick, false, false, 1f);
	}
	
	
	/// <param name="animation">animations</param>
	/// 0: stand
	/// 1: sniff, 3: kick ground, 4: look around
	/// 2: eating
	///  5 -> Pony Trot sound
	///  6 -> Pony Walk sound
	/// -1 for background music
	public void playMusic ( int animation)
	{
		if(StaticVariables.soundsEnabled)
		{
			// Codes 0, 5, 6, 7, 9, 11 and 12 check isPlaying first, so calling them every frame
			// lets the clip finish instead of restarting it; codes -1, 1, 2, 3, 4 and 8 restart
			// from the beginning on each call, and any other code does nothing.
			if (animation == 0) {
				if(!horseStandSource.isPlaying)
					horseStandSource.Play ();
			}
			else if (animation == 1) {
				sniffSource.Play ();
			}
			else if (animation == 3) {
				kickGroundSource.Play ();
			}
			else if  (animation == 4) {
				lookAroundSource.Play ();
			}
			else if (animation == 2){
				eatingSource.Play();//eating sound
			}
			else if (animation == -1){
				bgMusicAudioSource.Play ();//background music
			} 
			else if (animation == 5) {
				if(!trotClipSource.isPlaying)
					trotClipSource.Play ();
			} 
			else if (animation == 6) {
				if(!walkSource.isPlaying)
					walkSource.Play ();
			} 
			else if (animation == 7) {
				if(!runSource.isPlaying)
					runSource.Play ();
			} 
			else if (animation == 8) {
				singleWheenSource.Play ();
			}
			else if (animation == 9) {
				if(!crashSource.isPlaying)
					crashSource.Play ();
			}
			else if (animation == 11) {
				if(!ElementGetSource.isPlaying)
					ElementGetSource.Play ();
			}
			else if (animation == 12) {
				if(!breathingSource.isPlaying)
					breathingSource.Play ();
			}
		}
		else
		{
			// Stopping is only reachable while sounds are disabled, so turning sounds off and then
			// sending -2 silences the music that is already playing.
			if (animation == -2)
			{
				bgMusicAudioSource.Stop();//background music
			}
		}
	}
	
	public void playButtonClickSound ()
	{
		
		if(StaticVariables.soundsEnabled)
		{
			buttonClickSource.Play();
		}
		
	}
	//stop sound if it is running
	public void stopWalkingSound() {
		// Stops all three movement sources together, whichever one the current gait started; this
		// runs even while sounds are disabled.
		trotClipSource.Stop ();
		walkSource.Stop ();
		runSource.Stop ();
	}
}
