/*
 * Holds the game state in gameStatus, where this code uses 0 for playing, 1 for game over and 2
 * for paused. Escape toggles pause and resume through UI_Manager and Time.timeScale. R reloads
 * scene 1 after game over, and GameOver stops the player and starts the UI's game over coroutine.
 */
using UnityEngine;



using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    static int _gameCount;
    [SerializeField]
    int gameStatus;
    public int GameStatus
	{
        get { return gameStatus;  }
        set { gameStatus = value; }
	}

    [SerializeField]
    Player_Manager playerManager;
    float roundTime = 150f;
    UI_Manager _UI_Manager;
    float winTime;

	void Start()
    {
        _UI_Manager = GameObject.Find("UI_Manager").GetComponent<UI_Manager>();
        
        // These calls apply to the whole 2D physics world, turning off contacts between each
        // listed layer pair.
        Physics2D.IgnoreLayerCollision(9, 9);
        Physics2D.IgnoreLayerCollision(10, 10);
        Physics2D.IgnoreLayerCollision(10, 11);
        Physics2D.IgnoreLayerCollision(8, 10);
        Physics2D.IgnoreLayerCollision(8, 11);
        Physics2D.IgnoreLayerCollision(9, 12);
        Physics2D.IgnoreLayerCollision(10, 12);

        winTime = Time.time + roundTime;
    }

    void Update()
    {
        if(gameStatus == 1)
		{
            // Only R is read after game over, so Escape cannot pause the game then.
            if (Input.GetKeyDown(KeyCode.R))
            {
                SceneManager.LoadScene(1);
                gameStatus = 0;
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameStatus == 2)
            {
                Resume();
			}
            else
            {
                Pause();
            }
        }
    }

    public void GameOver()
    {
        Debug.Log("Game Over");
        gameStatus = 1;
        playerManager.PlayerStopMove();
        StartCoroutine(_UI_Manager.GameOver());
    }

    public void Pause()
    {
        Debug.Log("Paused");
        _UI_Manager.PauseGame();
        // A timeScale of 0 also stalls WaitForSeconds coroutines, while Update keeps running so
        // Escape can still resume.
        Time.timeScale = 0;
        gameStatus = 2;
    }

    public void Resume()
    {
        Debug.Log("Unpaused");
        _UI_Manager.ResumeGame();
        Time.timeScale = 1;
        gameStatus = 0;
    }
}
