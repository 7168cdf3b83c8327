/*
 * Paces the first child left and right between leftEnding and rightEnding in local x. It starts in
 * a random direction after a random delay of 0.5 to 2 seconds, and can spawn a coin at a fixed
 * offset from the obstacle.
 */
using UnityEngine;

public class LionObstacle : MonoBehaviour
{
		bool moveLeft;
		public bool left = true;
		string animName;
		bool startMoving = false;
		Transform art;
		public float speed;
		public float leftEnding;
		public float rightEnding;
		// Use this for initialization
		void Awake ()
		{
				
		}
	
		void Start ()
		{
				art = transform.GetChild (0);
				Invoke ("SetDirection", Random.Range (0.5f, 2f));
		}
		
		void SetDirection ()
		{
				int random = Random.Range (0, 2);
				if (random == 0) {
						left = false;
						speed = Mathf.Abs (speed);
						art.localEulerAngles = new Vector3 (0, 0, 0);
				} else {
						left = true;
						speed *= -1;
						art.localEulerAngles = new Vector3 (0, 180, 0);
				}
				startMoving = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				// At each end the sign of speed flips and a turn animation plays; the left flag
				// stops the flip from repeating on the following frames past the edge.
				if (art.localPosition.x <= leftEnding && left) {
						left = false;
						speed = Mathf.Abs (speed);
						animation.Play ("RotateRight");
				} else if (art.localPosition.x >= rightEnding && !left) {
						speed *= -1;
						left = true;
						animation.Play ("RotateLeft");
				}        
				if (startMoving) {
						art.localPosition += new Vector3 (speed * Time.deltaTime, 0, 0);
				}	
		}
	
		public void GenerateCoin (CoinGenerator coinGen)
		{
				Vector3 startPos = transform.position + new Vector3 (3, 0.95f, 0);
				coinGen.SpawnCoin (startPos);
		}
}
