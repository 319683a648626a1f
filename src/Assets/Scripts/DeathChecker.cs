/*
 * Fails the level when the player touches a spike or enters an out-of-bounds trigger. It plays the
 * death sound, sets the failed and shake flags, and shows the flash.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DeathChecker : MonoBehaviour {
    int dieOnce;
    public GameObject OutOfBoundsText;
    public GameObject Flash;

    void OnCollisionEnter2D (Collision2D collision)
    {
        if (collision.gameObject.tag == "Spike" && dieOnce == 0)
        {
            // dieOnce lets the death effects fire at most once, even if a spike and an
            // out-of-bounds trigger are both hit.
            dieOnce = 1;
            GetComponent<AudioSource>().Play();
            Globals.LevelFailed = true;
            Globals.Shake = true;
            Flash.SetActive(true);
        }
    }

    void OnTriggerEnter2D (Collider2D other)
    {

        if (other.tag == "Out" && dieOnce == 0)
        {
            dieOnce = 1;
            GetComponent<AudioSource>().Play();
            Globals.LevelFailed = true;
            OutOfBoundsText.SetActive(true);
            Globals.Shake = true;
            Flash.SetActive(true);
        }

    }
}
