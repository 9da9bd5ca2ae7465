/*
 * Plays all game audio from one object that persists across scenes and owns eight AudioSource
 * components in a fixed order: music, environment, pause, loop and four effect channels. Awake
 * reads a text resource in which each line is a comma-separated list of clip names for one sound
 * group. Every play call loads a clip by putting rootName before one of those names. Effect calls
 * pick a random name in a range, skip it if that clip is already playing on an effect or pause
 * channel, and send it to the first free effect channel, or to the pause channel while paused is
 * set. Coroutines fade the master volume, chain music tracks and keep cycling environment sounds
 * until Off stops them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
 
[System.Serializable]
public class AudioManager : MonoBehaviour
{
    AudioListener listener;
    /// <summary>
    /// Set in Awake from the GameObject's AudioSource components by position; see Awake for the
    /// order they must be in.
    /// </summary>
    AudioSource musicSource;
    AudioSource envSource;
    /// <summary>
    /// Four one-shot effect channels, filled in order from 1 to 4; when all four are playing,
    /// channel 1 is cut off and reused.
    /// </summary>
    AudioSource sfxSource1;
    AudioSource sfxSource2;
    AudioSource sfxSource3;
    AudioSource sfxSource4;
    /// <summary>
    /// Takes effects requested while paused is true, plus the click that Pause plays; Pause never
    /// pauses this source.
    /// </summary>
    AudioSource pauseSource;
    /// <summary>
    /// Holds the single looping effect that GameplayLoop starts and stops.
    /// </summary>
    AudioSource loopSource;
    
    /// <summary>
    /// Prefix put before every resource path, both for the sound list file and for each clip name;
    /// for example, "Audio/" plus "click" loads "Audio/click".
    /// </summary>
    public string rootName;
    /// <summary>
    /// Resource path of the sound list, relative to rootName, read once in Awake.
    /// </summary>
    public string sounds;
    
    /// <summary>
    /// Clip name lists, one per line of the sound list file; effect methods index them with clipMin
    /// and clipMax.
    /// </summary>
    public string[] gameplaySoundsS;
    public string[] uiSoundsS;
    public string[] characterKuSoundsS;
    public string[] characterKaSoundsS;
    public string[] characterLoSoundsS;
    public string[] messageSoundsS;
    public string[] miscSoundsS;
    
    /// <summary>
    /// Indexed by Music and MusicLead.
    /// </summary>
    public string[] musicS;
    
    /// <summary>
    /// Environment picks from one of these ten lists, chosen by its stage argument from 1 to 10.
    /// </summary>
    public string[] environmentSoundsLvl1S;
    public string[] environmentSoundsLvl2S;
    public string[] environmentSoundsLvl3S;
    public string[] environmentSoundsLvl4S;
    public string[] environmentSoundsLvl5S;
    public string[] environmentSoundsLvl6S;
    public string[] environmentSoundsLvl7S;
    public string[] environmentSoundsLvl8S;
    public string[] environmentSoundsLvl9S;
    public string[] environmentSoundsLvl10S;
    
    //tracks
    public bool paused;
    /// <summary>
    /// Bounds in seconds of the random wait Environment takes before each new environment clip;
    /// Random.Range on floats can return either bound.
    /// </summary>
    public float minLoop = 8.0f;
    public float maxLoop = 15.0f;
    
    public AudioSource tempSourceHolder;
    
    /// <summary>
    /// Must run before any play call, since every other method uses the sources and lists set here.
    /// DontDestroyOnLoad keeps this object, its sources and its running coroutines across scene
    /// loads.
    /// </summary>
    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Loads rootName+sounds as a TextAsset and splits it on newline characters; the file needs
        // at least 18 lines, because entries 0 to 17 are read below.
        var listFile = Resources.Load(rootName+sounds) as TextAsset;
        var audioLines = listFile.text.Split("\n"[0]);
        
        // GetComponents returns the sources in their order on the GameObject, so that order
        // decides each channel's role; at least eight sources are needed.
        var sourceArray = gameObject.GetComponents(typeof(AudioSource));
        
        listener = (AudioListener)FindObjectOfType(typeof(AudioListener));
        
        // Role by position: 0 music, 1 environment, 2 pause, 3 loop, and 4 to 7 are effect
        // channels 1 to 4.
        musicSource = (AudioSource)sourceArray[0];
        envSource = (AudioSource)sourceArray[1];
        pauseSource = (AudioSource)sourceArray[2];
        loopSource = (AudioSource)sourceArray[3];
        sfxSource1 = (AudioSource)sourceArray[4];
        sfxSource2 = (AudioSource)sourceArray[5];
        sfxSource3 = (AudioSource)sourceArray[6];
        sfxSource4 = (AudioSource)sourceArray[7];
        
        // Starting levels only; Music, MusicLead and Environment overwrite them on each call.
        musicSource.volume = 0.1f;
        envSource.volume = 0.2f;

        // Check sounds in audioSources.Text
        // UI
        gameplaySoundsS = audioLines[0].Split(","[0]);
        // Each line becomes one group's name array, and index i of the array is clip number i for
        // that group's methods. Pause needs index 10 of this UI list.
        uiSoundsS = audioLines[1].Split(","[0]);
        
        // Characters
        characterKuSoundsS = audioLines[2].Split(","[0]);
        characterKaSoundsS = audioLines[3].Split(","[0]);
        characterLoSoundsS = audioLines[4].Split(","[0]);
        
        // Messages
        messageSoundsS = audioLines[5].Split(","[0]);
        
        // Misc
        miscSoundsS = audioLines[6].Split(","[0]);
        
        // Music
        musicS = audioLines[7].Split(","[0]);
        
        // Environment Sounds 
        environmentSoundsLvl1S = audioLines[8].Split(","[0]);
        // File entries 8 to 17, counted from zero, map to Environment stages 1 to 10.
        environmentSoundsLvl2S = audioLines[9].Split(","[0]);
        environmentSoundsLvl3S = audioLines[10].Split(","[0]);
        environmentSoundsLvl4S = audioLines[11].Split(","[0]);
        environmentSoundsLvl5S = audioLines[12].Split(","[0]);
        environmentSoundsLvl6S = audioLines[13].Split(","[0]);
        environmentSoundsLvl7S = audioLines[14].Split(","[0]);
        environmentSoundsLvl8S = audioLines[15].Split(","[0]);
        environmentSoundsLvl9S = audioLines[16].Split(","[0]);
        environmentSoundsLvl10S = audioLines[17].Split(","[0]);
        }
        
        // Pause
        public virtual void MasterPause()
        {
            // Flips the global AudioListener.pause flag, so a second call restores the earlier
            // state; it is separate from the paused field and from Pause.
            if(AudioListener.pause == false)
                AudioListener.pause = true;
            else
                AudioListener.pause = false;
        }

        // Master
        public virtual IEnumerator MasterFadeIn(float timer)
        {   
            // Run with StartCoroutine. Each frame i grows by Time.deltaTime/timer, so volume rises
            // from 0 to 1 over about timer seconds. With timer 2 at 60 frames a second, i gains
            // about 0.0083 per frame and the loop ends after about 120 frames. Lerp clamps i, so
            // the frame where i passes 1 sets exactly 1. A timer of 0 gives an infinite step and
            // jumps straight to full volume.
            float start = 0;
            var end = 1f;
            var i = 0f;
            var step = 1/timer;
        
            while(i <= 1f){
                // Uses scaled time, so the fade does not advance while Time.timeScale is 0.
                i += step * Time.deltaTime;
                AudioListener.volume = Mathf.Lerp(start, end, i);
                yield return null;
            }
        }
            
        public virtual IEnumerator MasterFadeOut(float timer)
        {   
            // Mirror of MasterFadeIn that takes AudioListener.volume from 1 down to 0. It starts
            // at 1 whatever the current volume is, and leaves the listener silent until
            // MasterSoundOn or MasterFadeIn runs.
            var start = 1f;
            float end = 0;
            var i = 0f;
            var step = 1/timer;
        
            while(i <= 1f){
                i += step * Time.deltaTime;
                AudioListener.volume = Mathf.Lerp(start, end, i);
                yield return null;
            }
        }
        
        public virtual void MasterSoundOn()
        {
            // Sets full master volume at once; this also restores sound after MasterFadeOut or
            // after a fade cut short by Off.
            AudioListener.volume = 1;
        }

        // Music
        public virtual IEnumerator MusicLead(int clip1, int clip2, float audioLevel)
        {
            // Run with StartCoroutine. Plays clip1 as an intro, waits for its length in scaled
            // seconds, then switches to clip2 on loop. loop is not reset before clip1, so after a
            // Music call clip1 repeats until the wait ends. Off cancels the pending switch; a
            // Music call made during the wait is replaced by clip2 when the wait ends.
            musicSource.volume = audioLevel;
            musicSource.Stop();
            musicSource.clip = Resources.Load(rootName+musicS[clip1]) as AudioClip;
            musicSource.Play();
            yield return new WaitForSeconds(musicSource.clip.length);
            musicSource.Stop();
            musicSource.clip = Resources.Load(rootName+musicS[clip2]) as AudioClip;
            musicSource.loop = true;
            musicSource.Play();
        }

        public virtual void Music(int clip, float audioLevel)
        {
            // Replaces whatever is playing on the music channel at once and loops clip, which is
            // an index into musicS.
            musicSource.volume = audioLevel;
            musicSource.Stop();
            musicSource.clip = Resources.Load(rootName+musicS[clip]) as AudioClip;
            musicSource.loop = true;
            musicSource.Play();
        }

        // Gameplay
        public virtual void Gameplay(int clipMin, int clipMax, float audioLevel)
        {   
            // Plays one random gameplay effect on a shared channel; the method returns early
            // without playing when the chosen clip is already playing.
            AudioSource source = null;
            int clipChosen;
            // Random.Range on ints leaves out its maximum, so clipMax+1 makes the range inclusive.
            // clipMin 2 and clipMax 4 pick 2, 3 or 4 with equal chance, and equal bounds always
            // pick that one index.
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            // Loaded again on each call; the check below compares this clip with each channel's
            // current clip and ignores the music and loop channels.
            var clip = Resources.Load(rootName+gameplaySoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            // The channel was chosen by checking only the earlier channels: the first free one
            // from 1 to 4 is used even if a later one is busy. With 1 and 3 busy and 2 free,
            // channel 2 plays. With all four busy, channel 1 is cut off. While paused is true,
            // pauseSource is used however busy it is.
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }
        public virtual void GameplayLoop(int clip, bool toggle, float audioLevel)
        {
            // clip must be a valid index into gameplaySoundsS even when toggle is false, because
            // the load comes first.
            var clipPlay = Resources.Load(rootName+gameplaySoundsS[clip]) as AudioClip;
            // Volume is set before the same-clip check, so repeating a call for the loop already
            // playing only changes its level without restarting it.
            loopSource.volume = audioLevel;
            
            if(toggle == true)
            {
                if(loopSource.isPlaying == true && loopSource.clip == clipPlay) return;
                loopSource.clip = clipPlay;
                loopSource.loop = true;
                loopSource.Play();
            }
            else
            {
                // Stops whatever is looping on loopSource, not only the clip named by clip; the
                // clip stays assigned.
                loopSource.Stop();
            }
        }

        // SFX UI
        public virtual void UI(int clipMin, int clipMax, float audioLevel)
        {   
            // Same selection, duplicate check and channel routing as Gameplay, drawing from
            // uiSoundsS; effects from every group share the four effect channels and the pause
            // channel.
            AudioSource source = null;
            int clipChosen;
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            var clip = Resources.Load(rootName+uiSoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }

        // SFX Environment
        public virtual IEnumerator Environment(int stage, float audioLevel)
        {   
            // Run with StartCoroutine. Each round picks a random clip from the stage's list, where
            // any index from 0 to Length-1 can come. It waits minLoop to maxLoop seconds, then
            // cuts the current environment clip and plays the new one on envSource. Starting this
            // again while a cycle runs adds a second cycle on the same source.
            AudioSource source = null;
            AudioClip clip = null;
            float timeLoop;
            int clipIndex;
            
            source = envSource;
            // audioLevel applies only to the first round; every later round is started with 0.2.
            source.volume = audioLevel;
            
            // A stage outside 1 to 10 matches no case, so clip stays null and the source is given
            // no clip.
            switch(stage)
            {
                case 1:
                    clipIndex = Random.Range(0, environmentSoundsLvl1S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl1S[clipIndex]) as AudioClip;
                    break;
                case 2:
                    clipIndex = Random.Range(0, environmentSoundsLvl2S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl2S[clipIndex]) as AudioClip;
                    break;
                case 3:
                    clipIndex = Random.Range(0, environmentSoundsLvl3S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl3S[clipIndex]) as AudioClip;
                    break;
                case 4:
                    clipIndex = Random.Range(0, environmentSoundsLvl4S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl4S[clipIndex]) as AudioClip;
                    break;
                case 5:
                    clipIndex = Random.Range(0, environmentSoundsLvl5S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl5S[clipIndex]) as AudioClip;
                    break;
                case 6:
                    clipIndex = Random.Range(0, environmentSoundsLvl6S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl6S[clipIndex]) as AudioClip;
                    break;
                case 7:
                    clipIndex = Random.Range(0, environmentSoundsLvl7S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl7S[clipIndex]) as AudioClip;
                    break;
                case 8:
                    clipIndex = Random.Range(0, environmentSoundsLvl8S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl8S[clipIndex]) as AudioClip;
                    break;
                case 9:
                    clipIndex = Random.Range(0, environmentSoundsLvl9S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl9S[clipIndex]) as AudioClip;
                    break;
                case 10:
                    clipIndex = Random.Range(0, environmentSoundsLvl10S.Length);
                    clip = Resources.Load(rootName+environmentSoundsLvl10S[clipIndex]) as AudioClip;
                    break;
            }
            
            timeLoop = Random.Range(minLoop, maxLoop);
            // The clip is picked before the wait, so with the default bounds each clip plays for 8
            // to 15 seconds before the next round stops it, or less if it is shorter.
            yield return new WaitForSeconds(timeLoop);
            
            source.Stop();
            source.clip = clip;
            source.Play();
            
            // Each round starts a fresh coroutine instead of looping, and this one then ends; the
            // chain runs until Off calls StopAllCoroutines.
            StartCoroutine(Environment(stage, 0.2f));
        }

        // Character
        public virtual void CharacterKu(int clipMin, int clipMax, float audioLevel)
        {   
            // Gameplay's logic over characterKuSoundsS; a fifth sound of any group while four are
            // playing cuts off channel 1.
            AudioSource source = null;
            int clipChosen;
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            var clip = Resources.Load(rootName+characterKuSoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }
        public virtual void CharacterKane(int clipMin, int clipMax, float audioLevel)
        {   
            // Gameplay's logic over characterKaSoundsS, sharing the same effect and pause
            // channels.
            AudioSource source = null;
            int clipChosen;
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            var clip = Resources.Load(rootName+characterKaSoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }
        public virtual void CharacterLono(int clipMin, int clipMax, float audioLevel)
        {   
            // Gameplay's logic over characterLoSoundsS, sharing the same effect and pause
            // channels.
            AudioSource source = null;
            int clipChosen;
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            var clip = Resources.Load(rootName+characterLoSoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }

        // Messages
        public virtual void Message(int clipMin, int clipMax, float audioLevel)
        {   
            // Gameplay's logic over messageSoundsS; messages get no priority and can be skipped or
            // cut off like any effect.
            AudioSource source = null;
            int clipChosen;
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            var clip = Resources.Load(rootName+messageSoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }
        
        // SFX Misc
        public virtual void Misc(int clipMin, int clipMax, float audioLevel)
        {   
            // Gameplay's logic over miscSoundsS, sharing the same effect and pause channels.
            AudioSource source = null;
            int clipChosen;
            clipChosen = Random.Range(clipMin, clipMax+1);
            
            var clip = Resources.Load(rootName+miscSoundsS[clipChosen]) as AudioClip;
            
            // Check for same sounds playing to prevent overlap
            if(pauseSource.isPlaying == true && pauseSource.clip == clip) return;
            else if(sfxSource1.isPlaying == true && sfxSource1.clip == clip) return;
            else if(sfxSource2.isPlaying == true && sfxSource2.clip == clip) return;
            else if(sfxSource3.isPlaying == true && sfxSource3.clip == clip) return;
            else if(sfxSource4.isPlaying == true && sfxSource4.clip == clip) return;
            
            // Check and use available audio source
            if(paused == true)
                source = pauseSource;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true && sfxSource4.isPlaying == true)
                source = sfxSource1;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true && sfxSource3.isPlaying == true)
                source = sfxSource4;
            else if(sfxSource1.isPlaying == true && sfxSource2.isPlaying == true)
                source = sfxSource3;
            else if(sfxSource1.isPlaying == true)
                source = sfxSource2;
            else
                source = sfxSource1;
            
            source.volume = audioLevel;
            source.clip = clip;
            source.loop = false;
            source.Play();
        }
        
        // Supportive Script Coroutine
        public virtual void Off()
        {
            // Ends every coroutine started on this component, including environment cycles, fades
            // and a pending MusicLead switch. A fade stopped partway leaves AudioListener.volume
            // where it was. All eight channels are then stopped and their clips cleared. paused is
            // left as it was; KillSFX resets it.
            StopAllCoroutines();
            
            musicSource.Stop();
            envSource.Stop();
            sfxSource1.Stop();
            sfxSource2.Stop();
            sfxSource3.Stop();
            sfxSource4.Stop();
            pauseSource.Stop();
            loopSource.Stop();
            
            musicSource.clip = null;
            envSource.clip = null;
            pauseSource.clip = null;
            loopSource.clip = null;
            sfxSource1.clip = null;
            sfxSource2.clip = null;
            sfxSource3.clip = null;
            sfxSource4.clip = null;
        }

        public virtual void KillSFX()
        {
            // Stops and clears the effect, pause and loop channels but leaves music and
            // environment playing.
            sfxSource1.Stop();
            sfxSource2.Stop();
            sfxSource3.Stop();
            sfxSource4.Stop();
            pauseSource.Stop();
            loopSource.Stop();
            
            loopSource.clip = null;
            pauseSource.clip = null;
            sfxSource1.clip = null;
            sfxSource2.clip = null;
            sfxSource3.clip = null;
            sfxSource4.clip = null;
            
            // Resetting paused sends the next effects to the four effect channels again instead of
            // pauseSource.
            paused = false;
        }
        
        // Pause Functions
        public virtual void Pause(bool on)
        {
            // Plays entry 10 of uiSoundsS on pauseSource as a one-shot both when pausing and when
            // unpausing, so the UI list needs at least 11 names. pauseSource is never paused, so
            // this click and any effects routed there while paused keep playing.
            pauseSource.PlayOneShot(Resources.Load(rootName+uiSoundsS[10]) as AudioClip);

            // For Pausing
            if(on == true)
            {
                // Idle channels drop their clips before pausing because unpausing calls Play on
                // every effect channel and on the loop channel, and a finished clip left assigned
                // would be played again.
                if(sfxSource1.isPlaying == false)
                    sfxSource1.clip = null;
                if(sfxSource2.isPlaying == false)
                    sfxSource2.clip = null;
                if(sfxSource3.isPlaying == false)
                    sfxSource3.clip = null;
                if(sfxSource4.isPlaying == false)
                    sfxSource4.clip = null;
                if(loopSource.isPlaying == false)
                    loopSource.clip = null;
                    
                // From here, effect calls go to pauseSource until Pause(false) or KillSFX.
                paused = true;
                
                // envSource and pauseSource keep running; only music, effects and the loop are
                // paused.
                musicSource.Pause();
                sfxSource1.Pause();
                sfxSource2.Pause();
                sfxSource3.Pause();
                sfxSource4.Pause();
                loopSource.Pause();
            }
            // For Unpausing
            else if(on == false)
            {
                paused = false;

                // Play is called on every channel paused above; music keeps its clip from before
                // the pause, and effect channels cleared when pausing have no clip to play.
                musicSource.Play();
                sfxSource1.Play();
                sfxSource2.Play();
                sfxSource3.Play();
                sfxSource4.Play();
                loopSource.Play();
            }
        }
    }
