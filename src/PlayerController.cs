/*
 * Moves the player along the cross-platform "Horizontal" axis and sets vertical velocity to 0 each
 * frame. It turns the sprite by negating its x scale, and FlipSide records which way it faces.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float Speed = 10;
    private float move;
    Animator anim;
    Rigidbody2D rig;
    /// <summary>
    /// FlipSide starts true, so the sprite as placed counts as facing right and only a leftward
    /// move flips it first.
    /// </summary>
    private bool FlipSide = true;
   
    // Start is called before the first frame update
    void Awake()
    {
        Time.timeScale = 1f;
        anim = GetComponent<Animator>();
        rig = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        move = UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
    
        anim.SetFloat("Speed", Mathf.Abs(move));

        rig.velocity = new Vector2(move * Speed, 0);

        if(move>0&&!FlipSide)
        {
            Flip();
        }
        else if(move < 0 && FlipSide)
        {
            Flip();
        }
    }

    void Flip()
    {
        FlipSide = !FlipSide;
        Vector3 Scaler = transform.localScale;
        Scaler.x = Scaler.x * -1;
        transform.localScale = Scaler;
    }


   
}
