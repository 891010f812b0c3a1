/*
 * Removes the bat above y 4 and orders its sprite by y, offset 0.3 down so it draws in front of
 * objects at the same height.
 */
using UnityEngine;

public class Defense_Bat : MonoBehaviour
{
	SpriteRenderer spriteRenderer;

	void Update()
	{
		if (transform.position.y > 4f)
		{
			Destroy(this.gameObject);
		}
		spriteRenderer = GetComponent<SpriteRenderer>();
		int priority = (int)((transform.position.y - 0.3f) * 100);
		spriteRenderer.sortingOrder = -priority;
	}
}
