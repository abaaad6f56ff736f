/*
 * Can add a NavMeshAgent to its own GameObject and send it toward a target point. The agent is
 * added first because setDestination fetches it with GetComponent.
 */
using UnityEngine;
using UnityEngine.AI;

public class NPCSpawner : MonoBehaviour {

    public NPCSpawner() {

    }

    public void spawnNPCSOnChunk(float minX, float minY, float maxX, float max) {
    }


    void Start() {

    }

    private void setNavAgentAndPosition(Vector3 targetPosition) {
        this.gameObject.AddComponent<NavMeshAgent>();
        setDestination(targetPosition);
    }

    private void setDestination(Vector3 targetPos) {
        var agent = GetComponent<NavMeshAgent>();
        agent.SetDestination(targetPos);
    }

    void Update() {
    }
}
