/*
 * Removes the thrown bone once it rises above y 4, and sorts its sprite so lower objects draw in
 * front.
 */
using UnityEngine;

public class Bone_Thrown : MonoBehaviour
{
    SpriteRenderer spriteRenderer;

    void Update()
	{
		if (transform.position.y > 4f)
		{
			Destroy(this.gameObject);
		}
		spriteRenderer = GetComponent<SpriteRenderer>();
		int priority = (int)(transform.position.y * 100);
		spriteRenderer.sortingOrder = -priority;
	}
}
