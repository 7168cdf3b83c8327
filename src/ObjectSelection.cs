/*
 * Themed scenery slot. SetObjects finds its eight children by name, moves itself to a random x on
 * its current side of centre, hides every variant, and then shows one of the two objects for the
 * given theme. The first object of a theme is shown two times in three.
 */
using UnityEngine;

public class ObjectSelection : MonoBehaviour {

	public int whichObj;
	Transform myTrans;

	public bool left;
	public float leftMin;
	public float leftMax;
	public float rightMin;
	public float rightMax;

	public GameObject greenObj1;
	public GameObject greenObj2;

	public GameObject snowObj1;
	public GameObject snowObj2;

	public GameObject desertObj1;
	public GameObject desertObj2;

	public GameObject cityObj1;
	public GameObject cityObj2;

	void Start () {
	
	}

	/// <summary>
	/// Children are matched by exact name; a child with any other name is only logged.
	/// </summary>
	void FindGO() {

		myTrans = transform;
		//------------------ Find All GO's ---------------//
		for(int i = 0; i < myTrans.childCount; i++)
		{
			Transform child = myTrans.GetChild(i);
	
			if(child.transform.name == "GreenObj1")
			{
				greenObj1 = child.gameObject;
			}
			else if(child.transform.name == "GreenObj2")
			{
				greenObj2 = child.gameObject;
			}
			else if(child.transform.name == "SnowObj1")
			{
				snowObj1 = child.gameObject;
			}
			else if(child.transform.name == "SnowObj2")
			{
				snowObj2 = child.gameObject;
			}
			else if(child.transform.name == "DesertObj1")
			{
				desertObj1 = child.gameObject;
			}
			else if(child.transform.name == "DesertObj2")
			{
				desertObj2 = child.gameObject;
			}
			else if(child.transform.name == "CityObj1")
			{
				cityObj1 = child.gameObject;
			}
			else if(child.transform.name == "CityObj2")
			{
				cityObj2 = child.gameObject;
			}
			else
			{
				Debug.Log(child.name + " No TAG!!!!!!!!!!!");	
			}
		}
	}

	void SetAllGOOff() {

		// Repositioning happens here, so every SetObjects call also draws a new x position.
		RandomizePosition();

		greenObj1.SetActive(false);
		greenObj2.SetActive(false);
	
		snowObj1.SetActive(false);
		snowObj2.SetActive(false);
	
		desertObj1.SetActive(false);
		desertObj2.SetActive(false);
	
		cityObj1.SetActive(false);
		cityObj2.SetActive(false);
	}

	void RandomizePosition() {

		myTrans = transform;

		// The side comes from the current x: x > 0 counts as right, and x of 0 or less counts as
		// left. The new x is drawn from that side's range and y and z are kept; for example, x = 2
		// with rightMin 1 and rightMax 3 gives a new x between 1 and 3.
		if(myTrans.localPosition.x > 0){left = false;}else{left = true;}

		if(left)
		{
			myTrans.localPosition = new Vector3(Random.Range(leftMin,leftMax),myTrans.localPosition.y,myTrans.localPosition.z);
		}
		else
		{
			myTrans.localPosition = new Vector3(Random.Range(rightMin,rightMax),myTrans.localPosition.y,myTrans.localPosition.z);
		}
	}
	
	public void SetObjects(string themeName) {

		//------------------ Find All GO's -----------//
		FindGO();
		//--------------------------------------------//
		SetAllGOOff();

		// The integer overload excludes the upper bound, so whichObj is 0, 1 or 2; 0 and 1 pick
		// the first object and 2 picks the second.
		whichObj = Random.Range (0,3);
		if(themeName == "green")
		{
			if(whichObj < 2)
			{
				greenObj1.SetActive(true);
			}
			else
			{
				greenObj2.SetActive(true);
			}
		}
		else if(themeName == "snow")
		{
			if(whichObj < 2)
			{
				snowObj1.SetActive(true);
			}
			else
			{
				snowObj2.SetActive(true);
			}
		}
		else if(themeName == "desert")
		{
			if (whichObj < 2)
			{
				desertObj1.SetActive(true);
			}
			else
			{
				desertObj2.SetActive(true);
			}
		}
		else if(themeName == "city")
		{
			if(whichObj < 2)
			{
				cityObj1.SetActive(true);
			}
			else
			{
				cityObj2.SetActive(true);
			}
		}
		else
		{
			// For an unknown theme, every variant stays hidden.
			Debug.Log ("No Theme Passed to Object");	
		}
	}
}
