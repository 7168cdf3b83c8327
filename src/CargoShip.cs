/*
 * Moves a ship sideways along its own x axis at a set speed, and wraps it to the far end when it
 * leaves its range. SetDirection picks the sign of speed and the rotation of the first child, and
 * Update applies the wrap and the movement each frame.
 */
using UnityEngine;

public class CargoShip : MonoBehaviour {
    public string nameOfArt;
    public bool overrideDirection;
    public float speed;
    public float leftEnding;
    public float rightEnding;
    public Vector3 leftRotation;
    public Vector3 rightRotation;
    private Transform myTrans;
    public Transform art;
    public bool left = true;

    private void Awake() {
        myTrans = transform;
    }

    /// <summary>
    /// The sign of speed sets the direction: left makes it negative and right takes its absolute
    /// value.
    /// </summary>
    public void SetDirection(bool direction) {
        myTrans = transform;
        // The first child is taken as the visible model; it is the only part that turns.
        art = myTrans.GetChild(0);

        // With overrideDirection set, the value of left set in the Inspector is kept and the
        // direction passed in is ignored.
        if (!overrideDirection)
            left = direction;

        if (left) {
            art.localEulerAngles = leftRotation;
            speed = -Mathf.Abs(speed);
        } else {
            speed = Mathf.Abs(speed);
            art.localEulerAngles = rightRotation;
        }
    }

    private void Update() {
        if (myTrans) {
            // leftEnding is the upper x bound and rightEnding the lower one. With 50 and -50, a
            // ship past 50 jumps to -50, and one below -50 jumps to 50.
            if (myTrans.localPosition.x > leftEnding)
                myTrans.localPosition = new Vector3(rightEnding, myTrans.localPosition.y, myTrans.localPosition.z);
            else if (myTrans.localPosition.x < rightEnding)
                myTrans.localPosition = new Vector3(leftEnding, myTrans.localPosition.y, myTrans.localPosition.z);

            // Translate moves along the ship's own x axis, and only the art child is rotated, so
            // the axis of travel does not change with direction.
            myTrans.Translate(speed * Time.deltaTime, 0, 0);
        }
    }
}
