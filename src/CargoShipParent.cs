/*
 * Flips one coin at start and gives every child CargoShip the same direction, so all the ships on
 * this parent sail the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class CargoShipParent : MonoBehaviour {
    private Transform myTrans;
    private bool left;
    private List<GameObject> cargoship = new List<GameObject>();

    private void Start() {
        myTrans = transform;

        // Gives 0 or 1 with equal chance, because the integer upper bound is left out.
        int random = Random.Range(0, 2);

        if (random == 0)
            left = true;
        else
            left = false;

        // Only direct children are checked, and children without a CargoShip are skipped.
        for (int i = 0; i < transform.childCount; i++) {
            if (myTrans.GetChild(i).GetComponent<CargoShip>()) {
                CargoShip ship = myTrans.GetChild(i).GetComponent<CargoShip>();
                ship.SetDirection(left);
            }
        }
    }

    private void Update() {
    }
}
