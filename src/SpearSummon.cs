/*
 * Launches spears from a spawn marker at random heights between minRange and maxRange, but only
 * while the player is moving and still left of StopSpears.
 */
using UnityEngine;

public class SpearSummon : MonoBehaviour
{
    public GameObject spSpawn;
    public GameObject Spear;
    private float wait;
    public float minRange;
    public float maxRange;
    public Transform StopSpears;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        wait = 1.5f;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerScript.isMoving == true)
        {
             
            if (player.transform.position.x < StopSpears.position.x)
            {
                float rand = Random.Range(minRange, maxRange);

                spSpawn.transform.position = new Vector3(spSpawn.transform.position.x, rand, spSpawn.transform.position.z);

                // The 1.5-second timer pauses whenever the player stands still or has passed
                // StopSpears, so spawning picks up where it left off.
                wait -= Time.deltaTime;

            
                if(wait <= 0)
                {
                    Instantiate(Spear, spSpawn.transform.position, transform.rotation);
                    wait = 1.5f;
                }
            }
        }
    }
}
