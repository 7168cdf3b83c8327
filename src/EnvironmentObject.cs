/*
 * Adds scenery next to the track. Each object creates a copy of the tree prefab as its child and
 * can give itself a random size. It can also move to a random x on the side of the track where it
 * started. Its z is rounded up to a whole number. When lookAt is set, Update turns it to face the
 * player on the ground plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnvironmentObject : MonoBehaviour {
    private Transform myTrans;
    private Transform playerTrans;
    private string selectedCharacter;
    private bool left;
    public GameObject tree;
    private Vector3 pos;
    public float leftMin;
    public float leftMax;
    public float rightMin;
    public float rightMax;
    private bool lookAt;
    private int probability;
    public bool sizeRandomization = true;
    public bool posRandomization = true;
    public float minSize;
    public float maxSize;
    private static Dictionary<string, int> cp;

    void Start() {
        myTrans = transform;

        playerTrans = GameObject.Find("MyCharacter").transform;
        selectedCharacter = Globals.SelectedCharacter;

        SetProbability();
        Randomize();

        // Rounds z up to the next whole number, for example 12.3 becomes 13; Randomize does not
        // change z.
        myTrans.localPosition = new Vector3(myTrans.localPosition.x, myTrans.localPosition.y, Mathf.CeilToInt(myTrans.localPosition.z));
    }

    void Update() {
        if (lookAt) {
            // The target keeps this object's own height, so it turns only around the vertical
            // axis.
            pos = new Vector3(playerTrans.position.x, myTrans.position.y, playerTrans.position.z);
            myTrans.LookAt(pos, Vector3.up);
        }
    }

    private void SetProbability() {
        switch (selectedCharacter) {
            case "Jane":
                probability = 0;
                break;
            case "Hulk":
                probability = 0;
                break;
            default:
                probability = 0;
                break;
        }
    }

    private void Randomize() {
        int random;
        GameObject go;

        random = Random.Range(0, 100);
        // The tree is a child of this object, so the random scale below applies to it too.
        go = Instantiate(tree, transform.position, Quaternion.identity) as GameObject;
        go.transform.parent = myTrans;

        if (sizeRandomization) {
            float size = Random.Range(minSize, maxSize);
            myTrans.localScale = new Vector3(size, size, size);
        }

        myTrans = transform;
        if (posRandomization) {
            // The side comes from the starting x: above 0 uses the right range, and 0 or less uses
            // the left one.
            if (myTrans.localPosition.x > 0)
                left = false;
            else
                left = true;

            // Float Random.Range can return either end, so x lands anywhere from leftMin to
            // leftMax, or from rightMin to rightMax.
            if (left)
                myTrans.localPosition = new Vector3(Random.Range(leftMin, leftMax), myTrans.localPosition.y, myTrans.localPosition.z);
            else
                myTrans.localPosition = new Vector3(Random.Range(rightMin, rightMax), myTrans.localPosition.y, myTrans.localPosition.z);
        }
    }
}
