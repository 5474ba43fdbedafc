/*
 * Moves a block or bomb left by a fixed step each frame after Send, tells GM once about a missed
 * block when it passes x -4, and stops it at x -10. On touching the player a bomb ends the run,
 * while a block scores and returns to its start position.
 */
using UnityEngine;

public class BoxController : MonoBehaviour
{
    [HideInInspector]
    public bool moving;
    public bool bomb;

    Vector2 pos;
    public float speed;

    GM gm;
    ParticleSystem particle;

    bool missed;

    void Start()
    {
        pos = transform.position;

        // Bombs get no particle system, so ParticleEmit is only reached for blocks.
        if(!bomb)particle = GetComponentInChildren<ParticleSystem>();

        gm = FindObjectOfType<GM>();
    }

    // Update is called once per frame
    void Update()
    {
        if (moving)
        {
            Movement();
            FinishedTest();
            Miss();
        }

    }

    void Movement()
    {
        transform.position -= transform.right * speed;
    }

    void Miss()
    {
        // Reset clears missed, so each launch reports at most one miss.
        if (missed) return;

        if (transform.position.x < -4)
        {
            missed = true;

            if (!bomb) gm.Miss();
        }
    }

    void FinishedTest()
    {
        if (transform.position.x < -10)
        {
            moving = false;
        }
    }

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hit.collider.CompareTag("Player"))
        {
            if (bomb)
            {
                gm.Death();
            }
            else {
                ParticleEmit();
                Reset();

                gm.Score();
            }
        }
    }

    void ParticleEmit()
    {
        particle.Emit(10);
    }

    public void Reset()
    {
        missed = false;
        moving = false;
        transform.position = pos;
    }

    public void Send(float globalSpeed)
    {
        Reset();
        speed = globalSpeed;
        moving = true;
    }
}
