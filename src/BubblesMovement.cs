/*
 * Drives a bouncing bubble. Start sets its velocity from Xspeed and Yspeed and, depending on the
 * scene, makes it kinematic via SpawnManager or StageUI. FixedUpdate records velocity, so each
 * collision can rebuild the bounce so that it peaks at y = JumpHeight. Update removes bubbles that
 * leave the play area. PausedCoroutine and UnPausedCoroutine freeze the body and restore its
 * speed.
 */
using UnityEngine;

public class BubblesMovement : MonoBehaviour {
    public float Xspeed;
    public float Yspeed;
	public static bool _pausespawning;
    private Vector2 Vel_in;
    private Vector2 v;
    public float JumpHeight;
	void Awake(){
	}
    void Start()
    {
        Vector2 c = new Vector2(Xspeed, Yspeed);
        GetComponent<Rigidbody2D>().velocity = c;
        v = c;
        // The Frenzy scene takes the flag from SpawnManager; every other scene needs a
        // StageUI-tagged object carrying StageUI.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Frenzy"))
        {
            SpawnManager obj = (SpawnManager)FindObjectOfType(typeof(SpawnManager));
            if (obj.Bubblekinematic)
            {
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;

            }

        }
        else
        {
            if (GameObject.FindGameObjectWithTag("StageUI").GetComponent<StageUI>().Bubblekinematic)
            {
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            }
        }


    }

    void Update()
    {
        // Bubbles beyond x ±13 or y ±9 are destroyed.
        if (transform.position.x > 13f || transform.position.x < -13f || transform.position.y > 9f || transform.position.y < -9f)
        {
            Destroy(this.gameObject);

        }
    }
    void FixedUpdate()
    {
        // The velocity seen in a collision callback already includes the collision response, so
        // the pre-hit value is kept here.
        Vel_in = GetComponent<Rigidbody2D>().velocity;
    }



    void OnCollisionEnter2D(Collision2D coll)
    {

        // Hits from "Fire" objects leave the bounce unchanged.
        if (!coll.gameObject.CompareTag("Fire"))
        {


            ContactPoint2D cc = coll.contacts[0];
            if (cc.normal.y < 0)
            {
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

                // Example: JumpHeight 4.5 at y -4 gives top -8.5; with gravity -9.81 and scale 1,
                // topSpeed = sqrt(166.8) ≈ 12.9. A kinematic body keeps its current velocity.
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
				if (GetComponent<Rigidbody2D> ().bodyType != RigidbodyType2D.Kinematic) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, topSpeed);
				}


            }
            Vel_in = GetComponent<Rigidbody2D>().velocity;
        }
    }


	/// <summary>
	/// Pause must come before unpause: v holds the velocity saved here, or the start velocity if no
	/// pause happened.
	/// </summary>
	public void PausedCoroutine(){
		v = GetComponent<Rigidbody2D>().velocity;
		GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
	}


	public void UnPausedCoroutine(){
		GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		GetComponent<Rigidbody2D>().velocity = v;
	}
}
