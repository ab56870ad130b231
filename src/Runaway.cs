/*
 * Makes an animal flee from the player. When a collider tagged Player enters its trigger and the
 * animal is not held, it sends the NavMeshAgent to a point displacementDist away from the player
 * and sets isMoving. Update mirrors isMoving into the animator's IsMoving bool. The pickup
 * controller sets isBeingHeld and disables the agent while the animal is carried.
 */
using UnityEngine;
using UnityEngine.AI;

public class Runaway : MonoBehaviour
{
    [SerializeField]
    public NavMeshAgent agent;
    [SerializeField]
    private Transform player;
    [SerializeField]
    public float displacementDist = 5f;
    public bool isMoving;
    
    public bool isBeingHeld;

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        isMoving = false;
        animator = GetComponent<Animator>();
        // Falls back to a NavMeshAgent on the same object, and only logs a warning if there is
        // none.
        if (agent == null)
        {
            if(TryGetComponent(out agent) == false)
            {
                Debug.LogWarning(name + "needs a navmesh agent");
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(isBeingHeld == false)
        {
            Vector3 direction = (player.position - transform.position).normalized;
        
            if (other.CompareTag("Player"))
            {
                // Worked example with the player at (0,0,0), the animal at (3,0,4) and a distance
                // of 5: the direction is (-0.6,0,-0.8) and the target is (6,0,8).
                MoveToPos(transform.position - direction * displacementDist);
                isMoving = true;
                Debug.Log(transform.position - direction * displacementDist);
            }
        }
    }

    public void MoveToPos(Vector3 pos)
    {
        if (agent.enabled == true)
        {
            // Does nothing while the agent is disabled, for example while carried. The target's
            // height is replaced by the animal's own height plus 5.
            pos.y = transform.position.y + 5;
            agent.SetDestination(pos);
            agent.isStopped = false;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(isBeingHeld == true)
        {
            // All three branches clear isMoving, so leaving any trigger stops the walking
            // animation.
            isMoving = false;
        }

        else if(agent.enabled == false)
        {
            isMoving = false;
        }

        else
        {
            isMoving = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
            animator.SetBool("IsMoving", true);
        }

        else
        {
            animator.SetBool("IsMoving", false);
        }
    }
}
