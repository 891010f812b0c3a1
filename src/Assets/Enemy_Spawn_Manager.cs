/*
 * Spawns enemies at random points along a diagonal line. One robber comes after 3 s and then every
 * 10 s, and one raider comes at 30 s. Every waveRate seconds a wave spawns, and its robber and
 * raider counts grow by a quarter, rounded up.
 */
using UnityEngine;

using System.Collections;

public class Enemy_Spawn_Manager : MonoBehaviour
{
    [SerializeField]
    GameObject _enemyGraverobber, _enemyRaider;
    /// <summary>
    /// Start fills slots 0 to 7, and the spawn methods pick only from those through Random.Range(0,
    /// 8).
    /// </summary>
    readonly Vector3[] positions = new Vector3[10];
    [SerializeField]
    float waveRate = 45f;
    float nextWave;
    int waveCount;
    int SpawnRobberCount = 3, SpawnRaiderCount = 1;
    int robberCount, raiderCount;

    void Start()
    {
        // Each point is 0.5 right and 0.25 down from the last, the same 2:1 slope the enemies
        // walk.
        positions[0] = new Vector3(1.5f, 2.45f, 0);
        positions[1] = new Vector3(2f, 2.2f, 0);
        positions[2] = new Vector3(2.5f, 1.95f, 0);
        positions[3] = new Vector3(3f, 1.7f, 0);
        positions[4] = new Vector3(3.5f, 1.45f, 0);
        positions[5] = new Vector3(4f, 1.2f, 0);
        positions[6] = new Vector3(4.5f, 0.95f, 0);
        positions[7] = new Vector3(5f, 0.7f, 0);

        StartCoroutine(SpawnRoutine_Robber());
        StartCoroutine(SpawnRoutine_Raider());
        nextWave = Time.time + waveRate;
    }

    void Update()
    {
        if (Time.time > nextWave)
        {
            nextWave = Time.time + waveRate;
            waveCount++;
            StartCoroutine(WaveSystem());
        }
    }
        

    //Spawns 1 robber every 10 seconds after an initial delay of 3 seconds
    IEnumerator SpawnRoutine_Robber()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            SpawnRobber();
            yield return new WaitForSeconds(10f);
        }
    }

    IEnumerator SpawnRoutine_Raider()
    {
        yield return new WaitForSeconds(30f);
        SpawnRaider();
    }
    
    IEnumerator WaveSystem()
    {
        robberCount = 0;
        raiderCount = 0;
        Debug.Log(" ---- Wave " + waveCount);

		if (waveCount > 0)
		{
			for (int i = 0; i < SpawnRobberCount; i++)
			{
				yield return new WaitForSeconds(0.5f);
				SpawnRobber();
				robberCount++;
			}

			// Robber counts go 3, 4, 5, 7, 9; for example, at 5, Ceiling(1.25) adds 2.
			SpawnRobberCount += (int)System.Math.Ceiling(SpawnRobberCount / 4.0);
			Debug.Log("Robbers: " + robberCount);
		}

		// Raiders join from the third wave on, about 135 s in with the default 45 s rate, and
		// their counts grow 1, 2, 3, 4, 5, 7.
		if (waveCount > 2)
		{
			for (int i = 0; i < SpawnRaiderCount; i++)
			{
				yield return new WaitForSeconds(0.5f);
				SpawnRaider();
				raiderCount++;
			}

			SpawnRaiderCount += (int)System.Math.Ceiling(SpawnRaiderCount / 4.0);
			Debug.Log("Raiders: " + raiderCount);
		}
    }


    void SpawnRobber()
    {
        Instantiate(_enemyGraverobber, positions[Random.Range(0, 8)], Quaternion.identity);
    }

    void SpawnRaider()
    {
        Instantiate(_enemyRaider, positions[Random.Range(0, 8)], Quaternion.identity);
    }
}
