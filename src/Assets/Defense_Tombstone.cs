/*
 * Picks one of three sprites at random, then watches the sightStart to sightEnd line for
 * Enemy-layer colliders. Two seconds after a hit, a coroutine sets _firing, and Update spawns a
 * ghost every _spawnRate seconds while _firing holds.
 */
using UnityEngine;

using System.Collections;

public class Defense_Tombstone : MonoBehaviour
{
    public GameObject ghost;
    public Transform sightStart, sightEnd;
    [SerializeField]
    bool _firing;
    [SerializeField]
    float _ghostSpeed = 0.75f, _spawnRate = 5f;
    [SerializeField]
    Sprite[] spriteArray;
    float nextSpawn;
    GameObject ghostClone;
    SpriteRenderer spriteRenderer;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
		// Integer Random.Range excludes its upper bound, so this picks index 0, 1 or 2, and
		// spriteArray needs at least three entries.
		spriteRenderer.sprite = spriteArray[Random.Range(0,3)];
		int priority = (int)((transform.position.y + 0.2f) * 100);
		spriteRenderer.sortingOrder = -priority;
	}
    void Update()
    {
        Raycasting();

        if (_firing && Time.time > nextSpawn)
        {
            nextSpawn = Time.time + _spawnRate;
            SpawnGhost();
        }
    }

    void Raycasting()
    {
        Debug.DrawLine(sightStart.position, sightEnd.position, Color.cyan);
        // The shift 1 << layer turns the Enemy layer index into a one-bit mask, so the linecast
        // ignores colliders on every other layer.
        if (Physics2D.Linecast(sightStart.position, sightEnd.position, 1 << LayerMask.NameToLayer("Enemy")))
        {
            StartCoroutine(Fire());
        }
        else
        {
            _firing = false;
        }
    }

    IEnumerator Fire()
    {
        yield return new WaitForSeconds(2.0f);
        _firing = true;
    }

    void SpawnGhost()
    {
        ghostClone = Instantiate(ghost, transform.position + new Vector3(0.35f, 0.5f, 0), Quaternion.identity);
        ghostClone.GetComponent<Rigidbody2D>().velocity = new Vector3(_ghostSpeed, _ghostSpeed / 2, 0);
    }
}
