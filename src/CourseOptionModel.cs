/*
 * One vocabulary item: its id, word, picture and audio names, plus the AudioClips loaded from
 * those names. The constructor stores only the strings. loadAudioClip then turns two of the names
 * into clips from Resources. copyParams moves every field, including the clips and courseModel,
 * from one instance to another.
 */
using UnityEngine;

public class CourseOptionModel {
    public CourseModel courseModel;
    public string m_id;//语料id
    public string m_word;//语料名
    public string m_pic;//图片
    public string m_studyAudio;//英语发音
    public string m_questionAudio;//答题发音
    public string m_sort;//语料类别
    public string m_studyInfoAudio;//语料解释
    public string m_wordinfo;//详细描述
    public AudioClip ac_studyAudio;
    public AudioClip ac_studyInfoAudio;
    public AudioClip ac_questionAudio;


    public CourseOptionModel(string id, string word,string pic,string studyAudio,string questionAudio,string sort,string studyInfoAudio,string wordinfo)
    {
        m_id = id;
        m_word = word;
        m_pic = pic;
        m_studyAudio = studyAudio;
        m_questionAudio = questionAudio;
        m_sort = sort;
        m_studyInfoAudio = studyInfoAudio;
        m_wordinfo = wordinfo;
    }
    /// <summary>
    /// 加载音频格式
    /// </summary>
    public void loadAudioClip()
    {
        // Paths are relative to a Resources folder and carry no extension. A name that matches no
        // asset, or an asset that is not an AudioClip, leaves that clip null.
        string path="Data/course_stuff/word_audio/" + m_studyAudio;
        ac_studyAudio = Resources.Load(path) as AudioClip;
        path="Data/course_stuff/wordinfo_audio/" + m_studyInfoAudio;
        ac_studyInfoAudio = Resources.Load(path) as AudioClip;
    }
    /// <summary>
    /// 拷贝参数 到目标对象
    /// </summary>
    /// <param name="org"></param>
    /// <param name="copy"></param>
    public static void copyParams(CourseOptionModel org, CourseOptionModel copy)
    {
        copy.m_id = org.m_id;
        copy.m_word = org.m_word;
        copy.m_pic = org.m_pic;
        copy.m_questionAudio = org.m_questionAudio;
        copy.m_sort = org.m_sort;
        copy.m_studyAudio = org.m_studyAudio;
        copy.courseModel = org.courseModel;
        copy.ac_questionAudio = org.ac_questionAudio;
        copy.ac_studyAudio = org.ac_studyAudio;
        copy.ac_studyInfoAudio = org.ac_studyInfoAudio;
        copy.m_wordinfo = org.m_wordinfo;
        copy.m_studyInfoAudio = org.m_studyInfoAudio;
    }
}
