/*
 * Watches a sight line from sightStart to sightEnd for colliders on the Enemy layer. Once one is
 * seen, a coroutine sets _firing after two seconds, and Update then spawns a bat every _spawnRate
 * seconds until the line is clear.
 */
using UnityEngine;

using System.Collections;

public class Defense_Batcave : MonoBehaviour
{
    public GameObject bat;
    public Transform sightStart, sightEnd;
    [SerializeField]
    bool _firing;
    [SerializeField]
    float _batSpeed = 0.75f, _spawnRate = 3.5f;
    float nextSpawn;
    GameObject batClone;
    SpriteRenderer spriteRenderer;

	void Start()
	{
		// The cave never moves, so its sorting order is set once here.
		spriteRenderer = GetComponent<SpriteRenderer>();
		int priority = (int) ((transform.position.y + 0.4f) * 100);
		spriteRenderer.sortingOrder = -priority;
	}
	void Update()
    {
        Raycasting();

        if (_firing && Time.time > nextSpawn)
        {
            nextSpawn = Time.time + _spawnRate;
            SpawnBat();
        }
    }

    void Raycasting()
    {
        Debug.DrawLine(sightStart.position, sightEnd.position, Color.cyan);
        if(Physics2D.Linecast(sightStart.position, sightEnd.position, 1 << LayerMask.NameToLayer("Enemy")))
        {
            // A new Fire coroutine starts on every frame the line hits. One started just before
            // the line cleared can still set _firing up to two seconds later.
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

    void SpawnBat()
    {
        batClone = Instantiate(bat, transform.position + new Vector3(0.35f, 0.5f, 0), Quaternion.identity);
        // With the default speed of 0.75, the bat moves at (0.75, 0.375), up and right along the
        // 2:1 diagonal.
        batClone.GetComponent<Rigidbody2D>().velocity = new Vector3(_batSpeed, _batSpeed / 2, 0);
    }
}
