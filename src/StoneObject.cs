/*
 * Randomizes a stone once at Start. It gets a uniform scale, an x position from the left or right
 * range chosen by the side it starts on, a z rounded up, and a yaw picked from angles.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoneObject : MonoBehaviour
{
	
	Transform myTrans;
	
	public bool left;
	public float leftMin;
	public float leftMax;
	
	public float rightMin;
	public float rightMax;
	
		
	public float minSize;
	public float maxSize;

	public List<float> angles = new List<float>();

	// Use this for initialization
	void Start ()
	{
		myTrans = transform;
		Randomize();
		myTrans.localPosition = new Vector3(myTrans.localPosition.x,myTrans.localPosition.y,Mathf.CeilToInt(myTrans.localPosition.z));
		// Integer Random.Range excludes its maximum, so any index from 0 to Count-1 can be picked.
		// An empty list throws here.
		myTrans.localEulerAngles = new Vector3(0, angles[UnityEngine.Random.Range(0, angles.Count)], 0);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void Randomize ()
	{
		float rand = UnityEngine.Random.Range(minSize, maxSize);
		myTrans.localScale = new Vector3(rand, rand, rand);
		myTrans = transform;
	    // An x of exactly 0 counts as left.
	    if(myTrans.localPosition.x > 0f)
		{
	    	left = false;
	    }
	    else
		{
	    	left = true;
	    }
		if (left)
	    	myTrans.localPosition = new Vector3(UnityEngine.Random.Range(leftMin, leftMax), myTrans.localPosition.y, myTrans.localPosition.z);
		else
	      	myTrans.localPosition = new Vector3(UnityEngine.Random.Range(rightMin, rightMax), myTrans.localPosition.y, myTrans.localPosition.z);
	}
	
}
