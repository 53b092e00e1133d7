using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level, built by reset from a text layout under Resources/Levels: the boss arena from level
/// 13 in normal and hard mode, the ordinary level otherwise. Each character is a tile ('#' solid)
/// or a spawn: P player, E exit, o coin, b bat, f frog, x crush block, s t d straight, tilted and
/// down cannon, B boss. The first line is the top row; row 0 is the bottom and y grows upward.
/// </summary>
public class Map : MonoBehaviour {
    public int currentLevel;
    public int mapH;
    public int playerStartX;
    public int playerStartY;
    public RoomTypes previousRoomType;
    public Boss boss;

    public List<Enemy> enemies = new List<Enemy>();
    public List<Pickup> pickups = new List<Pickup>();

    private int[,] tiles = new int[0, 0];
    private GameObject exit;
    private Bounds exitRect;

    public void reset() {
        foreach (Enemy enemy in enemies) {
            Destroy(enemy.gameObject);
        }
        foreach (Pickup pickup in pickups) {
            Destroy(pickup.gameObject);
        }
        if (exit != null) {
            Destroy(exit);
        }
        enemies.Clear();
        pickups.Clear();
        boss = null;
        exit = null;

        bool bossLevel = Game.gameMode != GameMode.EndlessMode && currentLevel >= 13;
        string layout = Resources.Load<TextAsset>(bossLevel ? "Levels/boss" : "Levels/level").text;
        string[] lines = layout.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
        mapH = lines.Length;
        tiles = new int[mapH, lines[0].Length];

        for (int line = 0; line < mapH; line++) {
            int row = mapH - 1 - line;
            for (int col = 0; col < lines[line].Length; col++) {
                spawn(lines[line][col], col, row);
            }
        }
    }

    private void spawn(char c, int col, int row) {
        float x = col * Game.tileW + Game.tileW / 2;
        float y = row * Game.tileH + Game.tileH / 2;

        if (c == '#') {
            tiles[row, col] = 1;
        }
        else if (c == 'P') {
            playerStartX = col;
            playerStartY = row;
        }
        else if (c == 'E') {
            exit = new GameObject("Exit");
            exit.AddComponent<tk2dSprite>().SetSprite("exit");
            exit.transform.localPosition = new Vector3(x, y, 0);
            exitRect = new Bounds(new Vector3(x, y, 0), new Vector3(Game.tileW, Game.tileH, 0));
        }
        else if (c == 'o') {
            Coin coin = (Coin)createEntity("Coin");
            coin.alive = true;
            coin.collisionW = 16;
            coin.collisionH = 16;
            coin.x = x;
            coin.y = y;
            coin.reset();
            coin.points = Mathf.RoundToInt(coin.points * Game.playerStats.pickupPointsModifier);
            coin.updateRect();
            coin.applyTransform();
            pickups.Add(coin);
        }
        else if (c == 'b') {
            InstantiateEnemy("Bat", x, y);
        }
        else if (c == 'f') {
            InstantiateEnemy("Frog", x, y);
        }
        else if (c == 'x') {
            InstantiateEnemy("CrushBlock", x, y);
        }
        else if (c == 's' || c == 't' || c == 'd') {
            Cannon cannon = (Cannon)createEntity("Cannon");
            cannon.cannonType = c == 's' ? CannonType.straight : c == 't' ? CannonType.TiltedCannon : CannonType.DownCannon;
            spawnEnemy(cannon, x, y);
        }
        else if (c == 'B') {
            boss = (Boss)InstantiateEnemy("Boss", x, y);
        }
    }

    /// <summary>
    /// Makes the named entity's object: its sprite, and for an enemy the hit sprite on a child.
    /// Entities are a tile in size.
    /// </summary>
    private Entity createEntity(string typeName) {
        GameObject obj = new GameObject(typeName);
        obj.transform.parent = transform;
        obj.AddComponent<tk2dSprite>().SetSprite(typeName);
        Entity entity = (Entity)obj.AddComponent(Type.GetType(typeName));
        entity.realW = Game.tileW;
        entity.realH = Game.tileH;

        if (entity is Enemy enemy) {
            GameObject hitObject = new GameObject(typeName + "Hit");
            hitObject.transform.parent = obj.transform;
            enemy.hitSprite = hitObject.AddComponent<tk2dSprite>();
            hitObject.SetActive(false);
        }
        return entity;
    }

    /// <summary>
    /// Makes an enemy at x, y, runs its ResetVariables and keeps it for update.
    /// </summary>
    public Enemy InstantiateEnemy(string typeName, float x, float y) {
        return spawnEnemy((Enemy)createEntity(typeName), x, y);
    }

    private Enemy spawnEnemy(Enemy enemy, float x, float y) {
        enemy.alive = true;
        enemy.health = 1;
        enemy.maxHealth = 1;
        enemy.SetPosition(x, y);
        enemy.ResetVariables();
        enemy.points = Mathf.RoundToInt(enemy.points * Game.playerStats.enemyPointsModifier);
        enemy.updateRect();
        enemies.Add(enemy);
        return enemy;
    }

    /// <summary>
    /// The tile id at a world position; outside the map it is 0, empty.
    /// </summary>
    public int getTileAt(float px, float py) {
        int col = Mathf.FloorToInt(px / Game.tileW);
        int row = Mathf.FloorToInt(py / Game.tileH);
        if (row < 0 || col < 0 || row >= tiles.GetLength(0) || col >= tiles.GetLength(1)) {
            return 0;
        }
        return tiles[row, col];
    }

    public void update(float dt) {
        for (int i = 0; i < enemies.Count; i++) {
            enemies[i].onEnterFrame(dt);
        }
        for (int i = 0; i < pickups.Count; i++) {
            pickups[i].onEnterFrame(dt);
        }

        Player player = Game.Instance.player;
        if (exit != null && player.alive && exitRect.Intersects(player.collisionRect)) {
            Game.endReached = true;
        }
    }

    public void debugDraw() {
        foreach (Enemy enemy in enemies) {
            if (enemy.alive) {
                Debugger.Instance.DrawRect(enemy.collisionRect, Color.red);
            }
        }
    }
}
