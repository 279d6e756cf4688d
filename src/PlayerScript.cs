/*
 * Reads horizontal input and the jump button to drive the player's Rigidbody2D, adds extra gravity
 * for quicker falls and short hops, and reloads a scene once the shared lives count reaches zero.
 * Other scripts lower the static lives value and read isMoving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerScript : MonoBehaviour
{
    public float MoveSpeed;
    public Rigidbody2D MyRigidBody;
    public LayerMask WhatIsGround;
    public float FallMultiplier = 2.5f;
    public float LowJumpMultiplier = 2f;
    public float GroundCheckRadius;
    public Transform GroundChecker;
    public bool IsOnGround;
    public float JumpHeight;
    public string sceneToLoad2;
    public static int lives = 1;
    public static bool isMoving;
    
    // Start is called before the first frame update
    void Start()
    {
        MyRigidBody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {

        // A jump is accepted only while this circle overlaps a collider on the WhatIsGround
        // layers.
        IsOnGround = Physics2D.OverlapCircle(GroundChecker.position, GroundCheckRadius, WhatIsGround);
        if(Input.GetAxisRaw("Horizontal") > 0)
        {
            MyRigidBody.velocity = new Vector3(MoveSpeed, MyRigidBody.velocity.y, 0);
            isMoving = true;
        }
        else if(Input.GetAxisRaw("Horizontal") < 0)
        {
           MyRigidBody.velocity = new Vector3(-MoveSpeed, MyRigidBody.velocity.y, 0);
           isMoving = true;
        }
        else
        {
            MyRigidBody.velocity = new Vector3(0, MyRigidBody.velocity.y, 0);
            isMoving = false;
        }

        if (Input.GetButtonDown("Jump") && IsOnGround == true)
        {
            MyRigidBody.velocity = new Vector3(MyRigidBody.velocity.x, JumpHeight, 0);
        }


        if (MyRigidBody.velocity.y < 0)
        {
            // Adds (FallMultiplier - 1) times gravity on top of normal gravity while falling; with
            // the default 2.5 that is 1.5 extra gravities.
            MyRigidBody.velocity += Vector2.up * Physics2D.gravity.y * (FallMultiplier - 1) * Time.deltaTime;
        }
        else if (MyRigidBody.velocity.y > 0 && !Input.GetButton("Jump"))
        {
            // Releasing Jump while still rising adds extra gravity, which cuts the jump short.
            MyRigidBody.velocity += Vector2.up * Physics2D.gravity.y * (LowJumpMultiplier - 1) * Time.deltaTime;
        }

        if (lives <= 0) 
        {
            KillPlayer();
        }
    }

    public void KillPlayer()
    {
        // lives is static and survives the scene load, so it has to be reset here.
        lives = 1;
        SceneManager.LoadScene(sceneToLoad2);
        LevelScript.coinCount = 0;

    }
}
