/*
 * Drives the bird. The arrow keys or the on-screen buttons call RightButton or LeftButton, which
 * set an upward velocity, push sideways, tilt the sprite and count the flap in the static
 * FlapCount that UiManager reads for medals. Each frame adds extra downward force and keeps the
 * flap canvas above the bird, while FixedUpdate eases the velocity toward (0, velo) and relaxes
 * the tilt. On the first frame a level flag is set, a pass destroys the bird and shows the stars,
 * while a failure hides the controls and pushes the bird down.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FlappyScript : MonoBehaviour {
    public Rigidbody2D myBird;
    public float DirectionalSpeed = 20f;
    public float FlapHeight = 8f;
    public Vector3 rotate;
    public float velo;
    public int BackToZero;
    public GameObject FlappyCanvas;
    public static int FlapCount = 0;
    public Text FlapTotal;
    int finishedOnce;
    public GameObject Stars;
    public GameObject LeftButtonObj;
    public GameObject RightButtonObj;

	// Use this for initialization
	void Start () {
        rotate = new Vector3(0, 0, 25);
        // FlapCount is static, so it must be reset here or the previous level's count would carry
        // into this one.
        FlapCount = 0;

    }

    public void RightButton()
    {
        rotate = new Vector3(0, 0, 25);
        rotate.z = 25;
        // Replacing the velocity instead of adding to it gives every flap the same rise, whatever
        // the current fall speed.
        myBird.velocity = new Vector3(0, FlapHeight, 0);

        myBird.AddForce(Vector2.right * DirectionalSpeed);

        rotate.z = Mathf.Lerp(rotate.z, -50, Time.deltaTime * 100);

        FlapCount += 1;

        GetComponent<AudioSource>().Play();

    }

    public void LeftButton()
    {
        // The 180-degree Y rotation mirrors the sprite so it faces left.
        rotate = new Vector3(0, 180, 25);
        rotate.z = 25;
        myBird.velocity = new Vector3(0, FlapHeight, 0);

        myBird.AddForce(-Vector2.right * DirectionalSpeed);

        rotate.z = Mathf.Lerp(rotate.z, -50, Time.deltaTime * 100);

        FlapCount += 1;

        GetComponent<AudioSource>().Play();



    }

    void FixedUpdate()
    {
        if (!Globals.LevelPassed)
        {
            myBird.velocity = Vector2.Lerp(myBird.velocity, new Vector2(0, velo), Time.deltaTime);

            if (myBird.isKinematic == false)
            {
                rotate.z = Mathf.Lerp(rotate.z, 0, Time.deltaTime * 1);
            }

            myBird.transform.rotation = Quaternion.Euler(rotate);
        }

    }


    public void OnButtonUp()
    {
        
    }


    void Update () {

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            RightButton();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            LeftButton();
        }

        if (!Globals.LevelPassed && !Globals.LevelFailed)
        {
            myBird.AddForce(-Vector2.up * 8);

            FlappyCanvas.transform.position = new Vector3(myBird.transform.position.x, myBird.transform.position.y + 0.2f, myBird.transform.position.z);

        }

        FlapTotal.text = FlapCount.ToString();

        if (finishedOnce == 0)
        {
            if (Globals.LevelPassed == true)
            {
                finishedOnce = 1;
                Destroy(myBird.gameObject);
                Stars.SetActive(true);
                FlappyCanvas.SetActive(false);
                LeftButtonObj.SetActive(false);
                RightButtonObj.SetActive(false);
            }

            if (Globals.LevelFailed == true)
            {
                finishedOnce = 1;
                FlappyCanvas.SetActive(false);
                LeftButtonObj.SetActive(false);
                RightButtonObj.SetActive(false);
                myBird.AddForce(-Vector2.up * DirectionalSpeed);
            }
        }


    }




}
