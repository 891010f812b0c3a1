/*
 * Tracks whether a defense may be built on this tile: an overlapping batcave or tombstone clone
 * blocks it, and that clone leaving unblocks it. Sorting uses y + 1, so the tile draws behind
 * objects at its own height.
 */
using UnityEngine;


public class Build_Tile : MonoBehaviour
{
    bool canBuild;
    public bool CanBuild
    {
        get { return canBuild; }
    }
    SpriteRenderer spriteRenderer;

    void Start()
    {
        canBuild = true;
    }

    void Update()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
		int priority = (int)((transform.position.y + 1) * 100);
		spriteRenderer.sortingOrder = -priority;
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Unity names spawned copies with a "(Clone)" suffix, so only instantiated defenses match
        // here.
        if (other.name == "Defense_Batcave(Clone)")
        {
            canBuild = false;
        }
        else if (other.name =="Defense_Tombstone(Clone)")
        {
            canBuild = false;
        }
    }
    
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "Defense_Batcave(Clone)")
        {
            canBuild = true;
        }
        else if (other.name == "Defense_Tombstone(Clone)")
        {
            canBuild = true;
        }
    }
}
