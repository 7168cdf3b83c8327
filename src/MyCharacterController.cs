/*
 * Drives the player character in a tap-and-hold jumping game: Awake builds the selected
 * character's mesh and loads its sounds, and Start caches scene objects and begins in a charging
 * state. Update turns a held mouse button into a charge that grows toward MAX_SPEED, then rounds
 * it to whole multiples of MIN_SPEED and applies it as a forward force. OnCollisionEnter snaps
 * each landing to a whole z, scores the distance and routes obstacle tags to GameOver. GameOver
 * poses the body for each death type, plays sound, shows the replay prompt and locks further
 * handling through the gameOver flag. Reset returns to the start point, while Revive returns to
 * the last platform landed on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyCharacterController : MonoBehaviour {

	public GameObject characterMesh;
	/// <summary>
	/// While false, new charges cannot begin and held or released input is ignored; Elephantdead
	/// and the "turtle" death clear it, and Reset and Revive set it again.
	/// </summary>
	bool canControl = true;
	/// <summary>
	/// Guards GameOver so its effects run once per life; it also stops charging and makes the
	/// voice-line loop stay silent.
	/// </summary>
	bool gameOver;
	bool spannedElephant;
	bool waterVFXPlayed;
	public float Speed;
	/// <summary>
	/// MIN_SPEED is the forward force of one step and the charge unit; 434 is exactly 7 × 62, so a
	/// full charge is seven steps.
	/// </summary>
	float MIN_SPEED = 62f, MAX_SPEED = 434f;
	public Animation myAnimations;
	string charName;
	float time;
	/// <summary>
	/// poweringUp means a charge is in progress; jumping lasts from takeoff until the next
	/// collision.
	/// </summary>
	bool poweringUp = false, jumping = false;
	Transform myTransform, charTransform;
	/// <summary>
	/// Only the y value is read: falling below 0.7 while jumping counts as reaching water, and
	/// below 0.7 - 5 = -4.3 counts as drowning.
	/// </summary>
	Vector3 charInitScale, initPos, ground_level = new Vector3(0f, 0.7f, 0f);
    Quaternion charInitRot, initRotation;
    /// <summary>
    /// Position of the last platform landing; Revive puts the body back here.
    /// </summary>
    Vector3 lastPos;
    UIProgressBar speedIndicator;
    GameController gameCtrl;
    /// <summary>
    /// Number of MIN_SPEED steps in the last jump; more than 4 picks the long jump sound.
    /// </summary>
    int jumpSteps;
    IsomatricCamera cam;
    Thinksquirrel.Utilities.CameraShake camShake;
    ParticleSystem water_splash, pit_splash;
    GameObject soul, elephant, elephantObject;
	static Dictionary<string, int> dx, dy, dz;

	public List<AudioClip> characterSpecificAudioSFX = new List<AudioClip>();
	public AudioClip characterDeathSFX = new AudioClip();

	/// <summary>
	/// Runs before Start, so the sound list and mesh exist before Start schedules the first voice
	/// line.
	/// </summary>
	void Awake () {
        CharacterSpecificSFX();
		elephant = Resources.Load("prefabs/Elephant") as GameObject;
		// The "Character" child is the visual body that death poses move, scale and reparent; its
		// scale and rotation are captured before the mesh is attached so Reset can restore them.
		charTransform = transform.Find("Character");
		charInitScale = charTransform.localScale;
		charInitRot = charTransform.rotation;
        // The mesh prefab path comes from the selected character name, so that name must match a
        // prefab under Resources/Characters.
        characterMesh = Instantiate(Resources.Load("Characters/" + Globals.SelectedCharacter)) as GameObject;
        characterMesh.transform.parent = charTransform;
		characterMesh.transform.localPosition = Vector3.zero;
		characterMesh.transform.localScale = Vector3.one;
		// Turns the loaded model 180 degrees about y relative to the Character child.
		characterMesh.transform.Rotate (new Vector3(0f, 180f, 0f));
        
		// Update calls Play and isPlaying on this every frame, so the prefab must carry an
		// Animation component somewhere below it.
		myAnimations = characterMesh.GetComponentInChildren<Animation>();
        
		// Only direct children of the mesh root are visited; renderers nested deeper keep their
		// shadow setting.
		for(int i=0; i<characterMesh.transform.childCount; i++)
        {
			if (characterMesh.transform.GetChild(i).renderer)
            {
        		characterMesh.transform.GetChild(i).renderer.receiveShadows = false;                
        	}
        }
	}

	/// <summary>
	/// All lookups here are by exact scene object names, and Update and GameOver use the results
	/// without checking them.
	/// </summary>
	void Start () {
        myTransform = transform;
        initPos = myTransform.position;
        initRotation = myTransform.rotation;
		lastPos = myTransform.position;
		cam = GameObject.Find("IsomatricCamera").GetComponent<IsomatricCamera>();
		gameCtrl = GameObject.Find("UI").GetComponent<GameController>();
		speedIndicator = myTransform.Find("speed_indicator").GetComponent<UIProgressBar>();
		water_splash = GameObject.Find("WaterSplashVFX").GetComponent<ParticleSystem>();
		pit_splash = GameObject.Find("PitSplashVFX").GetComponent<ParticleSystem>();
		soul = GameObject.Find("Soul");
		camShake = cam.transform.GetChild(0).GetComponent<Thinksquirrel.Utilities.CameraShake>();

		// The game opens already charging from half a step, so the first hold adds to 31 instead
		// of needing a fresh tap.
		poweringUp = true;
		Speed = MIN_SPEED / 2;
        
		// Starts the self-rescheduling voice-line loop with a first delay of 12 to 15 seconds.
		Invoke("PlayCharacterSpecificSFX", Random.Range(12f, 15f));
	}

	void Update () {
        // Any other state halts movement and input handling here; TakeScreenShot switches the
        // state on every death, which freezes this method.
        if(Globals.eGameState != eGameState.GamePlay)
            return;
		if(jumping)
        {
			// Once a jump drops below water level, the forward z velocity is removed so the body
			// sinks straight down instead of drifting on.
			if(myTransform.position.y < ground_level.y)
            {
				Vector3 temp = rigidbody.velocity;
                temp.z = 0;
                rigidbody.velocity = temp;

                // waterVFXPlayed limits the splash and its sound to one per life; Reset and Revive
                // clear it.
                if (!water_splash.isPlaying && !waterVFXPlayed) 
				{
					waterVFXPlayed = true;					
                    water_splash.transform.position = myTransform.position - new Vector3(0f, 1f, 0f);
					water_splash.Play ();
					AudioManager.Play("watersplash");
				}
			}
		}

		// Checked on every frame, jumping or not; gravity is turned off so the body stops at the
		// depth where it drowned.
		if(myTransform.position.y < ground_level.y - 5f)
        {
			rigidbody.useGravity = false;
			GameOver("drown");
			return;
		}
		//tap for powering up jump
		if(Input.GetMouseButtonDown(0) && !poweringUp && canControl && !jumping)
        {
            // Presses in the top tenth of the screen do not start a charge; mouse y counts from
            // the bottom, so on a 1920-pixel-high screen presses at y 1728 or above are ignored.
            if (Input.mousePosition.y < Screen.height * 0.9f)
            {
                poweringUp = true;
                Speed = MIN_SPEED / 2;
                myAnimations.Play("anticipate");
            }
		}

		// power up jump while holding down
		if(Input.GetMouseButton(0) && poweringUp && canControl && !jumping && !gameOver){
            // The charge rises by MAX_SPEED per second, so going from 31 to the 434 cap takes
            // about 0.93 seconds of holding.
            Speed += Time.deltaTime * MAX_SPEED;
			if(Speed >= MAX_SPEED)
            {
				Speed = MAX_SPEED;
				// Reaching the cap ends the charge without a release, so the jump block below
				// fires in this same frame.
				poweringUp = false;
			}
			// The bar shows the charge as a 0–1 fraction of MAX_SPEED.
			speedIndicator.Value = Speed / MAX_SPEED;
			if(!myAnimations.IsPlaying("anticipate"))
				myAnimations.Play("anticipate");
		}

		if(Input.GetMouseButtonUp(0) && canControl && !gameOver)
        {
			poweringUp = false;
		}

		// Fires once per charge, after release or after hitting the cap; Speed is cleared below so
		// it cannot fire again until a new charge.
		if(!poweringUp && Speed > 0){
			//calculate the steps jumped
			jumpSteps = System.Convert.ToInt32(Speed /MIN_SPEED);
			//round speed to multiple of MIN SPEED
			Speed = jumpSteps * MIN_SPEED;

			// The upward component is fixed at 200; only the forward z force depends on the
			// charge.
			rigidbody.AddForce(new Vector3(0, 200, Speed));
			Speed = 0;
			jumping = true;
			myAnimations.Play("takeoff");

			if(jumpSteps > 4){
				AudioManager.Play("jump_long");
			}else{
				AudioManager.Play("jump");
			}
            speedIndicator.Value = 0f;
		}

		// Falls back to the idle loop whenever no clip is playing, for example after landing
		// finishes.
		if(!myAnimations.isPlaying){
			myAnimations.Play("idle");
		}
	}

	/// <summary>
	/// Any contact ends the motion and snaps z to the nearest whole unit, which keeps landings on
	/// an integer grid; for example, z 4.6 becomes 5.
	/// </summary>
	void OnCollisionEnter(Collision collision)
    {
        rigidbody.velocity = Vector3.zero;
        Vector3 pos = myTransform.position;
        pos.z = System.Convert.ToInt32(myTransform.position.z);
        myTransform.position = pos;
		if(jumping){
			jumping = false;
			myAnimations.Play("landing");
			// Because z was just made whole, the ceiling leaves it unchanged; the value passed is
			// the whole-unit distance from the start point, for example 5 - 0 = 5.
			gameCtrl.AddScore(Mathf.CeilToInt(myTransform.position.z) - (int) initPos.z);
		}

		switch(collision.transform.tag){
			case "platform":	//platform
				// Only platform landings update the revive point and the camera's saved z.
				lastPos = myTransform.position;
				cam.SaveLastPos(lastPos.z);
				break;
			case "shark":
				camShake.Shake();
                // The body is reparented to the obstacle before GameOver runs, so the local pose
                // GameOver sets is measured from the obstacle and the body then moves with it.
                charTransform.parent = collision.transform;
				GameOver("shark");		//attack
				break;
			case "cargofront":
				camShake.Shake();
				charTransform.parent = collision.transform;
				GameOver("cargofront");		//attack
				break;
			case "cargoright":
				camShake.Shake();
				charTransform.parent = collision.transform;
				GameOver("cargoright");		//attack
				break;
			case "cargoleft":
				camShake.Shake();
				charTransform.parent = collision.transform;
				GameOver("cargoleft");		//attack
				break;
			case "crocodile":
				camShake.Shake();
				charTransform.parent = collision.transform;
				GameOver("crocodile");		//attack
				break;
			// A pit is neither reparented nor shaken; GameOver only turns off the collider, and
			// gravity stays on, so the body falls through.
			case "pit":
				GameOver("pit");			//fall
				break;
			case "hippo":
				camShake.Shake();
				charTransform.parent = collision.transform;
				GameOver("hippo");		//attack
				break;
			default:
				break;
		}
	}
    
	/// <summary>
	/// Switches to the ScreenShot state, which also stops Update, then waits for the end of the
	/// frame so ReadPixels copies the fully rendered screen.
	/// </summary>
	IEnumerator TakeScreenShot()
    {
		Globals.eGameState = eGameState.ScreenShot;
		gameCtrl.EnableGameState ();
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        // The texture it replaces is released first.
        Destroy(Globals.ScreenShotTexture);
        // Screen-sized RGB texture without mipmaps, stored globally for use after this object is
        // done with it; Apply uploads the copied pixels.
        Globals.ScreenShotTexture = new Texture2D(width, height, TextureFormat.RGB24, false);
        Globals.ScreenShotTexture.ReadPixels(new Rect(0,0,width,height), 0, 0);
        Globals.ScreenShotTexture.Apply();
	}

	/// <summary>
	/// obstacle is read only by "porcupine" and "truckside", which parent the body to it; other
	/// death types ignore it.
	/// </summary>
	public void GameOver(string deathType, Transform obstacle = null){
		if(!gameOver){
			
			// The death clip plays only with sound effects on and when a death clip was loaded for
			// the character.
			if(Globals.SFXSetting == eToggle.ENABLED && characterDeathSFX)
				audio.PlayOneShot(characterDeathSFX);
	
            // The soul animation and the screenshot run for every call that passes the guard,
            // including unmatched death types.
            soul.transform.position = myTransform.position;
            soul.animation.Play();
            StartCoroutine(TakeScreenShot());

			switch(deathType){
				case "shark":
					// Each lethal case sets gameOver first, poses the body relative to its current
					// parent, then turns off physics and the bar and posts a GAHelper event named
					// for the death.
					gameOver = true;

					charTransform.localPosition = new Vector3(0.6f, -0.22f, 0f);
					charTransform.localEulerAngles = new Vector3(0f, 180f, 0f);

					AudioManager.Play("sharkbite");
					speedIndicator.gameObject.SetActive(false);
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
					collider.enabled = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "shark", 0f);
					break;
				case "elephant":
					gameOver = true;
					// Elephant and rhino deaths lift the root to y 0.85 and flatten the body to a
					// 0.2 y scale.
					myTransform.position = new Vector3(myTransform.position.x, 0.85f, myTransform.position.z);
					
					charTransform.localPosition = Vector3.zero;
					charTransform.localEulerAngles = new Vector3(0f, 0f, 0f);
					charTransform.localScale = new Vector3(1.5f, 0.2f, 1.5f);

					AudioManager.Play("cargohit");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
                    GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "elephant", 0f);
					break;
				case "cargofront":
					gameOver = true;
					charTransform.localPosition = new Vector3(-0.047f, charTransform.localPosition.y, -0.5f);
					charTransform.localEulerAngles = new Vector3(0f, 270f, 285f);
					// Cargo deaths thin one axis to 0.2 and enlarge the others to 3.
					charTransform.localScale = new Vector3(3f, 3f, 0.2f);

					AudioManager.Play("cargohit");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "cargo", 0f);
					break;
				case "cargoleft":
					gameOver = true;
					charTransform.localPosition = new Vector3(charTransform.localPosition.x, charTransform.localPosition.y, -0.5f);
					charTransform.localEulerAngles = new Vector3(90f, 0f, 0f);
					charTransform.localScale = new Vector3(0.2f, 3f, 3f);

					AudioManager.Play("cargohit");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "cargo", 0f);
					break;
				case "cargoright":
		            gameOver = true;
					charTransform.localPosition = new Vector3(-0.1f, charTransform.localPosition.y, -0.5f);
					charTransform.localEulerAngles = new Vector3(80f, 90f, 90f);
					charTransform.localScale = new Vector3(0.2f, 3f, 3f);

					AudioManager.Play("cargohit");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "cargo", 0f);
					break;
				case "crocodile":
					gameOver = true;
					// A zero scale hides the body entirely.
					charTransform.localScale = Vector3.zero;

					AudioManager.Play("crocodilebite");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "crocodile", 0f);
					break;
				case "rhino":
		            gameOver = true;
                    myTransform.position = new Vector3(myTransform.position.x, 0.85f, myTransform.position.z);

					charTransform.localPosition = Vector3.zero;
					charTransform.localEulerAngles = new Vector3(0f, 20f, 0f);
					charTransform.localScale = new Vector3(2.2f, 0.2f, 1.5f);

					AudioManager.Play("rhinos_stomp");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "rhinos", 0f);
					break;
				// Drowning leaves the collider enabled and does not pose the body; Update has
				// already stopped its fall.
				case "drown":
		            gameOver = true;
					speedIndicator.gameObject.SetActive(false);
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "water", 0f);
					break;
				case "turtle":
					// Only control is removed here: gameOver stays false and physics is untouched,
					// so a later GameOver call can still run its effects.
					canControl = false;
					
					AudioManager.Play("falldown");

                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "sinking_platforms", 0f);

					break;
				case "pit":
					gameOver = true;

					AudioManager.Play("pitfall");
					collider.enabled = false;

					speedIndicator.gameObject.SetActive(false);

		            pit_splash.transform.position = new Vector3(myTransform.position.x, 0.8f, myTransform.position.z);
					pit_splash.Play ();

                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "pit", 0f);
					break;
				case "porcupine":
					camShake.Shake();
		            gameOver = true;
                    charTransform.parent = obstacle;
                    charTransform.localPosition = new Vector3(-0.25f, 0.2f, 0f);
                    charTransform.localEulerAngles = new Vector3(270f, 270f, 0f);
                    AudioManager.Play("porcupinebite");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "porcupine", 0f);
					break;
				case "truckside":
					camShake.Shake();
                    gameOver = true;
                    charTransform.parent = obstacle;
					//trucks
                    charTransform.localPosition = new Vector3(0f, 0f, -0.7f);
                    charTransform.localEulerAngles = new Vector3(90f, 0f, 0f);
                    charTransform.localScale = new Vector3(0.1f, 3f, 3f);

                    AudioManager.Play("rhinos_stomp");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "truck", 0f);
					break;
				case "hippo":

                    gameOver = true;

					charTransform.localPosition = new Vector3(-0.09f, -0.22f, 0.09f);
					charTransform.localEulerAngles = new Vector3(0f, 0f, 0f);

					AudioManager.Play("sharkbite");
					speedIndicator.gameObject.SetActive(false);
					collider.enabled = false;
					rigidbody.velocity = Vector3.zero;
					rigidbody.useGravity = false;
                    gameCtrl.ShowReplay(1.5f);
					GAHelper.PostCustomEvent_ST1_ST2_N_V("gameplay", "death_type", "hippo", 0f);
					break;
				default:
					Debug.Log("gameover no death condition");
					break;
			}

			if(Globals.IsGameInMultiplayerMode)
			{
			}
		}
	}

    /// <summary>
    /// Fills the voice-line list and picks the death clip from the selected character name; an
    /// unmatched name leaves the list as initialised and only logs a warning.
    /// </summary>
    private void CharacterSpecificSFX()
    {
        switch (Globals.SelectedCharacter)
        {
			case "Apeman":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/tarzan01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/tarzan02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/tarzan03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/tarzandie");
                break;
			case "Batman":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/batman01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/batman02"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/batmandie");
                break;
			case "Boy":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy03"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/boy04"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/boydie");
                break;
			case "Brucelee":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/brucelee01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/brucelee02"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/brucelee03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/bruceleedie");
                break;
			case "Dog":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog03"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/dog03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/dogdie");
                break;
			case "Doreamon":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/doreamon01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/doreamon02"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/doreamondie");
                break;
			case "Gorila":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/kong01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/kong02"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/kongdie");
                break;
			case "Horse":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/horse01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/horse02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/horse03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/horsedie");
                break;
			case "Hulk":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/hulk01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/hulk02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/hulk03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/hulkdie");
                break;
			case "Jane":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/jane01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/jane02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/jane03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/janedie");
                break;
			case "Kungfupanda":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/panda01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/panda02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/panda03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/pandadie");
                break;
			case "Mechanic":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/mechanic01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/mechanic02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/mechanic03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/mechanicdie");
                break;
			case "Ninja":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/ninja01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/ninja02"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/ninjadie");
                break;
			case "Penguine":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/penguin01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/penguin02"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/penguindie");
                break;
			case "Superman":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/superman01"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/supermandie");
                break;
			case "Thor":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/thor01"));
                characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/thor02"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/thordie");
                break;
			case "Todller":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby03"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/baby04"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/babydie");
                break;
			case "Tombrider":
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/laracroft01"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/laracroft02"));
				characterSpecificAudioSFX.Add(Resources.Load<AudioClip>("CharacterSounds/laracroft03"));
				characterDeathSFX = Resources.Load<AudioClip>("CharacterSounds/laracroftdie");
                break;
            default:
                Debug.Log("Warning No Character Selected");
                break;
        }
    }
    
	/// <summary>
	/// Plays one random clip from the list when sound effects are on, the game is live and the
	/// player is alive, then always reschedules itself 12 to 15 seconds ahead, so the loop keeps
	/// going through pauses and deaths.
	/// </summary>
	private void PlayCharacterSpecificSFX()
    {
        if (Globals.SFXSetting == eToggle.ENABLED && !gameOver && Globals.eGameState == eGameState.GamePlay)
        {
            audio.PlayOneShot(characterSpecificAudioSFX[Random.Range(0, characterSpecificAudioSFX.Count)]);
        }
        Invoke("PlayCharacterSpecificSFX", Random.Range(12f, 15f));
    }

	/// <summary>
	/// Control is removed even when the game is already over; the elephant spawns only while the
	/// player is still alive.
	/// </summary>
	public void Elephantdead()
    {
		canControl = false;
		if(!gameOver)
			SpawnElephant();
	}

	void SpawnElephant(){
		// Spawns the prefab loaded in Awake 25 units above the player; the reference is kept so
		// Reset and Revive can destroy it.
		elephantObject = Instantiate(elephant, myTransform.position + new Vector3(0f, 25f, 0f), Quaternion.identity) as GameObject;
	}

	/// <summary>
	/// Restarts from the start position: it undoes every flag, physics and bar change GameOver
	/// makes, then takes the body back from any obstacle and restores its original local scale and
	/// world rotation.
	/// </summary>
	public void Reset()
    {
		if(elephantObject)
            Destroy(elephantObject);
		rigidbody.useGravity = true;
		collider.enabled = true;
		speedIndicator.gameObject.SetActive(true);

		waterVFXPlayed = false;
		jumping = false;
		gameOver = false;
		canControl = true;

        myTransform.position = initPos;
		myTransform.rotation = initRotation;

        charTransform.parent = myTransform;
		charTransform.localPosition = Vector3.zero;
		charTransform.localScale = charInitScale;
		charTransform.rotation = charInitRot;
	}

	/// <summary>
	/// Continues from lastPos instead of the start point; it also reactivates the body object and
	/// zeroes its local rotation rather than restoring the saved one.
	/// </summary>
	public void Revive()
    {
		if(elephantObject)
            Destroy(elephantObject);
		canControl = true;
		gameOver = false;
		waterVFXPlayed = false;
		speedIndicator.gameObject.SetActive(true);
		rigidbody.useGravity = true;
		collider.enabled = true;
		jumpSteps = 0;

        // The root keeps its current rotation; only its position goes back to the last platform.
        myTransform.position = lastPos;

		charTransform.gameObject.SetActive(true);
        charTransform.parent = myTransform;
		charTransform.localScale = charInitScale;
		charTransform.localEulerAngles = Vector3.zero;
		charTransform.localPosition = Vector3.zero;
	}
}
