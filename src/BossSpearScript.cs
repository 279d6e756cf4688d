using UnityEngine;

public class BossSpearScript : MonoBehaviour
{
    public float destroyAfter;
    // Start is called before the first frame update
    void Start()
    {
        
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
        // Counts down from the Inspector value, so a spear with destroyAfter at zero or below is
        // removed on its first frame.
        destroyAfter -= Time.deltaTime;

        if (destroyAfter <= 0)
        {
            Destroy(gameObject);
        }
    }

    
}
