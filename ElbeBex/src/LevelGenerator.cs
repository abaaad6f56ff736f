/*
 * Builds the road as a small moving patch of tiles on a grid spaced chunkdistance apart. It starts
 * with a street tile at (0,0), then adds a tile in each empty neighbouring cell that the current
 * tile's streets lead into. When the car crosses into another existing tile, every tile except the
 * one left and the one entered is destroyed, and the new tile's neighbours are built. A crossroad
 * is never followed by another crossroad, and each crossroad tile gets one checkpoint toward an
 * unbuilt cell.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// A grid cell index; x and z match the world axes, scaled by chunkdistance.
/// </summary>
public struct Index2D
{
    public int x, z;
    public Index2D(int x, int z)
    {
        this.x = x; this.z = z;
    }
    /// <summary>
    /// Compares both coordinates; getChunkByID finds tiles with this.
    /// </summary>
    static public bool operator ==(Index2D a, Index2D b) => a.z == b.z && a.x == b.x;
    static public bool operator !=(Index2D a, Index2D b) => a.z != b.z || a.x != b.x;
}



public class LevelGenerator : MonoBehaviour
{
    public GameObject nmplanePrefab;
    public GameObject car;
    public List<Chunk> CrossRoadChunks;
    public List<Chunk> StreetChunks;
    public GameObject Checkpoint;
    private Chunk currentChunk;
    /// <summary>
    /// Shared by all generators and used only to pick prefabs; random bools and checkpoint sides
    /// come from UnityEngine.Random instead.
    /// </summary>
    private static System.Random rnd = new System.Random();
    public float chunkdistance = 50;
    private List<Chunk> chunkList = new List<Chunk>();

    // Use this for initialization
    void Start()
    {

        currentChunk = Instantiate(getNewRandomStreetChunk());
        currentChunk.ID = new Index2D(0, 0);
        chunkList.Add(currentChunk);
        createAdjacentChunks();

    }

    /// <summary>
    /// Instantiates a random prefab, turns it 90 degrees per direction step so its own north faces
    /// the direction it was built in, and places it at index times chunkdistance. For example, EAST
    /// at (2,-1) with distance 50 gives a 90 degree rotation at (100,0,-50). The tile is registered
    /// before addCheckpoint so its own cell counts as taken.
    /// </summary>
    Chunk createChunk(Chunk.direction direction,Index2D index,bool crossroad)
    {
        Chunk newChunk;
        if (crossroad)
        {
            newChunk = Instantiate(getNewRandomCrossRoadChunk());
        }
        else
        {
            newChunk = Instantiate(getNewRandomStreetChunk());
        }
        newChunk.transform.rotation = Quaternion.Euler(0, 90 * (int)direction, 0);

        newChunk.transform.position = new Vector3(chunkdistance * index.x, 0, chunkdistance * index.z);
        newChunk.ID.x = index.x;
        newChunk.ID.z = index.z;
        newChunk.setDirection(direction);

        chunkList.Add(newChunk);
        // Uses the prefab's own isCrossroad flag, not the crossroad argument.
        if (newChunk.isCrossroad)
        {
            addCheckpoint(newChunk);
        }
        return newChunk;
    }

    /// <summary>
    /// Tries random sides, up to 200 attempts, until it finds one with a street leading to an empty
    /// cell. It then places the checkpoint 20 units from the tile's centre toward that side. The
    /// cell the tile was built from is already occupied, so that side never gets chosen. If every
    /// attempt fails, the crossroad gets no checkpoint.
    /// </summary>
    void addCheckpoint(Chunk crossroad)
    {
        float chunkDelta = 20;
        Index2D id;
        bool running = true;
        int i = 0;
        while (running)
        {
            Vector3 position = crossroad.transform.position;
            var dir = (Chunk.direction)(UnityEngine.Random.Range(0, 4));
            id = crossroad.ID;

            switch (dir)
            {
                case Chunk.direction.NORTH:
                    position += new Vector3(0, 0, chunkDelta);
                    id.z++;
                    break;
                case Chunk.direction.EAST:
                    position += new Vector3(chunkDelta, 0, 0);
                    id.x++;
                    break;
                case Chunk.direction.SOUTH:
                    position += new Vector3(0, 0, -chunkDelta);
                    id.z--;
                    break;
                case Chunk.direction.WEST:
                    position += new Vector3(-chunkDelta, 0, 0);
                    id.x--;
                    break;
            }
            Debug.Log("dir: " + dir);
            Debug.Log("pos: " + position);
            Debug.Log("id: " + id);
            Debug.Log("chunk: " + getChunkByID(id));
            Debug.Log("isStreet: " + crossroad.isStreet(dir));
            if (getChunkByID(id) == null && crossroad.isStreet(dir))
            {
                GameObject checkpoint = Instantiate(Checkpoint);
                checkpoint.transform.position = position;
                // Parenting to the crossroad means the checkpoint is destroyed along with the
                // tile.
                checkpoint.transform.parent = crossroad.transform;
                running = false;
            }
            i++;
            if(i >= 200)
            {
                running = false;
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Checks every frame whether the car's grid cell differs from the current tile's index.
        Index2D currentCarChunkIndex = getCarChunk();
        if (currentCarChunkIndex.x != currentChunk.ID.x || currentCarChunkIndex.z != currentChunk.ID.z)
        {
            onChunkchange(currentCarChunkIndex);
        }
    }

    void onChunkchange(Index2D id)
    {
        // If the car leaves the road into an unbuilt cell, the current tile and the road stay.
        if (getChunkByID(id) == null)
        {
            return;
        }
        Chunk oldChunk = currentChunk;
        currentChunk = getChunkByID(id);
        // Iterates from the end so that removing items does not shift unvisited ones. Keeping
        // oldChunk leaves the cell behind occupied, so createAdjacentChunks builds nothing back
        // into it.
        for (int j = chunkList.Count - 1; j >= 0; j--)
        {
            Chunk chunk = chunkList[j];
            if (chunk != oldChunk && chunk != currentChunk)
            {
                chunkList.Remove(chunk);
                Destroy(chunk.gameObject);
            }
        }
        createAdjacentChunks();
    }

    //gets Random boolean value 
    public static bool getRandomBool()
    {
        if (UnityEngine.Random.Range(0, 2) == 1) { return true; }
        return false;
    }

    /// <summary>
    /// After a crossroad, the next tile is always a street; after a street, a crossroad has 50
    /// percent odds.
    /// </summary>
    public static bool getNextCrossroadBool(bool cr)
    {
        if (cr) { return false; }
        return getRandomBool();
    }


    /// <summary>
    /// Checks north, east, south and west in turn and builds a tile where the neighbouring cell is
    /// empty and the current tile has a street on that side. Each new tile faces the direction it
    /// was built in.
    /// </summary>
    public void createAdjacentChunks()
    {
        Index2D position;
        Chunk.direction dir;
        position = currentChunk.ID;
        position.z++;
        dir = Chunk.direction.NORTH;
        if (getChunkByID(position) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, position, getNextCrossroadBool(currentChunk.isCrossroad));
        }

        position = currentChunk.ID;
        position.x++;
        dir = Chunk.direction.EAST;
        if (getChunkByID(position) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, position, getNextCrossroadBool(currentChunk.isCrossroad));
        }
        position = currentChunk.ID;
        position.z--;
        dir = Chunk.direction.SOUTH;
        if (getChunkByID(position) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, position, getNextCrossroadBool(currentChunk.isCrossroad));
        }
        position = currentChunk.ID;
        position.x--;
        dir = Chunk.direction.WEST;
        if (getChunkByID(position) == null && currentChunk.isStreet(dir))
        {
            createChunk(dir, position, getNextCrossroadBool(currentChunk.isCrossroad));
        }

    }

    Index2D getCarChunk()
    {
        // Tiles are centred on their index; e.g. with chunkdistance 50, x = 24 gives cell 0 and
        // x = 26 gives cell 1.
        int xIndex = (int)Math.Floor((car.transform.position.x + chunkdistance / 2) / chunkdistance);
        int zIndex = (int)Math.Floor((car.transform.position.z + chunkdistance / 2) / chunkdistance);

        return new Index2D(xIndex, zIndex);
    }

    Chunk getNewRandomStreetChunk()
    {
        return StreetChunks[rnd.Next(StreetChunks.Count)];
    }

    /// <summary>
    /// Linear search over the live tiles; returns null when no tile has that index.
    /// </summary>
    Chunk getChunkByID(Index2D id)
    {
        if (chunkList.Count == 0)
        {
            return null;
        }
        foreach (Chunk chunk in chunkList)
        {
            if (chunk.ID == id)
            {
                return chunk;
            }
        }
        return null;
    }

    Chunk getNewRandomCrossRoadChunk()
    {
        return CrossRoadChunks[rnd.Next(CrossRoadChunks.Count)];
    }
}
