/*
 * On start, the first child's x scale is set to a random value between minScaleX and maxScaleX,
 * and its y and z scale are kept.
 */
using UnityEngine;

public class PitObstacle : MonoBehaviour {

	public float minScaleX;
	public float maxScaleX;
	
	void Start () {
		transform.GetChild(0).localScale = new Vector3(Random.Range(minScaleX, maxScaleX), transform.GetChild(0).localScale.y, transform.GetChild(0).localScale.z);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
