/*
 * Creates a copy of the coin prefab at the world position it is given.
 */
using UnityEngine;

public class CoinGenerator : MonoBehaviour {
    public GameObject coin;

    private void Awake() {
    }

    private void Update() {
    }

    public void SpawnCoin(Vector3 coinPos) {
        GameObject go = Instantiate(coin) as GameObject;
        go.transform.position = coinPos;
    }
}
