/*
 * Moves a menu bubble with a fixed starting velocity. It bounces off ceilings and floors, rising
 * to about JumpHeight, and destroys itself once it leaves the screen area. When it touches the
 * Player it shows the celebrate objects, plays its sound and destroys the player.
 */
using UnityEngine;

public class MainBubble : MonoBehaviour
{
    public float Xspeed,Yspeed;
    Vector2 Vel_in;

    Vector2 v;
    public float JumpHeight;
    public GameObject Celebarate,No,HeartBeat;
    void Start()
    {
        Vector2 a = new Vector2(Xspeed, Yspeed);
        GetComponent<Rigidbody2D>().velocity = a;
        v = a;
    }
    private void Update()
    {
        if(transform.position.x>13f||transform.position.x<-13f||transform.position.y>9||transform.position.y<-9)
        {
            Destroy(gameObject);
        }
    }
    void FixedUpdate()
    {
        // Saves the velocity each physics step because, by the time OnCollisionEnter2D runs, the
        // solver has already changed the Rigidbody2D velocity.
        Vel_in = GetComponent<Rigidbody2D>().velocity;
    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        ContactPoint2D contactpoint = coll.contacts[0];
        if (contactpoint.normal.y < 0)
        {

            if (Mathf.Abs(Vel_in.y) < 1f)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 1);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -Mathf.Abs(Vel_in.y));
            }
        }
        else if (contactpoint.normal.y > 0)
        {
            // h = y − JumpHeight is capped at 0, and gravity y is negative, so the root gets a
            // non-negative value. For example y = −3, JumpHeight = 2, gravity −9.81, scale 1 gives
            // √98.1 ≈ 9.9 upward. At or above JumpHeight the result is 0 and is raised to 1.
            float jump_height = transform.position.y - JumpHeight;
            if (jump_height > 0)
                jump_height = 0;
            float jump_v = Mathf.Sqrt(2 * jump_height * Physics2D.gravity.y * GetComponent<Rigidbody2D>().gravityScale);
               if (jump_v == 0)
                    jump_v = 1;
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, jump_v);
        }
        Vel_in = GetComponent<Rigidbody2D>().velocity;



        if(coll.gameObject.CompareTag("Player"))
        {
            Celebarate.SetActive(true);
            No.SetActive(true);
            HeartBeat.SetActive(false);
            GetComponent<AudioSource>().Play();
            Destroy(coll.gameObject);
        }


    }
}
