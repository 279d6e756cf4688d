/*
 * Patrols an enemy back and forth between the x positions of two marker objects, driving its
 * Rigidbody2D at MoveSpeed while a circle at OlcPoint touches the Ground layers. Direction flips
 * only after a marker has been passed and the enemy is grounded, so an airborne enemy keeps its
 * heading.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    public Rigidbody2D enmyRigidBody;
    public float MoveSpeed;
    public GameObject pos1;
    public GameObject pos2;
    public GameObject thePlayer;
    public bool EnemyIsOnGround;
    public LayerMask Ground;
    public GameObject OlcPoint;
    public bool movingRight;
    
    // Start is called before the first frame update
    // ------------------------------------------------
    void Start()
    {
        enmyRigidBody = GetComponent<Rigidbody2D>();
    }
    
    // Update is called once per frame
    void Update()
    {
        //Ground Check------------------
        EnemyIsOnGround = Physics2D.OverlapCircle(OlcPoint.transform.position, 0.5f, Ground);

        //check if enemy reached the spot
        // -------------------------------
        if (movingRight == true && transform.position.x > pos2.transform.position.x && EnemyIsOnGround == true)
        {
            // For example, heading right and already past pos2's x, the flag flips here and the
            // movement block below sets the horizontal speed to -MoveSpeed in this same frame.
            movingRight = false;
        }
        else if (movingRight == false && transform.position.x < pos1.transform.position.x && EnemyIsOnGround == true)
        {
            movingRight = true;
        }
        // -------------------------------

        //Enemy movment--------------
        if (movingRight == true && EnemyIsOnGround == true)
        {
            enmyRigidBody.velocity = new Vector3(MoveSpeed, enmyRigidBody.velocity.y, 0);
        } 
        else if (movingRight == false && EnemyIsOnGround == true)
        {
            // Moving left keeps the current vertical speed too.
            enmyRigidBody.velocity = new Vector3(-MoveSpeed, enmyRigidBody.velocity.y, 0);
        } 
        else
        {
            // In the air no speed is applied; the current velocity is written back unchanged, so
            // momentum from the last grounded frame carries on.
            enmyRigidBody.velocity = new Vector3(enmyRigidBody.velocity.x, enmyRigidBody.velocity.y, 0);
        }
        //--------------------------
    }
}
