using UnityEngine;
using UnityEngine.SceneManagement;

public class EndFlagScript : MonoBehaviour
{
    public string sceneToLoad;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Player")
        {
            // The next scene comes from the Inspector, so each flag can point to a different
            // level.
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
