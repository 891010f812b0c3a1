/*
 * Runs the game's HUD and building input: it tracks score and player health, shows both as text
 * and turns build icons on or off by score. Each frame it snaps a highlight to the grid cell under
 * the player, and on key 1 or 2 it places a bat cave or tombstone in that cell when Build_Tile
 * allows it and the score covers the cost, then deducts that cost. Other scripts call the public
 * methods for damage, kills, death and pausing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    public GridLayout gridLayout;
    public GameObject bat_cave;
    public GameObject tombstone;
    public Build_Tile buildTile;
    public int score;
    public int playerHealth;

    [SerializeField]
    private GameObject _player;
    [SerializeField]
    private GameObject _highlight;
    [SerializeField]
    private Text _scoreText;
    [SerializeField]
    private Text _playerHealthText;
    [SerializeField]
    private GameObject _gameOverImage;
    [SerializeField]
    private GameObject _victoryImage;
    [SerializeField]
    private Text _restartText;
    [SerializeField]
    private int _batCaveCost = 80;
    [SerializeField]
    private int _tombstoneCost = 100;
    [SerializeField]
    private Tombstone_Icon _tombstoneIconImage;
    [SerializeField]
    private Batcave_Icon _batcaveIconImage;
    [SerializeField]
    private GameObject _pauseMenuUI;

    /// <summary>
    /// Each holds only the latest spawned instance and is overwritten on every build.
    /// </summary>
    private GameObject batcaveClone;  
    private GameObject tombstoneClone;
    private Vector3Int previous;

    private void Start()
    {
        // Adds 100 to whatever playerHealth already holds, rather than setting it, and refreshes
        // the HP text.
        PlayerHealthUpdate(100);
        buildTile = GameObject.Find("Build_Tile").GetComponent<Build_Tile>();
        score = 0;
        _scoreText.text = "Score: " + score;
    }

    private void Update()
    {
        // Toggles tilemap highlight visibility upon pressing R
        if (Input.GetKeyDown(KeyCode.R) && _highlight.GetComponent<Renderer>().enabled)
        {
            // The else-if below is needed: with two plain ifs, this branch would disable the
            // renderer and the second would see it disabled and turn it back on in the same frame.
            _highlight.GetComponent<Renderer>().enabled = false;
        }
        else if (Input.GetKeyDown(KeyCode.R) && !_highlight.GetComponent<Renderer>().enabled)
        {
            _highlight.GetComponent<Renderer>().enabled = true;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1) && buildTile.CanBuild && score >= _batCaveCost)
        {
            SpawnBatCave();
            // Cost is checked before spawning, so score never goes below zero here; e.g. score 120
            // minus 80 leaves 40, which also hides the tombstone icon.
            SubtractScore(_batCaveCost);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2) && buildTile.CanBuild && score >= _tombstoneCost)
        {
            SpawnTombstone();
            SubtractScore(_tombstoneCost);
        }
    }

    private void LateUpdate()
    {
        // Highlights tilemap tile that the player is on
        Vector3Int playerTile = gridLayout.WorldToCell(_player.transform.position);
        // LateUpdate reads the player position after every Update of the frame, and CellToWorld
        // places the highlight at the cell's origin rather than the player's exact spot.
        _highlight.transform.position = gridLayout.CellToWorld(playerTile);
    }

    private void SpawnBatCave()
    {
        Vector3Int position = gridLayout.WorldToCell(_player.transform.position);
        batcaveClone = Instantiate(bat_cave, gridLayout.CellToWorld(position), Quaternion.identity);
    }
    private void SpawnTombstone()
    {
        Vector3Int position = gridLayout.WorldToCell(_player.transform.position);
        tombstoneClone = Instantiate(tombstone, gridLayout.CellToWorld(position), Quaternion.identity);
    }

    // Updates the player's health on the UI
    public void PlayerHealthUpdate(int _value)
    {
        // Negative values deal damage; e.g. 30 plus -50 gives -20, which is clamped to 0 below.
        playerHealth += _value;
        // Keeps health from going below zero
        if (playerHealth < 0)
        {
            playerHealth = 0;
        }
        _playerHealthText.text = "HP: " + playerHealth;
    }

    // Called when the player kills an enemy
    public void AddScore(int _addedScore)
    {
        score += _addedScore;
        _scoreText.text = "Score: " + score;

        // Shows which buildings the player can build
        if (score >= _batCaveCost)
        {
            _batcaveIconImage.Activate(true);
        }
        if (score >= _tombstoneCost)
        {
            _tombstoneIconImage.Activate(true);
        }
    }

    // Called when the player builds a building
    public void SubtractScore(int _subtractedScore)
    {
        score -= _subtractedScore;
        _scoreText.text = "Score: " + score;

        // Checks which buildings the player can't build
        if (score < _batCaveCost)
        {
            _batcaveIconImage.Activate(false);
        }
        if (score < _tombstoneCost)
        {
            _tombstoneIconImage.Activate(false);
        }
    }
    
    // Called when the player dies
    public IEnumerator GameOver()
    {
        // Must be started with StartCoroutine; WaitForSeconds uses scaled time.
        yield return new WaitForSeconds(2f);
        _gameOverImage.SetActive(true);
        _restartText.gameObject.SetActive(true);
    }
    
    // Shows the pause menu
    public void PauseGame()
    {
        // Only changes the menu's visibility.
        _pauseMenuUI.SetActive(true);
    }
    
    public void ResumeGame()
    {
        _pauseMenuUI.SetActive(false);
    }
}
