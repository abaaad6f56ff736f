/*
 * Spawns a random fly prefab at a random position and rotation inside the main orthographic
 * camera's extent on a random timer. Each spawned object is kept in a list so cleanScreen can
 * destroy them all at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FlyGenerator : MonoBehaviour {

    public GameObject[] flies;

    private List<GameObject> spawnedFlies=new List<GameObject>();

    int minTime = 1;
    int maxTime = 4;

    private float timeDeltaToLastSpawn;
    private float timeDeltaToNextSpawn;

    void Start () {
        setNextSpawnTime();
    }
	
	void FixedUpdate () {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so the wait is counted in
        // physics steps.
        timeDeltaToLastSpawn += Time.deltaTime;

        if(timeDeltaToLastSpawn >= timeDeltaToNextSpawn) {
            spawnFly();
            setNextSpawnTime();
        }

    }

    private void setNextSpawnTime() {
        // With int arguments the upper bound is exclusive, so waits are a whole 1, 2 or 3 seconds.
        timeDeltaToNextSpawn = UnityEngine.Random.Range(minTime, maxTime);
    }

    private void spawnFly() {
        timeDeltaToLastSpawn = 0;

        int rndFly = UnityEngine.Random.Range(0, flies.Length);

        Quaternion rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0,360));

        // The half-width is orthographicSize times the aspect ratio. For example, size 5 on
        // 1920x1080 gives x within ±8.89 and y within ±5.
        spawnedFlies.Add(Instantiate(flies[rndFly], new Vector2(UnityEngine.Random.Range(-Camera.main.orthographicSize * Screen.width / Screen.height, Camera.main.orthographicSize * Screen.width / Screen.height), UnityEngine.Random.Range(-Camera.main.orthographicSize, Camera.main.orthographicSize)),rotation));
    }

    public void cleanScreen() {
        foreach(GameObject o in spawnedFlies) {
            Destroy(o);
        }
        spawnedFlies.Clear();
    }
}
