/*
 * Saves and loads one text string under Application.persistentDataPath.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class FileUtil : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/**该方法使用于写入的为字符串（一行）*/
	public static void writeTxt(string fileName,string data){
		string path = Application.persistentDataPath+"//"+fileName;
		FileInfo t = new FileInfo(path);
		if(t.Exists){
			
			// Deleting any existing file first means each write replaces the earlier contents.
			File.Delete(path);
			
		}
		StreamWriter sw;
		if (!t.Exists) {
			sw = t.CreateText();
		}
		else {
			sw = t.AppendText();
		}
		sw.WriteLine(data);
		sw.Close();
		sw.Dispose();

	}

	/**该方法使用于读入的为字符串（一行）*/
	public static string readTxt(string fileName){
		string path = Application.persistentDataPath+"//"+fileName;
		StreamReader sr=null;
		try{
			sr = File.OpenText(path); 
		}catch(System.Exception){
			// A file that cannot be opened gives null instead of an exception.
			return null;
		}
		string data=null;
		string line;
		ArrayList arry=new ArrayList();
		while ((line = sr.ReadLine())!= null)
		{
			arry.Add(line);
			// Lines are joined with no separator, so a multi-line file comes back as one line, and
			// an empty file returns null.
			data+=line;
			
		}
		
		sr.Close();
		sr.Dispose();
		return data;

	}
}
