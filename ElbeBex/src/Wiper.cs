using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The Start and Update methods here are empty.
/// </summary>
public class Wiper : MonoBehaviour {

    public GameObject wiper;

    // Use this for initialization
    void Start () 
    {
        
    }
	
	// Update is called once per frame
	void Update () 
    {
	}
}
