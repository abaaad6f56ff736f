/*
 * Walks every descendant of a chunk object, skipping the root that GetComponentsInChildren also
 * returns. Each descendant tagged Obstacle gets a NavMeshObstacle box of side safetySize so agents
 * path around it. A second pass finds descendants tagged Ground and only logs them.
 */
using UnityEngine;
using UnityEngine.AI;

public static class NavMeshCreator 
{
    public static void buildNavMesh(GameObject chunkObject, float safetySize) 
    {
        foreach(Transform child in chunkObject.GetComponentsInChildren<Transform>())
        {
            if (child != chunkObject.transform)
            {
                if (child.gameObject.CompareTag("Obstacle"))
                {
                    Debug.Log("found obstacle child");
                    GameObject childObject = child.gameObject;

                    childObject.AddComponent<NavMeshObstacle>();

                    NavMeshObstacle obstacle = childObject.GetComponent<NavMeshObstacle>();
                    obstacle.size = new Vector3(safetySize, safetySize, safetySize);
                    // Carving cuts the obstacle's box out of the navmesh instead of only steering
                    // agents away from it.
                    obstacle.carving = true;
                }

            }
        }

        foreach (Transform child in chunkObject.GetComponentsInChildren<Transform>())
        {
            if (child != chunkObject.transform)
            {
                if (child.gameObject.CompareTag("Ground"))
                {
                    Debug.Log("found street");
                }

            }
        }
    }
}
