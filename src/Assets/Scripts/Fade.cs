/*
 * Fades an image's alpha from minimum to maximum over duration seconds, restarting each time the
 * object is enabled; the colour stays white.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	public float minimum;
	public float maximum = 1.0f;
	public float duration = 5.0f;
    public Image sprite;
	private float startTime;
	// Use this for initialization
	void OnEnable ()
	{
		startTime = Time.time;
		StartCoroutine (KillSprite ());
	}
	
	// Update is called once per frame
	void Update ()
	{


        // t passes 1 after duration; SmoothStep clamps it, so the alpha then holds at maximum.
        float t = (Time.time - this.startTime) / duration;
        sprite.color = new Color(1f, 1f, 1f, Mathf.SmoothStep(minimum, maximum, t));

	}

	IEnumerator KillSprite(){
		yield return new WaitForSeconds(duration);
	}
}
