using UnityEngine;

public class FlapsTaken : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Mirrors the static flap counter every frame and needs a Text on the same object.
        gameObject.GetComponent<UnityEngine.UI.Text>().text = FlappyScript.FlapCount.ToString();

    }
} 
