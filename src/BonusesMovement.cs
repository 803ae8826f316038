/*
 * Moves a bonus as a bouncing body. FixedUpdate records its velocity before each collision, and
 * OnCollisionEnter2D rebuilds the vertical speed after a hit: downward after a ceiling, upward
 * toward JumpHeight after a floor.
 */
using UnityEngine;

public class BonusesMovement : MonoBehaviour {
    public float Xspeed;
    public float Yspeed;
    private Vector2 Vel_in;
    private Vector2 v;
    public float JumpHeight;
    /// <summary>
    /// Static, so it is shared by all bonuses: successive spawns alternate between +Xspeed and
    /// -Xspeed.
    /// </summary>
    static bool x=true;
    // Use this for initialization
    void Start () {
        if (x)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(Xspeed, Yspeed);
            x = false;
        }
        else
        {
        GetComponent<Rigidbody2D>().velocity = new Vector2(-Xspeed, Yspeed);
            x = true;
        }

    }

    void FixedUpdate()
    {
        Vel_in = GetComponent<Rigidbody2D>().velocity;
    }

   

	void OnCollisionEnter2D(Collision2D coll)
    {

        ContactPoint2D cc = coll.contacts[0];
        if (cc.normal.y < 0)
        {
            // The pre-hit speed from FixedUpdate is mirrored downward, at least 1 unit per second
            // so the bonus cannot stick to a ceiling.
            if (Mathf.Abs(Vel_in.y) < 1.0f)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -1.0f);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, -Mathf.Abs(Vel_in.y));
            }
        }
        else if (cc.normal.y > 0)
        {

            // Speed needed to rise from here to y = JumpHeight is sqrt(2·h·|g|·gravityScale); from
            // above that height top is clamped to 0, and the resulting 0 is replaced by 1 so the
            // bonus still leaves the floor.
            float top = transform.position.y - JumpHeight;
            if (top > 0)
            {
                top = 0;
            }
            float topSpeed = Mathf.Sqrt(2f * top * Physics2D.gravity.y * (GetComponent<Rigidbody2D>().gravityScale));
            if (topSpeed == 0)
            {
                topSpeed = 1;
            }
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, topSpeed);


        }
        Vel_in = GetComponent<Rigidbody2D>().velocity;
    }



}
