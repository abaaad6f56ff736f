/*
 * When a Player-tagged collider enters this trigger, adds one passed tile to GameManager, then
 * destroys itself so it counts only once.
 */
using UnityEngine;

public class CheckpointCounter : MonoBehaviour {

    public CheckpointCounter() {

    }
    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player") {
            GameManager.instance.increaseTilesPassed();
            Destroy(this.gameObject);
        }
    }
}
