/*
 * One course of a vocabulary type, linked back to its TypeModel and holding its list of options.
 * The four-argument constructor sets only the string fields and leaves typeModel and
 * listCourseOptionModel null.
 */
using UnityEngine;
using System.Collections.Generic;

public class CourseModel {
    public TypeModel typeModel;
	public string mId;    
    public string mName;    
    public string mSort;
    public string mCourse;
    public List<CourseOptionModel> listCourseOptionModel;
    public CourseModel()
    {
    }
    public CourseModel(string id, string name, string sort, string course)
    {
        mId = id;
        mName = name;
        mSort = sort;
        mCourse = course;
    }
}
