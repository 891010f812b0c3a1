/*
 * Walks the robber down-left each frame until something turns it back, then walks it up-right.
 * Update also keeps its sprite order by y and destroys it once health reaches zero. Trigger hits
 * from bones, bats and ghosts cost health, and UI_Manager adds score on the killing hit; a ghost
 * hit also slows and tints the robber once. Touching a batcave or tombstone destroys that defense.
 * Hitting the graveyard border starts the return, and reaching the grass border while returning
 * calls GameOver on GameManager.
 */
using UnityEngine;

using System.Collections;

public class Enemy_Graverobber : MonoBehaviour
{
	/// <summary>
	/// A value of exactly 1 means the robber is not yet haunted; the ghost branch and Damaged both
	/// test for that value.
	/// </summary>
	public float _speedModifier = 1;
	[SerializeField]
	float _speed = 0.2f;
	[SerializeField]
	int _health = 100, _boneDamage = 35, _batDamage = 20, _ghostDamage = 20;
	bool canMove = true;
	[SerializeField]
	Color colorWhenHaunted = Color.white, colorWhenDamaged = Color.white;
	Animator animator;
    GameManager _gameManager;
    Rigidbody2D robberRigidbody;
    UI_Manager _UI_Manager;
    bool isReturning;
    SpriteRenderer spriteRenderer;
    Renderer thisRenderer;

    void Awake()
	{
		animator = GetComponent<Animator>();
	}

	void Start()
	{
        robberRigidbody = GetComponent<Rigidbody2D>();
        _gameManager = GameObject.Find("Game_Manager").GetComponent<GameManager>();
        _UI_Manager = GameObject.Find("UI_Manager").GetComponent<UI_Manager>();
		thisRenderer = GetComponent<Renderer>();

	}

	void Update()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		int priority = (int)(transform.position.y * 100);
		spriteRenderer.sortingOrder = -priority;

		if (canMove && !isReturning)
		{
			// With the defaults, the step is (-0.2, -0.1) units per second, or (-0.15, -0.075)
			// once haunted.
			transform.Translate(new Vector3(-1, -0.5f, 0) * _speed * _speedModifier * Time.deltaTime);
		}

		if (canMove && isReturning)
		{
			transform.Translate(new Vector3(1, 0.5f, 0) * _speed * _speedModifier * Time.deltaTime);
		}

		if (_health <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    void TakeDamage(int damageTaken)
    {
        StartCoroutine(Damaged());
        _health -= damageTaken;
    }

    IEnumerator Damaged()
    {
        thisRenderer.material.color = colorWhenDamaged;
        yield return new WaitForSeconds(0.25f);
		// Restores the haunted tint rather than white if a ghost hit the robber during the damage
		// flash.
		if (_speedModifier == 1) thisRenderer.material.color = Color.white;
		else thisRenderer.material.color = colorWhenHaunted;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
		if (other.name == "Bone_Thrown(Clone)")
		{
			Destroy(other.gameObject);
			// This is checked before TakeDamage, so the bonus comes on the hit that drops health
			// to 0 or below: from 100, bone hits leave 65, then 30, and the third hit scores 20.
			if (_health - _boneDamage <= 0) _UI_Manager.AddScore(20);
			TakeDamage(_boneDamage);
		}

		else if (other.name == "Defense_Bat(Clone)")
		{
			Destroy(other.gameObject);
            if (_health - _batDamage <= 0) _UI_Manager.AddScore(5);
            TakeDamage(_batDamage);
        }

		else if (other.name == "Defense_Batcave(Clone)")
		{
			Destroy(other.gameObject);
		}

		else if (other.name == "Defense_Tombstone(Clone)")
		{
			Destroy(other.gameObject);
		}

		else if (other.name == "Defense_Ghost(Clone)")
		{
			Destroy(other.gameObject);
			if (_health - _ghostDamage <= 0) _UI_Manager.AddScore(5);
			TakeDamage(_ghostDamage);
			if (_speedModifier == 1)
			{
				thisRenderer.material.color = colorWhenHaunted;
				_speedModifier *= 0.75f;
            }
        }
        else if(other.tag == "Player")
		{
			Destroy(this.gameObject);
        }
        else if (other.tag == "Border")
        {
            isReturning = true;
        }
    }

    void OnCollisionEnter2D(Collision2D other)
	{
        if(other.collider.name == "Tilemap - Graveyard Border")
		{
            isReturning = true;
            animator.Play("Robber_returning");
        }
        else if(other.collider.name == "Tilemap - Grass Border" && isReturning == true)
		{
            robberRigidbody.velocity = Vector3.zero;
            canMove = false;
            _gameManager.GameOver();
        }
    }
}
