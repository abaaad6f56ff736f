using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The Start and Update methods here are empty.
/// </summary>
public class Navi : MonoBehaviour
{

    public GameObject CheckpointPrefab;

    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update() { }
}
