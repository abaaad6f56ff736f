/*
 * Describes one road tile: which of its four sides carry a street in its own frame, whether it is
 * a crossroad, its grid index, and the world direction it was turned to face.
 */
using UnityEngine;

public class Chunk : MonoBehaviour {

    public bool isCrossroad;
    public Index2D ID;
    private direction forwardDirection;

    public bool eaststreet;
    public bool southstreet;
    public bool weststreet;
    public bool northstreet;

    public enum direction
    {
        NORTH, EAST, SOUTH, WEST
    };

    //gets street flag relative to the chunk's own orientation
    private bool getStreetByID(int id) {
        switch (id) {
            case 0: return northstreet;
            case 1: return eaststreet;
            case 2: return southstreet;
            case 3: return weststreet;
            default: return false;
        }
    }

    public bool isStreet(direction dir) {
        // Converts a world direction into the tile's own side by subtracting its facing and
        // wrapping into 0..3. For example, a tile facing EAST (1) asked about NORTH (0) gives -1+4
        // = 3, which is its weststreet flag.
        int relativeDir = (int)dir - (int)forwardDirection;
        if (relativeDir < 0) {
            relativeDir += 4;
        }
        return getStreetByID(relativeDir);
    }

    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update() { }

    public void setDirection(direction dir) {
        forwardDirection = dir;
    }
}
