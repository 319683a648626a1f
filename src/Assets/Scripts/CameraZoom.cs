/*
 * Eases the orthographic camera size toward Zoom2 while the ball is at height 2 or above, and
 * toward Zoom1 below it. Zooming stops for good once the level is passed or failed. WhichZoom
 * remembers the current target, so the shared elapsed timer restarts only when the ball crosses
 * height 2.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {

    public float Zoom1;
    public float Zoom2;
    public float ypos1;
    public float ypos2;
    float elapsed;
    public bool transition;
    public float duration = 1;
    public GameObject Ball;
    int WhichZoom;
    int ItsOver;

    // Use this for initialization
    void Start () {
        Camera.main.orthographic = true;
	}
	
	// Update is called once per frame
	void Update () {

        if (Globals.LevelFailed == true || Globals.LevelPassed == true)
        {
            // ItsOver latches on, and nothing in this class clears it, so the zoom stays frozen
            // for the rest of the scene.
            ItsOver = 1;
        }

        if (Globals.LevelFailed == false && Globals.LevelPassed == false && ItsOver == 0)
        {


            if (Ball.transform.position.y >= 2)
            {
                if (WhichZoom == 0)
                {
                    WhichZoom = 1;
                    elapsed = 0;
                }

                float startingSize = Camera.main.orthographicSize;

                elapsed += Time.deltaTime / duration;

                // Lerps from the current size rather than a fixed start, so each frame closes a
                // growing share of the remaining gap; once elapsed reaches 1, the size equals
                // Zoom2.
                Camera.main.orthographicSize = Mathf.Lerp(startingSize, Zoom2, elapsed);
            }


            if (Ball.transform.position.y < 2)
            {
                if (WhichZoom == 1)
                {
                    WhichZoom = 0;
                    elapsed = 0;
                }

                float startingSize = Camera.main.orthographicSize;

                elapsed += Time.deltaTime / duration;

                Camera.main.orthographicSize = Mathf.Lerp(startingSize, Zoom1, elapsed);
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.name == "Player")
        {
            transition = true;
            elapsed = 0;
        }

    }

}
