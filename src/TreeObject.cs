/*
 * Randomizes a tree once at Start. Its first child's mesh is tree1 or tree2 at even odds. Scale
 * and a side-based x position are then randomized if their flags are set, and z is rounded up.
 */
using UnityEngine;

public class TreeObject : MonoBehaviour
{
	Transform myTrans;
	public Mesh tree1;
	public Mesh tree2;
	
	public bool left;
	public float leftMin;
	public float leftMax;
	
	public float rightMin;
	public float rightMax;
	
		
	public float minSize;
	public float maxSize;

	public bool sizeRandomization = true;
	public bool posRandomization = true;

	// Use this for initialization
	void Start ()
	{
		myTrans = transform;
		Randomize();
		// For example, a z of 2.3 becomes 3 and a z of -2.7 becomes -2.
		myTrans.localPosition = new Vector3(myTrans.localPosition.x,myTrans.localPosition.y,Mathf.CeilToInt(myTrans.localPosition.z));
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void Randomize ()
	{
		// Integer Random.Range excludes 2, so random is 0 or 1, one value for each mesh.
		int random = UnityEngine.Random.Range(0, 2);
		if (random == 1)
		{
			myTrans.GetChild(0).gameObject.GetComponent<MeshFilter>().mesh = tree1;
		}
		else
		{
			myTrans.GetChild(0).gameObject.GetComponent<MeshFilter>().mesh = tree2;
		}
		
		if (sizeRandomization)
		{
			float rand = UnityEngine.Random.Range(minSize, maxSize);
			myTrans.localScale = new Vector3(rand, rand, rand);	
		}
		myTrans = transform;

		if (posRandomization)
		{
 			// The side comes from the starting x, and an x of exactly 0 picks the left range.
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
	
}
