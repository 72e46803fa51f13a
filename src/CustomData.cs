/*
 * Attaches one object of any type to a GameObject through a CustomData component. Get and Set both
 * add the component when it is missing, so even a first read leaves a component behind and returns
 * null. The Component overloads forward to the owning GameObject, and a null target makes Get
 * return null and Set do nothing.
 */
using UnityEngine;

public class CustomData : MonoBehaviour
{
   

	private object data;

	/// <summary>
	/// Get the specified data from an object.
	/// </summary>
	/// <param name="go"></param>
	/// <returns></returns>
	public static object Get(GameObject go)
	{
		if (go == null )
            return null;
        
		var cd = go.GetComponent<CustomData>();
		if (cd == null)
			cd = go.AddComponent<CustomData>();

		return cd.data;
	}
	
	public static object Get(Component comp)
	{
		if (comp == null)
			return null;

		return Get(comp.gameObject);
	}

	/// <summary>
	/// Set the specified data to an object.
	/// </summary>
	/// <param name="go"></param>
	/// <param name="data"></param>
	public static void Set(GameObject go, object data)
	{
		if (go == null )
			return;

        var cd = go.GetComponent<CustomData>();
		if (cd == null)
			cd = go.AddComponent<CustomData>();

		cd.data = data;
	}
	
	public static void Set(Component comp, object data)
	{
		if (comp == null)
			return;

		Set(comp.gameObject, data);
	}

}
