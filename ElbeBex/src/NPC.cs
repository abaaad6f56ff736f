/*
 * Picks a target point inside a sphere of radius 15 around the world origin and replaces it after
 * a random number of seconds. The timer fields are static, so every NPC shares one timer and one
 * follow time.
 */
using UnityEngine;

public class NPC : MonoBehaviour
{
    private static int targetFollowSec = 0;
    private static float lastTFChange;

    private Vector3 targetPosition;

    private static int minTargetFollowSec = 0;
    private static int maxTargetFollowSec;

    public void createAt(Transform position)
    {
        //create initial target Position
        lastTFChange = Time.time;
        // Resets the shared timer, so the first target is held for maxTargetFollowSec seconds.
        targetFollowSec = NPC.maxTargetFollowSec;
        targetPosition = Random.insideUnitSphere * 15;

    }

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        float timeTarget = Time.time - lastTFChange;

        System.Random random = new System.Random();

        if (timeTarget > targetFollowSec) {
            lastTFChange = Time.time;
            // Next's upper bound is exclusive, so the +1 lets maxTargetFollowSec itself be chosen.
            targetFollowSec = random.Next(minTargetFollowSec, maxTargetFollowSec + 1);
            targetPosition = Random.insideUnitSphere * 15;
        }
    }
}
