/*
 * Rotates the object about its Z axis at speed degrees per second, independent of frame rate
 * through Time.deltaTime.
 */
using UnityEngine;

public class Spin : MonoBehaviour {
    public float speed = 10f;
    public bool LeftOnRightOff;

	// Update is called once per frame
	void Update () {

        if (LeftOnRightOff == false)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        }

        if (LeftOnRightOff == true)
        {
            transform.Rotate(Vector3.forward * Time.deltaTime * speed);
        }

    }
}
