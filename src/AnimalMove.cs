/*
 * Walks a Level 2 animal along its Path: it starts moving in Start and, while its agent is enabled
 * and isMoving is set, sends the agent on from each waypoint it reaches to the next.
 */
using UnityEngine;
using UnityEngine.AI;

public class AnimalMove : MonoBehaviour
{
    public NavMeshAgent agent;
    public Path path;
    public bool isMoving;
    public float waypointRange = 0.5f;

    private int waypointIndex;

    // Start is called before the first frame update
    void Start()
    {
        if (agent == null)
        {
            agent = GetComponent<NavMeshAgent>();
        }

        isMoving = true;
        agent.SetDestination(path.waypoints[waypointIndex].position);
    }

    // Update is called once per frame
    void Update()
    {
        if (agent.enabled && isMoving && agent.remainingDistance <= waypointRange && waypointIndex < path.waypoints.Count - 1)
        {
            waypointIndex++;
            agent.SetDestination(path.waypoints[waypointIndex].position);
        }
    }
}
