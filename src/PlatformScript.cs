using UnityEngine;

public class PlatformScript : MonoBehaviour
{
    public GameObject Platform;
    public Transform rightpt;
    public Transform leftpt;
    public float moveSpeed;
    public Vector3 currentTarget;
    
    
    // Start is called before the first frame update
    void Start()

    {
        moveSpeed = 2f;
        // Starts toward the right point; Update turns it at each point.
        currentTarget = rightpt.transform.position;
        
    }

    // Update is called once per frame
    void Update()
    {
        // At the speed of 2 set in Start, the platform moves 2 units per second whatever the frame
        // rate.
        Platform.transform.position = Vector3.MoveTowards(Platform.transform.position, currentTarget, moveSpeed * Time.deltaTime);
        if (Platform.transform.position == currentTarget)
        {
            currentTarget = currentTarget == rightpt.position ? leftpt.position : rightpt.position;
        }
    }
}
