/*
 * A track segment that sorts its direct children by name into platform and obstacle lists, hides
 * the numbered obstacle variants, and places coins on its platforms. Once the player is far enough
 * ahead, it returns itself to the manager's pool and destroys its GameObject. playerCharacter and
 * manager must be assigned before the first Update. Init should run once, because it fills the
 * lists that GenerateCoin and the disabling code rely on.
 */
using UnityEngine;
using System.Collections.Generic;

public class Block : MonoBehaviour
{
	public eBlockType			BlockType;
	public int 					BlockNO;
	public Transform 			playerCharacter;
	public BlockManager 		manager;
	public List<GameObject>		sinkingPlatforms = new List<GameObject>();
	public List<GameObject>		porcupines = new List<GameObject>();
	public List<GameObject>		platforms 			= new List<GameObject>();

	public List<GameObject>		sinkingPlatforms1 	= new List<GameObject>();
	public List<GameObject>		sinkingPlatforms2 	= new List<GameObject>();
	public List<GameObject>		sinkingPlatforms3	= new List<GameObject>();
	public List<GameObject>		crocodileMouth1 	= new List<GameObject>();
	public List<GameObject>		crocodileMouth2 	= new List<GameObject>();
	public List<GameObject>		crocodileMouth3 	= new List<GameObject>();

	/// <summary>
	/// The block length along z. Update recycles a block once it is 1.75 × 23 = 40.25 units behind
	/// the player.
	/// </summary>
	private float				BlockSize = 23.0f;
	private Transform			myTransform;
	private CoinGenerator		coinGen;
	
	private void Awake ()
	{
		myTransform = transform;
		// An object named CoinGenerator must exist in the scene when Awake runs. It is looked up
		// once here.
		coinGen = GameObject.Find("CoinGenerator").GetComponent<CoinGenerator>();
	}

	public void Init()
	{
		// Sorting must happen before disabling, since the disable loops only see children already
		// listed. The lists are appended to and never cleared, so a second Init would list every
		// child twice.
		FindSinkingPlatforms ();
		MultiplayerObstaclesDisable ();
	}

	void Start () 
	{
	}

	void Update () 
	{
		if(myTransform.position.z <= playerCharacter.position.z - 1.75f*BlockSize)
		{
			// The pool is handed the block before Destroy, which takes effect at the end of the
			// frame.
			manager.AddIntoPool(this, BlockNO, gameObject);
			Destroy(gameObject);
		}
	}
	
	private void FindSinkingPlatforms()
	{
		for(int i=0;i<myTransform.childCount;i++)
		{
			Transform _child = myTransform.GetChild(i);
			// Only direct children whose names match exactly are sorted. Grandchildren and
			// unmatched names are ignored.
			if(_child.transform.name == "SinkingPlatform")
			{
				sinkingPlatforms.Add(_child.gameObject);
			}
			else if(_child.transform.name == "Porcupyne")
			{
				porcupines.Add(_child.gameObject);
			}
			else if(_child.transform.name == "PlatformDark" || _child.transform.name == "PlatformLight")
			{
				platforms.Add(_child.gameObject);
			}
			else if(_child.transform.name == "SinkingPlatform1")
			{
				sinkingPlatforms1.Add(_child.gameObject);
			}
			else if(_child.transform.name == "SinkingPlatform2")
			{
				sinkingPlatforms2.Add(_child.gameObject);
			}
			else if(_child.transform.name == "SinkingPlatform3")
			{
				sinkingPlatforms3.Add(_child.gameObject);
			}
			else if(_child.transform.name == "CrocodileMouth1")
			{
				crocodileMouth1.Add(_child.gameObject);
			}
			else if(_child.transform.name == "CrocodileMouth2")
			{
				crocodileMouth2.Add(_child.gameObject);
			}
			else if(_child.transform.name == "CrocodileMouth3")
			{
				crocodileMouth3.Add(_child.gameObject);
			}
		}
	}

	public void GenerateCoin()
	{
		for(int i=0;i<sinkingPlatforms.Count;i++)
		{
			// Each SinkingPlatform child needs a SinkingPlatform component and each Porcupyne
			// child a LionObstacle component, and each of them places its own coins.
			sinkingPlatforms[i].GetComponent<SinkingPlatform>().GenerateCoin(coinGen);
		}

		for(int i=0;i<porcupines.Count;i++)
		{
			porcupines[i].GetComponent<LionObstacle>().GenerateCoin(coinGen);
		}

		// This requires at least one PlatformDark or PlatformLight child. The coin floats 0.95
		// above a random one of them.
		Vector3 _coinSpawnPosition = platforms[Random.Range(0, platforms.Count)].transform.position + Vector3.up*0.95f;
		// The x is replaced with the player's current x, so the coin lines up with the player
		// sideways.
		_coinSpawnPosition.x  = playerCharacter.transform.position.x;
		coinGen.SpawnCoin(_coinSpawnPosition);
	}

	public void MultiplayerObstaclesDisable()
	{
		for(int i=0;i<sinkingPlatforms1.Count;i++)
		{
			sinkingPlatforms1[i].SetActive(false);
		}
		for(int i=0;i<crocodileMouth1.Count;i++)
		{
			crocodileMouth1[i].SetActive(false);
		}

		for(int i=0;i<sinkingPlatforms2.Count;i++)
		{
			sinkingPlatforms2[i].SetActive(false);
		}
		for(int i=0;i<crocodileMouth2.Count;i++)
		{
			crocodileMouth2[i].SetActive(false);
		}

		for(int i=0;i<sinkingPlatforms3.Count;i++)
		{
			sinkingPlatforms3[i].SetActive(false);
		}
		for(int i=0;i<crocodileMouth3.Count;i++)
		{
			crocodileMouth3[i].SetActive(false);
		}
	}

	public void ObstaclesFourLane()
	{
		// Four-lane mode hides the same numbered variants that Init already hid.
		MultiplayerObstaclesDisable();
	}
	
	public void DestroyMe()
	{
		Destroy(gameObject);
	}
}
