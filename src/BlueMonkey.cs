/*
 * Drives a monkey leftward at a constant horizontal speed while keeping its vertical velocity. It
 * jumps once when it enters a trigger tagged "Brown Monkey", and it can jump again only after
 * touching "Ground". It deactivates itself on a "Destroyer" trigger or on hitting a "Destiny Box".
 * The Animator it drives sits on its first child.
 */
using UnityEngine;

public class BlueMonkey : MonoBehaviour
{
    private bool jumped;
    public float speed = 2f;
    public float JumpForce = 1000f;
    private Rigidbody2D myBody;
    private Animator ani;
    // Start is called before the first frame update
    void Start()
    {
        myBody = GetComponent<Rigidbody2D>();
        ani = transform.GetChild(0).GetComponent<Animator>();
        jumped = false;
    }

    // Update is called once per frame
    void Update()
    {
        // With speed 2 the x velocity is -2 every frame. The y velocity is copied back so gravity
        // and the jump impulse are not overwritten.
        myBody.velocity = new Vector2(-speed, myBody.velocity.y);
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Brown Monkey")
        {
            // The jumped flag lets several brown-monkey triggers before landing add only one
            // upward force.
            if (!jumped)
            {
                jumped = true;
                ani.SetBool("Jumped", true);
                myBody.AddForce(new Vector2(0, JumpForce));
            }
        }
        if (collision.tag == "Destroyer")
        {
            this.gameObject.SetActive(false);
        }
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Ground")
        {
            if (jumped)
            {
                ani.SetBool("Jumped", false);
                jumped = false;
            }
        }
        if (collision.transform.tag == "Destiny Box")
        {
            this.gameObject.SetActive(false);
        }
    }
}
