/*
 * Controls the player character. While alive and airborne it drops half a unit per frame, and a
 * mouse or touch release while grounded moves it up by power. Touching Floor allows the next jump,
 * and touching Bomb ends control. LateUpdate pins x to its starting value so collisions cannot
 * move it sideways.
 */
using UnityEngine;

public class PcMovement : MonoBehaviour {

    bool jumped;
    Animator anim;
    public AudioSource collisionSfxSource;

    public bool alive = true;

    public float power = 2;

    public AudioClip blockSfx, bombSfx;

    float posX;
	// Use this for initialization
	void Start () {
        anim = GetComponentInChildren<Animator>();
        // Starting as jumped makes the character fall until it first lands on Floor.
        jumped = true;

        posX = transform.position.x;
	}

    void LateUpdate()
    {
        transform.position = new Vector3(posX, transform.position.y, transform.position.z);
    }
	
	// Update is called once per frame
	void Update () {

        if (alive)
        {
            if (jumped)
            {
                transform.position -= transform.up / 2;
            }

            if (Input.GetMouseButtonUp(0) && !jumped)
            {
                anim.SetTrigger("Jumped");
                anim.SetFloat("Jump", 1);

                // The jump is an instant move of power units, 2 by default, and the per-frame fall
                // brings the character back down.
                transform.position += transform.up * power;
                jumped = true;
            }

            
        }
	}

    public void Reset()
    {
        anim.Rebind();
        alive = true;
    }

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hit.collider.CompareTag("Floor"))
        {
            anim.SetFloat("Jump", 0);
            anim.ResetTrigger("Jumped");
            jumped = false;
        }

        if (hit.collider.CompareTag("Block"))
        {
            collisionSfxSource.PlayOneShot(blockSfx);
        }

        if (hit.collider.CompareTag("Bomb"))
        {
            anim.StopPlayback();
            collisionSfxSource.PlayOneShot(bombSfx);
            alive = false;
        }
    }

}
