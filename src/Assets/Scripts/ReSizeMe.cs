using UnityEngine;

public class ReSizeMe : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float width;
        float height;

        var sr = GetComponent<SpriteRenderer>();

        // Height is 2.2 times the orthographic size against a view of 2 times, e.g. size 5 gives
        // 11 against 10. Width follows the screen aspect, so the sprite overfills the view.
        height = Camera.main.orthographicSize * 2.2f;
        width = height / Screen.height * Screen.width;


        transform.localScale = new Vector3(width / sr.sprite.bounds.size.x, height / sr.sprite.bounds.size.y, 1);

    }
}
