/*
 * While the boss is alive, moves the spawn marker to a random x each frame and drops a boss spear
 * there whenever the resetDelay countdown runs out.
 */
using UnityEngine;

public class BossSpearSummon : MonoBehaviour
{
    public GameObject bossSpear;
    public GameObject bspSpawn;
    public float rand;
    public float delay;
    public float resetDelay;
    // Start is called before the first frame update
    void Start()
    {
        delay = resetDelay;
    }

    // Update is called once per frame
    void Update()
    {
        if (BossScript.isAlive == true)
        {
            // A new x is picked every frame, but only the value in place when the delay expires
            // decides where a spear appears.
            rand = Random.Range(198.0f, 217.0f);

            bspSpawn.transform.position = new Vector3(rand, bspSpawn.transform.position.y, bspSpawn.transform.position.z);

            delay -= Time.deltaTime;

            if (delay <= 0)
            {
                Instantiate(bossSpear, bspSpawn.transform.position, bossSpear.transform.rotation);
                delay = resetDelay;
            }
        }
    }
}
