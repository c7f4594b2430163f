using UnityEngine;

public class RandomSprite : MonoBehaviour {

    public Sprite[] sprites;

    SpriteRenderer spriteRender;

	// Use this for initialization
	void Start () {
        spriteRender = GetComponent<SpriteRenderer>();
        // Picks one sprite once at Start. sprites must not be empty, and the integer Range
        // excludes its upper bound, so every index is valid.
        spriteRender.sprite = sprites[Random.Range(0, sprites.Length)];
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
