/*
 * Plays sound through three AudioSources: voice, looping background and effects. Start looks them
 * up by object name, loads the main menu music from Resources and plays it only when the stored
 * switch allows it. The switch is a persisted "TURN_ON_OFF_AUDIO" value of Y or N, copied into the
 * static mEnableAudio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{

    public AudioSource m_AudioVoice;
    public AudioSource m_AudioBackground;
    public AudioSource m_AudioEffect;
    public static AudioClip ac_mainMenu;
    public static AudioClip ac_finish_study_lets_exam;
    private AudioClip ac_finish_score;
    public AudioClip ac_where_is_suffix;
    public AudioClip au_where_is_prefix;
    public AudioClip ac_prePlay;


    /// <summary>
    /// Only the path-based loaders check this flag and return null while it is false; the other
    /// play methods play whatever clip they are given.
    /// </summary>
    public static bool mEnableAudio = false;

    void Start()
    {
        m_AudioVoice = GameObject.Find("Audio_Voice").GetComponent<AudioSource>();
        m_AudioBackground = GameObject.Find("Audio_Background").GetComponent<AudioSource>();
        m_AudioEffect = GameObject.Find("Audio_Effect").GetComponent<AudioSource>();

        // The clip is static, so changeMainMenuBGM can replace it later for every later
        // playAudioBackground call.
        loadMainMenuBGM();

        mEnableAudio = isTurnOnAudio();
        //播放背景音乐,暂时就只有一首主界面的BGM
        if (mEnableAudio)
        {
            // With forceRestart false, the music is not restarted if the same clip is already
            // playing.
            playAudioBackground(ac_mainMenu, false);
        }


        SoundAction.turnOnOffAudioTexture();
    }

    //读取主页面的BGM
    public void loadMainMenuBGM()
    {
        ac_mainMenu = Resources.Load("Data/common/main_bgm") as AudioClip;
    }

    public void changeMainMenuBGM(AudioClip ac)
    {
        ac_mainMenu = ac;
    }

    // Update is called once per frame
    void Update()
    {

    }


    /**
     * 加载人声(朗读单词、例句等）
     */
    public void playAudioVoice(AudioClip ac, bool isRecord)
    {
        m_AudioVoice.clip = ac;
        m_AudioVoice.Play();
        if (isRecord)
        {
            // Only recorded clips are kept in ac_prePlay, so a later non-recorded clip leaves the
            // previous one there.
            ac_prePlay = ac;
        }
    }

    /**
     * 计算音频总时长
     */
    public float getAudiosTimeLength(List<AudioClip> acs)
    {
        float totalLength = 0;
        for (int i = 0; i < acs.Count; i++)
        {
            // Sums AudioClip.length in seconds; an empty list gives 0.
            totalLength += acs[i].length;
        }
        return totalLength;
    }

    /// <summary>
    /// Returns a coroutine, so it does nothing unless passed to StartCoroutine.
    /// </summary>
    public IEnumerator DelayPlayAudioVoice(AudioClip ac, float delay, bool isRecord)
    {
        yield return new WaitForSeconds(delay);
        playAudioVoice(ac, isRecord);
    }

    public void stopAudioVoice()
    {
        if (m_AudioVoice != null)
        {
            m_AudioVoice.Stop();
        }
    }

    /**
    * 加载背景音乐(循环播放）
    */
    public void playAudioBackground(AudioClip ac, bool forceRestart)
    {

        if (ac != null)
        {
            // Restarts the clip only when forced, when nothing is playing, or when a different
            // clip is playing; the same clip keeps running without jumping back. A null clip is
            // ignored.
            if (forceRestart)
            {
                m_AudioBackground.clip = ac;
                m_AudioBackground.Play();
            }
            else
            {
                if (!m_AudioBackground.isPlaying)
                {
                    m_AudioBackground.clip = ac;
                    m_AudioBackground.Play();
                }
                else
                {
                    if (!m_AudioBackground.clip.Equals(ac))
                    {
                        m_AudioBackground.clip = ac;
                        m_AudioBackground.Play();
                    }
                }
            }
        }
    }

    /**
     * 停止背景音乐
     */
    public void stopAudioBackground()
    {
        if (m_AudioBackground != null)
        {
            m_AudioBackground.Stop();
        }
    }

    /**
     * 加载音效
     */
    public void playAudioEffect(AudioClip ac)
    {
        m_AudioEffect.clip = ac;
        m_AudioEffect.Play();
    }

    /**
    * 按路径加载并播放音效
    */
    public AudioClip playAudioEffectByPath(string path)
    {
        AudioClip obj = null;
        if (mEnableAudio)
        {
            AudioClip ac = Resources.Load(path) as AudioClip;
            if (ac != null)
            {
                obj = ac;
                playAudioEffect(ac);
            }
        }
        return obj;
    }

    /**
    * 按路径获取音效
    */
    public AudioClip getAudioClipByPath(string path)
    {
        AudioClip obj = null;
        if (mEnableAudio)
        {
            AudioClip ac = Resources.Load(path) as AudioClip;
            if (ac != null)
            {
                obj = ac;
            }
        }
        return obj;
    }

    // 设置音乐源的音量,取值范围为0-1  
    public void setAudioVolume(string audioSourceParent, float volume)
    {
        // The object is found by name on every call.
        AudioSource audioSource = GameObject.Find(audioSourceParent).GetComponent<AudioSource>();

        if (audioSource != null)
        {
            audioSource.volume = volume;
        }

    }


    /**
     * 保存声音设置
     * */
    public static void saveTurnOnOffAudio(bool turnOnOff)
    {
        if (turnOnOff)
        {
            //开启音效
            PersistenceManager.setParam("TURN_ON_OFF_AUDIO", "Y");
        }
        else
        {
            //关闭音效
            PersistenceManager.setParam("TURN_ON_OFF_AUDIO", "N");
        }
    }

    /**
     * 判断是否播放音效
     * 
     * @return true 播放 false 不播放
     * */
    public static bool isTurnOnAudio()
    {

        // Defaults to "Y", so audio is on until a setting is saved. Any stored value other than
        // exactly "Y" means off.
        string isEnableAudio = PersistenceManager.getParam("TURN_ON_OFF_AUDIO", "Y");
        if (isEnableAudio.Equals("Y"))
        {
            //开启音效
            return true;
        }
        return false;
    }

}
