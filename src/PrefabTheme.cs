/*
 * Applies a theme to a level piece. Children are grouped by tag into platforms, objects and
 * obstacles, and each child's selection component is then given the theme name. Start does the
 * grouping and then calls SetTheme, which groups the children again before passing the theme on.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabTheme : MonoBehaviour {

	Transform myTrans;
	public string themeName;

	public List<GameObject> platforms = new List<GameObject>();
	public List<GameObject> objects = new List<GameObject>();
	public List<GameObject> obstacles = new List<GameObject>();

	// Use this for initialization
	void Start () {
		myTrans = transform;
		SetGO();
		SetTheme(themeName);
	}

	void SetGO() {

		// The lists are cleared first so that grouping again adds no duplicates; children without
		// one of the three tags are only logged.
		platforms.Clear();
		objects.Clear();
		obstacles.Clear();

		for (int i = 0; i < myTrans.childCount; i++)
		{
			Transform child = myTrans.GetChild(i);
			
			if(child.transform.tag == "platform")
			{
				platforms.Add(child.gameObject);
			}
			else if(child.transform.tag == "object")
			{
				objects.Add(child.gameObject);
			}
			else if(child.transform.tag == "obstacle")
			{
				obstacles.Add(child.gameObject);
			}
			else
			{
				Debug.Log(child.name + " No TAG!!!!!!!!!!!");	
			}
		}
	}

	public void SetTheme(string name) {

		name = themeName;
		Debug.Log (name);
		SetGO();
		for(int i = 0; i < platforms.Count; i++)
		{
			// Each child in a group must carry the matching component (PlatformSelection,
			// ObjectSelection or ObstacleSelection), or GetComponent returns null here.
			platforms[i].GetComponent<PlatformSelection>().SetPlatformTexture(themeName);
		}
		for(int i = 0; i < objects.Count; i++)
		{
			objects[i].GetComponent<ObjectSelection>().SetObjects(themeName);
		}
		for(int i = 0; i < obstacles.Count; i++)
		{
			obstacles[i].GetComponent<ObstacleSelection>().SetObstacles(themeName);
		}
	}
}
