using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalFlag : MonoBehaviour
{
    public float wait;
    private bool playerTouched;
    // Start is called before the first frame update
    void Start()
    {
        wait = 3.5f;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.tag == "Player")
        {
            // Touching this flag kills the boss through the shared static, which also stops its
            // spears.
            BossScript.isAlive = false;
            playerTouched = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (playerTouched == true)
        {
            // After touching, waits 3.5 seconds before loading the End scene.
            wait -= Time.deltaTime;
            if (wait <= 0)
            {
              SceneManager.LoadScene("End");  
            }
        }
        
    }
}
