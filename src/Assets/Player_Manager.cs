/*
 * Moves the player from axis input in FixedUpdate and picks one of eight facing animations from
 * the motion. Space starts ThrowAttack, limited by attackRate, which plays the throw and calls
 * Fire after a short delay. Enemy triggers cut health and the UI display. When health hits zero,
 * PlayerDeath stops movement and attacks, plays the death animation and calls GameOver.
 */
using UnityEngine;
using System.Collections;

public class Player_Manager : MonoBehaviour
{
	/// <summary>
	/// Only Awake and Start set this true; PlayerStopMove clears it, so a stopped player stays
	/// still.
	/// </summary>
	bool canMove;
    public bool canAttack;
	public GameObject bone, Player;
	GameObject boneClone;
	public float movementSpeed = 1f, boneSpeed = 1f;
    [SerializeField]
    float attackRate = 2f;
    [SerializeField]
    int _playerHealth = 100;
    float nextAttack;
    GameManager _gameManager;
    Rigidbody2D playerRigidbody;
    UI_Manager _UI_Manager;
    public bool isDead;
    public bool IsDead
    {
        get { return isDead; }
        set { isDead = value; }
    }
    // Animator
    Animator Animator;
    /// <summary>
    /// The order follows DirectionToIndex: index 0 faces up, and each step turns 45 degrees
    /// counter-clockwise.
    /// </summary>
    public static readonly string[] staticDirections = { "Static N", "Static NW", "Static W", "Static SW", "Static S", "Static SE", "Static E", "Static NE" };
    public static readonly string[] runDirections = { "Run N", "Run NW", "Run W", "Run SW", "Run S", "Run SE", "Run E", "Run NE" };
    /// <summary>
    /// Kept while idle, so the static animation faces the last running direction.
    /// </summary>
    int lastDirection;
    bool attacking = false;
    SpriteRenderer spriteRenderer;

	void Awake()
	{
		canMove = true;
		canAttack = true;
        _gameManager = GameObject.Find("Game_Manager").GetComponent<GameManager>();
        _UI_Manager = GameObject.Find("UI_Manager").GetComponent<UI_Manager>();
        playerRigidbody = GetComponent<Rigidbody2D>();
        Animator = GetComponent<Animator>();
        spriteRenderer = GetComponent<SpriteRenderer>();
	}

    void Start()
    {
        transform.position = new Vector3(-2.5f, -1f, 0);
        canMove = true;
        attacking = false;
    }

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Space) && Time.time > nextAttack && canAttack)
		{
			nextAttack = Time.time + attackRate;
			StartCoroutine(ThrowAttack());
		}

        // The isDead flag makes PlayerDeath run only once.
        if (_playerHealth <= 0 && !isDead) { PlayerDeath(); }

		int priority = (int)(transform.position.y * 100);
		spriteRenderer.sortingOrder = -priority;
	}

    private void FixedUpdate()
    {
        if (canMove)
        {

            Vector2 pos = playerRigidbody.position;
            float xMove = Input.GetAxis("Horizontal");
            float yMove = Input.GetAxis("Vertical");
            // Clamping keeps diagonal movement from being faster: input (1, 1) becomes about
            // (0.707, 0.707).
            Vector2 move = Vector2.ClampMagnitude(new Vector2(xMove, yMove), 1) * movementSpeed;
            Vector2 newPos = pos + move * Time.fixedDeltaTime;
            SetDirection(move);
            playerRigidbody.MovePosition(newPos);
        }
        else
        {
            // SetDirection ignores calls while canMove is false, so the current animation, such as
            // the death animation, keeps playing.
            Vector2 move = Vector2.ClampMagnitude(new Vector2(0, 0), 1) * movementSpeed;
            SetDirection(move);

        }
    }

    public void PlayerStopMove()
    {
        canMove = false;

    }

	public void Fire()
	{	
		boneClone = Instantiate(bone, Player.transform.position + new Vector3(0.2f, 0.2f, 0), Quaternion.identity);
        // A velocity of (boneSpeed, boneSpeed / 2) sends the bone up-right along the 2:1 diagonal.
        boneClone.GetComponent<Rigidbody2D>().velocity = new Vector3(boneSpeed, boneSpeed / 2, 0);
    }

    public void StopAttack()
    {
        canAttack = false;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "Enemy_Graverobber(Clone)")
        {
            PlayerLoseHealth(20);
			_UI_Manager.PlayerHealthUpdate(-20);
        }
        else if (other.name == "Enemy_Raider(Clone)")
        {
            PlayerLoseHealth(30);
			_UI_Manager.PlayerHealthUpdate(-30);
        }
    }

    public void PlayerLoseHealth(int healthLost)
    {
        // The guard skips hits after health reaches zero, but one hit can still push health below
        // zero, for example 10 - 20 = -10.
        if (_playerHealth > 0){ _playerHealth -= healthLost; }
    }

    public void PlayerDeath()
    {
        isDead = true;

        PlayerStopMove();
        StopAttack();
        Animator.Play("Player_Death");
        _gameManager.GameOver();
    }

    public void SetDirection(Vector2 direction)
    {
        string[] directionArray = null;
        // While attacking, no animation is played here, so the throw animation is not overwritten
        // on each physics step.
        if (canMove && !attacking)
        {
            if (direction.magnitude < .01f) { directionArray = staticDirections; }
            else
            {
            directionArray = runDirections;
            lastDirection = DirectionToIndex(direction, 8);
        }
        Animator.Play(directionArray[lastDirection]);
        }
    }
    public static int DirectionToIndex(Vector2 dir, int sliceCount)
    {
        Vector2 normDir = dir.normalized;
        // Trace for (1, 0): SignedAngle gives -90, plus 22.5 is -67.5, which wraps to 292.5;
        // divided by 45 that is 6.5, floored to 6, the E entry.
        float step = 360f / sliceCount;
        float halfStep = step / 2;
        float angle = Vector2.SignedAngle(Vector2.up, normDir);
        // Adding half a slice centers each slice on its direction, so angles from -22.5 to just
        // under 22.5 map to index 0.
        angle += halfStep;

        if (angle < 0)
        {
            angle += 360;
        }

        float stepCount = angle / step;
        return Mathf.FloorToInt(stepCount);
    }

    /// <summary>
    /// Turns state names into the integer hashes that Animator.StringToHash gives, keeping the same
    /// index for each name.
    /// </summary>
    public static int[] AnimatorStringArrayToHashArray(string[] animationArray)
    {
        int[] animationHashArray = new int[animationArray.Length];

        for (int i = 0; i < animationArray.Length; i++)
        {
            animationHashArray[i] = Animator.StringToHash(animationArray[i]);
        }

        return animationHashArray;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override bool Equals(object other)
    {
        return base.Equals(other);
    }

    public override string ToString()
    {
        return base.ToString();
    }
    public IEnumerator ThrowAttack()
    {
        // attacking stays true for 0.5 s in total, and the bone spawns 0.3 s in.
        attacking = true;
        Animator.Play("Player_Throwing");
        yield return new WaitForSeconds(0.3f);
        Fire();
        yield return new WaitForSeconds(0.2f);
        attacking = false;
    }
}
