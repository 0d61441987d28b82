/*
 * Plays one-off sound effects by name from the Resources "Sound" folder. Each playSound call adds
 * its own AudioSource component to this object and Update destroys the ones that have finished, so
 * effects can overlap. playSpSound instead reuses one source created by Init, which must run
 * before it. PlaySoundEffect adds a distance cut-off measured from the main character.
 */
using System.Collections;
using UnityEngine;

// Sound Manager , single ton
// must be attached to gameObject that have AudioSource component only
public class SoundManager : MonoBehaviour 
{
    public static SoundManager _instance;
    protected bool myInitFlag = false;
    
    // int currentSongID
    private int myCurrentSourceIndex;

    private ArrayList myAudioSourceList = new ArrayList();
    private AudioSource mySpAudioSource;
    
    /// <summary>
    /// Only stored by setVolume and read back by getVolume; the play methods take their volume from
    /// Game settings instead.
    /// </summary>
    private float myVolValue;
    
    private void Awake()
    {
        _instance = this;
    }
    
    public static SoundManager getInstance()
    {
        return _instance;
    }

    // have to init before use
    public void Init()
    {
        mySpAudioSource = 
            gameObject.AddComponent("AudioSource") as AudioSource;
        mySpAudioSource.loop = false;
        mySpAudioSource.playOnAwake = false;
        
        myInitFlag = true;
    }
    
    public void setVolume(float vol)
    {
        myVolValue = vol;
    }
    
    public float getVolume()
    {
        return myVolValue;
    }
    
    public void PlaySoundEffect(string soundName, Vector3 position)
    {
        if(MainChar.getInstance() == null)
        {
            return;
        }
        
        float disMagnitude =  
            Vector3.Distance (MainChar.getInstance().transform.position, 
                              position);
        
        // Sounds more than 10 units from the main character are dropped; exactly 10 still plays,
        // and nothing plays while no main character exists.
        if(disMagnitude > 10)
        {
            return;
        }
        
        playSound (soundName);
    }
    
    // play the audio clip by name
    public void playSound(string soundName)
    {
        AudioClip newSoundAudioClip = 
            Resources.Load ("Sound/" + soundName) as AudioClip;
        
        // A fresh component per sound, so a new effect never cuts off one still playing.
        AudioSource currentSource
            = gameObject.AddComponent("AudioSource") as AudioSource;
        
        currentSource.loop = false;
        currentSource.playOnAwake = false;
        currentSource.clip = newSoundAudioClip;
        currentSource.volume = Game.getInstance().myVal_MasterVol * 
                               Game.getInstance().myVal_SFXVol;
        currentSource.Play();
        
        myAudioSourceList.Add (currentSource);
    }
    
    public void playSpSound(string soundName)
    {
        AudioClip newSoundAudioClip = 
            Resources.Load ("Sound/" + soundName) as AudioClip;
        
        mySpAudioSource.clip = newSoundAudioClip;
        
        mySpAudioSource.volume = Game.getInstance().myVal_MasterVol * 
                                 Game.getInstance().myVal_SFXVol;
        // PlayOneShot lets repeated calls overlap on the same source.
        mySpAudioSource.PlayOneShot (newSoundAudioClip);
    }
    
    private void Update()
    {
        // Walks backwards so RemoveAt does not shift entries still to be checked; a source is
        // removed on the first frame it is no longer playing.
        for(int i = myAudioSourceList.Count - 1; i >= 0; i--)
        {
            AudioSource currentSource = myAudioSourceList[i] as AudioSource;
            if(!currentSource.isPlaying)
            {
                myAudioSourceList.RemoveAt(i);
                Destroy(currentSource);
                currentSource = null;
            }
        }
    }
}
