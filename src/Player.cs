/*
 * Controls the plane. While the round runs, each tap cancels its velocity and pushes it up, and
 * any collision ends the round.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Rigidbody2D rb;
    public float jumpSpeed;
    float pushSpeed;
    int hitCount;
    CircleCollider2D playerCircle;
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        playerCircle = GetComponent<CircleCollider2D>();
    }
    void Start()
    {
        jumpSpeed = 310;
        pushSpeed = 200;
    }

    void Update()
    {
        if (!MenuControl.gameOver)
        {
            rb.gravityScale = 1f;
        }
        if (Input.GetMouseButtonDown(0) && !MenuControl.gameOver)
        {
            SoundControl.PlaySound("jump");
            rb.velocity = Vector2.zero;
            rb.AddForce(Vector2.up * jumpSpeed);
        }
      
        
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        SoundControl.PlaySound("hit2");
        SoundControl.PlaySound("hit");
        MenuControl.gameOver = true;
        // GameOver runs only on the first hit, so later bounces do not recount plays or reschedule
        // the panel.
        if (hitCount == 0)
        {
            GameControl.instance.GameOver();
        }
        hitCount++;

        // Pushes the plane toward y 0, up if below and down if above. At exactly 0 both forces
        // apply and cancel out.
        if (transform.position.y <= 0)
        {
            rb.AddForce(Vector2.up * pushSpeed);
        }
        if (transform.position.y >= 0)
        {
            rb.AddForce(Vector2.down * pushSpeed);
        }
        if (hitCount == 2)
        {
            // On the second hit the collider becomes a trigger, so the plane passes through
            // further obstacles.
            playerCircle.isTrigger = true;
            SoundControl.PlaySound("go");
        }
    }
}
