/*
 * Builds the game's two scenes as object trees that Host can load by index. Setup names layers 8
 * to 12, registers Menu and Graveyard as scenes 0 and 1, and loads scene 0. Each scene method runs
 * inside Host.Load after the old objects are cleared, and Awake is only sent once the whole method
 * has returned. Graveyard links the player, spawner, UI manager and defences by writing their
 * fields through Host.Set, as Unity's inspector would. Projectiles, enemies and defences go
 * through Prefab, so they exist only as templates for Instantiate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// The two scenes of the game, built as Unity's editor would load them, with the fields its inspector fills.
public static class Scenes
{
    public static void Setup()
    {
        // These numbers match the layer arguments given to Body below: 8 for the player, 9 for
        // enemies, 10 for projectiles, 11 for defences and 12 for the build tile;
        // LayerMask.NameToLayer searches this array.
        Host.layers[8] = "Player";
        Host.layers[9] = "Enemy";
        Host.layers[10] = "Projectile";
        Host.layers[11] = "Defense";
        Host.layers[12] = "Build tile";
        // The position in this array is the scene's build index, so Load and
        // SceneManager.LoadScene take 0 for Menu and 1 for Graveyard.
        Host.scenes = new Action[] { Menu, Graveyard };
        Time.timeScale = 1;
        Host.Load(0);
    }

    static void Menu()
    {
        MenuMenu menu = new GameObject("Menu", typeof(MenuMenu)).GetComponent<MenuMenu>();
        new GameObject("Play", typeof(Button)).GetComponent<Button>().onClick.AddListener(menu.LoadGame);
    }

    static void Graveyard()
    {
        GameObject gameManager = new GameObject("Game_Manager", typeof(GameManager));
        UI_Manager ui = new GameObject("UI_Manager", typeof(UI_Manager)).GetComponent<UI_Manager>();
        ui.gridLayout = new GameObject("Grid", typeof(GridLayout)).GetComponent<GridLayout>();
        // With 0.5 cells, WorldToCell floors each coordinate divided by 0.5: the point (0.7, -0.2)
        // falls in cell (1, -1), whose corner CellToWorld returns as (0.5, -0.5).
        ui.gridLayout.cellSize = new Vector3(0.5f, 0.5f, 0);
        GameObject buildTile = Body("Build_Tile", 12, 0.4f, 0.4f, true, typeof(SpriteRenderer), typeof(Build_Tile));
        GameObject player = Body("Player", 8, 0.3f, 0.5f, true, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(Player_Manager));
        player.tag = "Player";
        Player_Manager playerManager = player.GetComponent<Player_Manager>();
        playerManager.bone = Projectile("Bone_Thrown", typeof(Bone_Thrown));
        playerManager.Player = player;
        // Host.Set writes private fields by name, so a renamed field makes GetField return null
        // and the call throw.
        Host.Set(gameManager.GetComponent<GameManager>(), "playerManager", playerManager);
        Enemy_Spawn_Manager spawner = new GameObject("Enemy_Spawn_Manager", typeof(Enemy_Spawn_Manager)).GetComponent<Enemy_Spawn_Manager>();
        // The spawner receives prefabs that are outside the scene, so enemies only appear as
        // copies made by Instantiate.
        Host.Set(spawner, "_enemyGraverobber", Enemy<Enemy_Graverobber>("Enemy_Graverobber"));
        Host.Set(spawner, "_enemyRaider", Enemy<Enemy_Raider>("Enemy_Raider"));
        // Solid boxes on layer 0, which has no name set; the grass border's 0.5 by 5.1 box centred
        // at (0.75, 0.35) spans x 0.5 to 1.0 and y -2.2 to 2.9.
        Body("Tilemap - Grass Border", 0, 0.5f, 5.1f, false, typeof(Renderer), typeof(Tilemap_Border)).transform.position = new Vector3(0.75f, 0.35f, 0);
        Body("Tilemap - Graveyard Border", 0, 0.2f, 4.2f, false, typeof(Renderer), typeof(Tilemap_Border)).transform.position = new Vector3(-2.1f, -1.1f, 0);

        ui.bat_cave = Defense<Defense_Batcave>("Defense_Batcave", "bat", Projectile("Defense_Bat", typeof(Defense_Bat)));
        ui.tombstone = Defense<Defense_Tombstone>("Defense_Tombstone", "ghost", Projectile("Defense_Ghost", typeof(Defense_Ghost)));
        Host.Set(ui.tombstone.GetComponent<Defense_Tombstone>(), "spriteArray", new Sprite[] { new Sprite(), new Sprite(), new Sprite() });
        Host.Set(ui, "_player", player);
        Host.Set(ui, "_highlight", buildTile);
        Host.Set(ui, "_scoreText", Label("Score_Text", ""));
        Host.Set(ui, "_playerHealthText", Label("Health_Text", ""));
        // Hidden objects stay in the scene but get no messages and are skipped by look and
        // GameObject.Find until shown.
        Host.Set(ui, "_restartText", Hidden(Label("Restart_Text", "Press R to restart").gameObject).GetComponent<Text>());
        Host.Set(ui, "_pauseMenuUI", Hidden(Label("Pause_Menu", "Paused: Escape to resume").gameObject));
        Host.Set(ui, "_victoryImage", Hidden(new GameObject("Victory_Image")));
        GameObject gameOverImage = new GameObject("Game_Over_Image", typeof(UI_Floating_Image));
        gameOverImage.transform.position = new Vector3(0, 0.45f, 0);
        Host.Set(ui, "_gameOverImage", Hidden(gameOverImage));
        Host.Set(ui, "_batcaveIconImage", Icon<Batcave_Icon>("Batcave_Icon"));
        Host.Set(ui, "_tombstoneIconImage", Icon<Tombstone_Icon>("Tombstone_Icon"));
    }

    static GameObject Body(string name, int layer, float width, float height, bool trigger, params Type[] components)
    {
        GameObject body = new GameObject(name, components);
        body.layer = layer;
        BoxCollider2D box = body.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return body;
    }

    static GameObject Projectile(string name, Type script)
    {
        return Prefab(Body(name, 10, 0.2f, 0.2f, true, typeof(SpriteRenderer), typeof(Rigidbody2D), script));
    }

    static GameObject Enemy<T>(string name) where T : Component
    {
        GameObject enemy = Body(name, 9, 0.3f, 0.5f, false, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(T));
        Host.Set(enemy.GetComponent<T>(), "colorWhenDamaged", new Color(1, 0, 0));
        Host.Set(enemy.GetComponent<T>(), "colorWhenHaunted", new Color(0, 1, 0));
        return Prefab(enemy);
    }

    // A defence sees along the line from its base up-right toward the spawn line, and sends weapon along it.
    static GameObject Defense<T>(string name, string weaponField, GameObject weapon) where T : Component
    {
        GameObject defense = Body(name, 11, 0.4f, 0.4f, true, typeof(SpriteRenderer), typeof(T));
        Host.Set(defense.GetComponent<T>(), weaponField, weapon);
        // The defence is still at the origin, so these world points are also the local offsets
        // that copies keep: a copy placed at (1, -1) looks from (1, -0.75) to (7, 2.25).
        Host.Set(defense.GetComponent<T>(), "sightStart", Child(defense, "Sight_Start", new Vector3(0, 0.25f, 0)));
        Host.Set(defense.GetComponent<T>(), "sightEnd", Child(defense, "Sight_End", new Vector3(6, 3.25f, 0)));
        return Prefab(defense);
    }

    static Transform Child(GameObject parent, string name, Vector3 position)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.position = position;
        return child;
    }

    static T Icon<T>(string name) where T : Component
    {
        GameObject icon = new GameObject(name, typeof(T));
        Host.Set(icon.GetComponent<T>(), "_activeIcon", Hidden(Child(icon, name + "_Active", Vector3.zero).gameObject));
        return icon.GetComponent<T>();
    }

    static Text Label(string name, string text)
    {
        Text label = new GameObject(name, typeof(Text)).GetComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Hidden(GameObject hidden)
    {
        hidden.SetActive(false);
        return hidden;
    }

    static GameObject Prefab(GameObject prefab)
    {
        // Taking the object and its children off the scene list keeps them out of messages,
        // contacts and look; Instantiate adds its copies back.
        Host.Prefab(prefab);
        return prefab;
    }
}
