using UnityEngine;

/// <summary>
/// A platform that sinks sinkAfter seconds after the player lands, ends the game if the player is
/// still on it, and rises again 2 s later.
/// </summary>
public class SinkingPlatform : MonoBehaviour
{
	
	public AudioClip sound1;
	
	private bool playerIsThere;
	private MyCharacterController myCharacterController;
	
	public ParticleSystem rippleVFX;
	
	public float sinkAfter;
	public float time;
	
	bool startSyncing;
	
	
	// Use this for initialization
	void Awake ()
	{
	}

	void Start ()
	{
		myCharacterController = GameObject.Find("MyCharacter").GetComponent<MyCharacterController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		
		// The check runs before the timer increment, so sinking starts one frame after time
		// reaches sinkAfter.
		if (time >= sinkAfter && startSyncing)
		{
			startSyncing = false;
			StartSyncing();
		}
		// The timer does not advance while the game is paused.
		if(startSyncing && Globals.eGameState != eGameState.Pause)
		{
			time += Time.deltaTime;
		}
	}
	
	void StartSyncing ()
	{
			if (playerIsThere)
			{
				myCharacterController.GameOver("turtle", null);
			}
			rippleVFX.Stop();
			animation.Play("SinkingPlatformGoDown");
			
			// StopSyncing resets the timer and plays the rise animation after 2 s.
			Invoke("StopSyncing", 2f);
	}
	
	void StopSyncing ()
	{
		startSyncing = false;
		time = 0;
		animation.Play("SinkingPlatformRiseUp");
	}
	
	void OnTriggerEnter (Collider coll)
	{
		audio.PlayOneShot(sound1);
		
		// The startSyncing check keeps a second landing from restarting the timer while a
		// countdown is already running; the player still counts as standing on the platform.
		if (coll.transform.tag == "Player")
			playerIsThere = true;
		if (coll.transform.tag == "Player" && !startSyncing)
		{
			rippleVFX.Play();
			animation.Play("SinkingPlatformPlayerCollide");
			startSyncing = true;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		playerIsThere = false;
		rippleVFX.Stop();
	}

	/// <summary>
	/// Places a coin 0.5 units above the platform's centre.
	/// </summary>
	public void GenerateCoin(CoinGenerator coinGen)
	{
		Vector3 coinPos = this.transform.position + new Vector3(0,0.5f,0);
		coinGen.SpawnCoin(coinPos);
	}
}
