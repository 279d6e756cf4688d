using UnityEngine;

public class SpearProjectile : MonoBehaviour
{
    public Rigidbody2D spRigidbody;
    public float velocity;

    // Start is called before the first frame update
    void Start()
    {
        // A rigidbody assigned in the Inspector is kept; only a missing one is looked up.
        if (spRigidbody == null)
        {
            spRigidbody = GetComponent<Rigidbody2D>();
        }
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
        // Horizontal speed is forced every frame, while vertical motion is left to physics.
        spRigidbody.velocity = new Vector2(velocity, spRigidbody.velocity.y);
    }
}
