using UnityEngine;

public class HippoGoInandOut : MonoBehaviour {
	bool GoDown;
	// Use this for initialization
	void Start () {
		// Random.Range with ints excludes the upper bound, so this yields 0 or 1 and each start
		// direction has an even chance.
		int RandomGodown = Random.Range(0,2);	
			if(RandomGodown==0)
				GoDown=true;
			else
				GoDown=false;
			
		PlayAnimation();
	}
	
	void PlayAnimation()
	{
		if(GoDown)	//Going In
				GoIn();
			else	//Coming Out
				ComeOut();
	}	
	
	/// <summary>
	/// Each state schedules the other through Invoke, so the two keep alternating for the object's
	/// lifetime once Start runs.
	/// </summary>
	void GoIn()
	{
		animation.Play("HippoComeOut");
		Invoke("ComeOut",Random.Range(1f,3f));
	}
	
	void ComeOut()
	{
		animation.Play("HippoGoIn"); 
		Invoke("GoIn",Random.Range(2.5f,4f));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
