using UnityEngine;

public class HurtPlyer : MonoBehaviour
{
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) 
    {
        // Only takes a life while lives is above zero, so this hit never pushes lives below zero.
        if (other.tag == "Player" && PlayerScript.lives > 0)
        {
            PlayerScript.lives -= 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Falling below y -23 sets lives to zero, which PlayerScript turns into a restart.
        if (player.transform.position.y < -23)
        {
            PlayerScript.lives = 0;
            
        }
    }
}
