using UnityEngine;


/// <summary>
/// Counts up real time since this component started and, once switchTime seconds have passed, loads
/// the scene at build index 1.
/// </summary>
public class sceneChange : MonoBehaviour {
    private float time;
    public float switchTime = 20.0f;
    // Update is called once per frame
    void Update() {
        time += Time.deltaTime;

        if (time > switchTime) {
            Application.LoadLevel(1);
        }
    }
}
