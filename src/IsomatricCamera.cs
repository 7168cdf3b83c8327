/*
 * Moves the camera along z after the player during gameplay, setting its speed from how far it has
 * closed on the starting distance. When the gap exceeds maxDistance, it triggers the player's
 * death once and then eases toward 10 units past the player's z. SaveLastPos and ResetLastPos
 * store and restore a position offset from a given player z by the starting distance.
 */
using UnityEngine;

public class IsomatricCamera : MonoBehaviour {
		
	public float maxDistance;
	public float lerpSpeed;
			
	Transform playerCharacter;
	Transform myTransform;
	float Speed;
	float initDist;
	
	float dist; 
	
	float fromPos;
	float toPos;
	
	Vector3 initPos;
	Quaternion initRotation;
	
	Vector3 lastPos;
	
	public float MAX_SPEED = 5f;
	public float MIN_SPPED = 0.5f;
		
	bool dead = false;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		initPos = myTransform.position;
		initRotation = myTransform.rotation;
		lastPos = myTransform.position;
		playerCharacter = GameObject.Find("MyCharacter").transform;
		initDist = Vector3.Distance(myTransform.position, playerCharacter.position);		
		
		fromPos = myTransform.position.z;
		toPos = playerCharacter.position.z;
		
		Speed = MIN_SPPED;
	}
	
	// Update is called once per frame
	void Update () {
		if(Globals.eGameState != eGameState.GamePlay)
			return;
		
		dist = Vector3.Distance(myTransform.position, playerCharacter.position);		
		if(dist < initDist)
		{
			dead = false;
			// Speed is 0.8 per unit closed, clamped to MIN and MAX; with initDist 10 and dist 7 it
			// is 2.4. At or beyond initDist, the last speed is kept.
			Speed = (initDist-dist)*0.8f;
			Speed = Mathf.Clamp(Speed,MIN_SPPED,MAX_SPEED);
		}
      
		// The dead flag makes Elephantdead fire once per chase; the flag clears when the gap falls
		// below the start distance, or on either reset.
		if(dist > maxDistance && !dead )
		{
			dead = true;
			Dead();
		}        
             
		if(!dead)
			myTransform.Translate(new Vector3(0,0,Time.deltaTime*Speed));
		else
		{				
			toPos = playerCharacter.position.z + 10;
			myTransform.position = new Vector3(0,0,Mathf.Lerp(myTransform.position.z, toPos, lerpSpeed * Time.deltaTime));									
		}
	}
	
	public void Reset()
	{
		dead = false;
		myTransform.position = initPos;
		myTransform.rotation = initRotation;
	}
	
	void Dead()
	{				
		playerCharacter.GetComponent<MyCharacterController>().Elephantdead();
	}

	public void SaveLastPos(float playerZpos)
	{
				
		lastPos= new Vector3(myTransform.position.x,myTransform.position.y,playerZpos+Mathf.Abs(initDist));
	}
	
	public void ResetLastPos()
	{
		dead = false;
		Speed = MIN_SPPED;
		myTransform.position = lastPos;
	}
}
