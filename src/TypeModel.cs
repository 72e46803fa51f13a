/*
 * A vocabulary type with its display and audio names and its list of courses. The constructor
 * stores only the names, and loadAudioClip turns the study audio and background music names into
 * AudioClips from Resources under Data/common.
 */
using UnityEngine;
using System.Collections.Generic;

public class TypeModel {
    public string mId;
    public string mName;
    public string mSort;
    public string mStudyAudio;
    public string mBackgroundMusic;
    public string mBackgroundPic;
    public AudioClip ac_studyAudio;
    public AudioClip ac_backgroundMusic;
    public List<CourseModel> listCourseModel;
    public TypeModel(string id, string name, string sort, string studyAudio, string backgroundMusic, string backgroundPic)
    {
        mId = id;
        mName = name;
        mSort = sort;
        mStudyAudio = studyAudio;
        mBackgroundMusic = backgroundMusic;
        mBackgroundPic = backgroundPic;
    }
    /// <summary>
    /// 加载音频文件
    /// </summary>
    public void loadAudioClip()
    {        
        // Either clip stays null when its name matches no AudioClip under that folder.
        string path="Data/common/" + mStudyAudio;
        ac_studyAudio = Resources.Load(path) as AudioClip;
        path = "Data/common/" + mBackgroundMusic;
        ac_backgroundMusic = Resources.Load(path) as AudioClip;
    }
}
