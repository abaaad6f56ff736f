/*
 * Adds a NavMeshAgent to its own GameObject and sets its destination. The agent must exist before
 * setDestination, which looks it up with GetComponent.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCarNavigation : MonoBehaviour {

    private bool isOppositeDirection = false;

    // Use this for initialization
    void Start() { }

    private void setNavAgentAndPosition(Vector3 targetPosition) {
        this.gameObject.AddComponent<NavMeshAgent>();
        setDestination(targetPosition);
    }

    private void setDestination(Vector3 targetPos) {
        var agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(targetPos);
    }
}
