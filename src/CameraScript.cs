using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public GameObject Target;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Follows the target on x only, so height and depth stay as set in the scene.
        transform.position = new Vector3(Target.transform.position.x, transform.position.y, transform.position.z);
        
    }
}
