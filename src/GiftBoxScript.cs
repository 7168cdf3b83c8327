/*
 * Animates one gift box. GiftBoxOpened plays the parent's animation, and Update then eases the
 * parent each frame toward local position (0, 0, -4) and scale 3. After 2 seconds this object's
 * own animation plays, and 1 second later the coin text's. Reset restores the parent's saved
 * position, a unit scale, and the cap position recorded in Start.
 */
using UnityEngine;

public class GiftBoxScript : MonoBehaviour {

	private bool animPlayed = false;
	public bool boxOpened;
	
	public float speed;
	public Animation howManyCoinsText;
	
	private Vector3 boxCapPos;
	private Vector3 initialPos;
	
	private Transform parentTrans;

	// Use this for initialization
	void Start () 
	{
		parentTrans = transform.parent;
		initialPos = parentTrans.localPosition;
		boxCapPos = transform.Find("giftbox_cap").localPosition;
	}
	
	public void GiftBoxOpened(int noOfcoins)
	{
		boxOpened = true;
		transform.parent.gameObject.animation.Play();
		
		if(!animPlayed)
			Invoke("PlayAnimation",2.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
			if (boxOpened) {
				parentTrans.localPosition = Vector3.Lerp(parentTrans.localPosition,new Vector3(0, 0, -4),speed*Time.deltaTime);
				parentTrans.localScale = Vector3.Lerp(parentTrans.localScale,new Vector3(3.0f,3.0f,3.0f),speed*Time.deltaTime);
			}
	}
	
	void PlayAnimation()
	{
		animPlayed = true;
		animation.Play();
		
		Invoke("HowManyCoinsAnimation",1.0f);
	}
	
	void HowManyCoinsAnimation()
	{
		howManyCoinsText.Play();
	}
	
	public void Reset()
	{
		animPlayed = false;
		boxOpened = false;
		parentTrans.localPosition = initialPos;
		parentTrans.localScale = Vector3.one;
		transform.Find("giftbox_cap").localPosition = boxCapPos;

	}
}
