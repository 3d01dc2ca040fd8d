/*
 * Shows an enemy's health as a screen-space slider that follows it. Start creates a panel from the
 * prefab under a shared health canvas, then fills the slider with the enemy's max and current HP
 * and hides it. While the canvas is missing, FixedUpdate repeats that setup; otherwise it copies
 * current HP each step, projects a point above the enemy to the screen and moves the panel there,
 * destroying the panel once HP reaches zero. updateHealthSlider shows the slider, and a coroutine
 * hides it after six seconds.
 */
using CalveLin;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyScreenSpaceUIScript : MonoBehaviour {
    EnemyHP enemyHP;
    /// <summary>
    /// Vertical world-space lift added to the enemy's y before projection; an enemy at y 2 anchors
    /// the panel at y 2.35.
    /// </summary>
    public float healthPanelOffset = 0.35f;
    Vector3 worldPos;
    Vector3 screenPos;

    private Canvas canvas; //Canvas for world and screen spaces
    public GameObject healthPrefab; //prefab that holds objects and UI for this system

    GameObject healthPanel; //displays health of the enemy
    Text enemyName;
    public Slider healthSlider; //value for enemy health
    Camera cam; //screen

    void Start() {
        enemyHP = GetComponent<EnemyHP>();
        canvas = ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH;
        cam = Camera.main;

        healthPanel = Instantiate(healthPrefab);
        if (canvas != null) {
            // Passing false keeps the prefab's local layout relative to the canvas rather than its
            // world placement.
            healthPanel.transform.SetParent(canvas.transform, false);
            healthSlider = healthPanel.GetComponentInChildren<Slider>();
            healthSlider.maxValue = enemyHP.MAX_HP;
            healthSlider.value = enemyHP.HEALTH;
            // Starts hidden, so the bar appears only after updateHealthSlider is called.
            healthSlider.gameObject.SetActive (false);
        }
    }

    void FixedUpdate () {
        try {
            if (canvas == null) {
                canvas = ExecutorSingleton.Instance.CANVAS_ENEMY_HEALTH;
                healthPanel.transform.SetParent(canvas.transform, false);
                healthSlider = healthPanel.GetComponentInChildren<Slider> ();
                healthSlider.maxValue = enemyHP.MAX_HP;
                healthSlider.value = enemyHP.HEALTH;
                healthSlider.gameObject.SetActive (false);
            } else {
                try {
                    healthSlider.value = enemyHP.HEALTH;
                    worldPos = new Vector3(transform.position.x, transform.position.y + healthPanelOffset, transform.position.z);
                    // WorldToScreenPoint returns pixel coordinates, which children of a
                    // screen-space canvas use as their position.
                    screenPos = cam.WorldToScreenPoint(worldPos);

                    if (healthPanel != null) {
                        healthPanel.transform.position = new Vector3(screenPos.x, screenPos.y, screenPos.y);
                    }

                    //destroys prefab if enemy is dead
                    if (healthSlider.value <= 0){
                        Destroy(healthPanel);
                    }
                } catch (System.Exception) {
                }
            }
        } catch (System.Exception) {
        }
    }

    /**Destroys prefabs for health and slider*/
    public void destroyPrefabHealthAndSlider() {
        healthSlider.value = 0;
        Destroy(healthSlider);
        Destroy(healthPanel);
    }

    public void updateHealthSlider() {
        healthSlider.gameObject.SetActive (true);
        // Each call starts its own timer, so an earlier timer can hide the slider less than six
        // seconds after the latest call.
        StartCoroutine (Wait ());
    }

    IEnumerator Wait() {
        yield return new WaitForSeconds (6f);
        // Unity's overloaded null comparison also skips a slider already destroyed by
        // destroyPrefabHealthAndSlider.
        if (healthSlider != null)
            healthSlider.gameObject.SetActive(false);
    }

    void OnEnable() {
        if (healthSlider != null && healthSlider.gameObject.activeSelf)
            healthSlider.gameObject.SetActive(false);
    }

    void OnDisable() {
        if (healthSlider != null && healthSlider.gameObject.activeSelf)
            healthSlider.gameObject.SetActive(false);
    }
}
