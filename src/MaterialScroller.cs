/*
 * While alive, shifts the renderer's material texture offset by scroll each frame and resets it
 * once x exceeds 1.
 */
using UnityEngine;

public class MaterialScroller : MonoBehaviour {

    public bool floor;

    public bool alive;    

    Renderer renderer;

    public Vector2 scroll;

	// Use this for initialization
	void Start () {
        renderer = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {

        if (alive)
        {
            renderer.material.mainTextureOffset += scroll;

            if(renderer.material.mainTextureOffset.x > 1)
            {
                // The reset also zeroes any y offset.
                renderer.material.mainTextureOffset = Vector2.zero;
            }
        }
	}
}
