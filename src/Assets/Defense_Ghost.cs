/*
 * Orders the ghost's sprite by its y each frame so lower ghosts draw in front, and removes it
 * above y 4.
 */
using UnityEngine;

public class Defense_Ghost : MonoBehaviour
{
	SpriteRenderer spriteRenderer;

	void Start()
    {

    }

	void Update()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		int priority = (int)(transform.position.y * 100);
		spriteRenderer.sortingOrder = -priority;

		if (transform.position.y > 4f)
        {
            Destroy(this.gameObject);
        }
    }
}
