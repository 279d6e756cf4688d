using UnityEngine;

public class SignScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Fixes the sign's depth at 0.1 whatever it was set to in the scene.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0.1f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
