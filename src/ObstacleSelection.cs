/*
 * Themed obstacle slot that is either water or land. Start begins the animation for its kind and
 * hides all eight themed variants. SetObstacles then shows the one variant that matches both the
 * theme and the waterObstacle flag.
 */
using UnityEngine;
using System.Collections;

public class ObstacleSelection : MonoBehaviour {

	public float speed;
	Transform myTrans;
	public bool waterObstacle;

	public GameObject greenObstacleWater;
	public GameObject greenObstacleLand;

	public GameObject snowObstacleWater;
	public GameObject snowObstacleLand;

	public GameObject desertObstacleWater;
	public GameObject desertObstacleLand;

	public GameObject cityObstacleWater;
	public GameObject cityObstacleLand;

	void Start ()  {

		myTrans = transform;
		if (waterObstacle)  {
			WaterObstacleAnimation();
		}
		else {
			// A land obstacle plays one move animation, left or right with even odds, after a
			// random delay of 0.5 to 2 seconds, and does not repeat it.
			StartCoroutine("LandObstacleAnimation");	
		}

		SetAllGOOff();
	}
	
	IEnumerator LandObstacleAnimation() {
		int randNo = Random.Range(0, 2);
		yield return new WaitForSeconds(Random.Range(0.5f, 2f));
		if (randNo == 0) {
			animation.Play("LandObstacle_MoveLeft");
		}
		else {
			animation.Play("LandObstacle_MoveRight");
		}
	}

	void WaterObstacleAnimation() {
		animation.Play("WaterObstacle");
		// The method reschedules itself, so the water animation keeps replaying every 4 to 7
		// seconds.
		Invoke("WaterObstacleAnimation", Random.Range(4f, 7f));
	}

	// Update is called once per frame
	void Update () {
	
	}

	void SetAllGOOff() {
		greenObstacleWater.SetActive(false);
		greenObstacleLand.SetActive(false);
		
		snowObstacleWater.SetActive(false);
		snowObstacleLand.SetActive(false);
		
		desertObstacleWater.SetActive(false);
		desertObstacleLand.SetActive(false);
		
		cityObstacleWater.SetActive(false);
		cityObstacleLand.SetActive(false);
	}
	public void SetObstacles(string themeName) {

		// Hiding everything first means a repeat call with another theme leaves only that theme's
		// variant visible; an unknown theme leaves all of them hidden.
		SetAllGOOff();
		if(themeName == "green")
		{
			if(waterObstacle)
			{
				greenObstacleWater.SetActive(true);
			}
			else
			{
				greenObstacleLand.SetActive(true);
			}
		}
		else if(themeName == "snow")
		{
			if(waterObstacle)
			{
				snowObstacleWater.SetActive(true);
			}
			else
			{
				snowObstacleLand.SetActive(true);
			}
		}
		else if(themeName == "desert")
			{
			if(waterObstacle)
			{
				desertObstacleWater.SetActive(true);
			}
			else
			{
				desertObstacleLand.SetActive(true);
			}
		}
		else if(themeName == "city")
		{
			if(waterObstacle)
			{
				cityObstacleWater.SetActive(true);
			}
			else
			{
				cityObstacleLand.SetActive(true);
			}
		}
		else
		{
			Debug.Log ("No Theme Passed to Obstacle");	
		}
	}
}
