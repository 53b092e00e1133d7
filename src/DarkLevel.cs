/*
 * On each reset, decides whether the level is dark and enables this overlay only then. While
 * enabled, it jitters the overlay's scale at random short intervals.
 */
using UnityEngine;

public class DarkLevel : MonoBehaviour {
    public static bool isDarkLevel = false;
    public tk2dSprite currentSprite;

    private float nextUpdateSize;

    // Use this for initialization
    public void reset () {
        int chance = Game.hardMode ? 40 : 20;

        // Random.Range over ints gives 0–99, so <= chance means 41% in hard mode and 21%
        // otherwise. Levels below 3 and from 13 up are never dark.
        isDarkLevel = Random.Range(0, 100) <= chance;
        if (Game.Instance.map.currentLevel < 3) {
            isDarkLevel = false;
        }
        if (Game.Instance.map.currentLevel >= 13) {
            isDarkLevel = false;
        }

        gameObject.SetActive(isDarkLevel);
        // Fully opaque in hard mode, 0.8 alpha otherwise.
        currentSprite.color = new Color(1, 1, 1, Game.hardMode ? 1.0f : 0.80f);
    }

    // Update is called once per frame
    public void Update () {
        nextUpdateSize -= Time.deltaTime;
        if (nextUpdateSize <= 0) {
            // A new scale between 2 and 2.2 is picked every 0.05–0.175 s.
            nextUpdateSize = Random.Range(0.05f, 0.175f);

            UpdateSize();
        }
    }

    public void UpdateSize() {
        float size = Random.Range(2f, 2.2f);
        currentSprite.scale = new Vector3(size, size, 1);
    }
}
