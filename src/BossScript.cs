/*
 * Makes the boss hop at random 1–3 second intervals while grounded and take a life from the player
 * on contact. The static isAlive flag raised in Start is shared with the spear spawner, and once
 * another script clears it the boss destroys itself on its next Update.
 */
using UnityEngine;

public class BossScript : MonoBehaviour
{
    public float jumpHeight;
    public float jumpDelay;
    public float FallMultiplier;
    public Rigidbody2D bossRigidbody;
    public bool isOnGround;
    public GameObject drawHere;
    public LayerMask whatIsGround;
    public static bool isAlive;
    // Start is called before the first frame update
    void Start()
    {
        jumpDelay = Random.Range(1.0f, 3.0f);
        bossRigidbody = GetComponent<Rigidbody2D>();
        isAlive = true;
    }

    private void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.tag == "Player")
        {
            PlayerScript.lives -= 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        isOnGround = Physics2D.OverlapCircle(drawHere.transform.position, 2f, whatIsGround);

        // AI COMPUTER METHODS!!!
        if (isOnGround)
        {
            // The countdown only runs while grounded, so time spent in the air does not count
            // toward the next jump.
            jumpDelay -= Time.deltaTime;
            if (jumpDelay <= 0)
            {
                bossRigidbody.velocity = new Vector3(bossRigidbody.velocity.x, jumpHeight, 0);
                jumpDelay = Random.Range(1.0f, 3.0f);
            }    
        }

        if (isAlive == false)
        {
            Destroy(gameObject);
        }
    }
}
