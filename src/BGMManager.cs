/*
 * Plays looping background music chosen by name from the clips loaded out of the Resources "BGM"
 * folder, through the AudioSource on the same object. Init, which changeBGM also calls lazily,
 * must run first because it is the only place the AudioSource is fetched. Playback follows
 * myPlayFlag: playBGM and Stop only set or clear the flag, and FixedUpdate then starts or stops
 * the AudioSource to match once the current clip is ready.
 */
using UnityEngine;

// BackGround Music Manager class, single ton class
// must be attached to gameObject that have AudioSource component only
public class BGMManager : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so the last BGMManager to wake becomes the instance returned by getInstance.
    /// </summary>
    public static BGMManager _instance;
    protected Object[] myAudioList;
    protected bool myInitFlag = false;
    private AudioSource myAudioSource;
    protected int myCurrentClipId = 0;       // int currentSongID
    public AudioClip myCurrentClip;
    protected bool myPlayFlag = false;         // bool is playing
    
    private void Awake()
    {
        _instance = this;
    }
    
    public static BGMManager getInstance()
    {
        return _instance;
    }
    
    // have to init before use
    public void Init()
    {
        // already init skip
        if(myInitFlag == true)
        {
            return;
        }

        // load all audio from resources
        myAudioList = Resources.LoadAll("BGM", typeof(AudioClip));

        myAudioSource = GetComponent<AudioSource>();
        
        myInitFlag = true;
        
        // stop
        myAudioSource.Stop();
    }
    
    // playing 
    public void changeBGM(string AudioClipName)
    {
        if(myInitFlag == false)
        {
            Init();
        }
    
        // Linear search by name; when nothing matches, the previous clip stays assigned and only a
        // log line is written.
        for(int i = 0; i < myAudioList.Length; i++)
        {
            if(myAudioList[i].name.CompareTo(AudioClipName) == 0)
            {
                myCurrentClip = myAudioList[i] as AudioClip;
                myAudioSource.clip = myCurrentClip;
                myCurrentClipId = i;
                return;
            }
        }
        
        Debug.Log ("No Clip Found!!! Name = " + AudioClipName);
    }

    public void playBGM()
    {
        // Volume is the product of two Game settings, e.g. master 0.8 times music 0.5 gives 0.4.
        myAudioSource.volume = Game.getInstance().myVal_MasterVol *
                               Game.getInstance().myVal_MusicVol;
        myAudioSource.loop = true;
        myPlayFlag = true;
    }
    
    public void Pause()
    {
        myAudioSource.Pause();
    }
    
    public void Resume()
    {
        myAudioSource.Play();
    }
    
    public void Stop()
    {
        myPlayFlag = false;
    }
    
    public void Reset()
    {
        myAudioSource.time = 0;
    }
    
    public void setMute(bool isMute)
    {
        myAudioSource.mute = isMute;
    }
    
    public bool getIsMute()
    {
        return myAudioSource.mute;
    }
    
    public void setVolume(float vol)
    {
        myAudioSource.volume = vol;
    }
    
    public float getVolume()
    {
        return myAudioSource.volume;
    }
    
    private void FixedUpdate()
    {
        if(myInitFlag == false)
        {
            return;
        }
        
        // Acts only once changeBGM has found a clip: playback starts when the flag is set and the
        // clip reports ready, and stops when the flag is cleared.
        if(myCurrentClip != null)
        {
            if(!myAudioSource.isPlaying && myCurrentClip.isReadyToPlay 
                    && myPlayFlag == true)
            {
                myAudioSource.Play();
            }
            else if (myAudioSource.isPlaying && myPlayFlag == false)
            {
                myAudioSource.Stop();
            }
        }
    }
}
