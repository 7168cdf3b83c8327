/*
 * Attaches a settable product identifier string to a game object.
 */
using UnityEngine;

public class CoinsProductID : MonoBehaviour {
	public string ProductID{ get; set;}

}
