/*
 * Spawns its enemy prefabs as children once the target comes within DISTANCE_TO_SPAWN_ENEMY. After
 * that it only toggles those instances. The first approach instantiates one copy of each non-null
 * prefab. Later approaches re-enable the stored instances, and moving out of range hides each
 * one's health slider and deactivates it.
 */
using System;
using CalveLin;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] gameObjectEnemy;
    public GameObject[] enemyInstantiate;

    public float RANGE;
    /// <summary>
    /// Set on the first approach so prefabs are instantiated once; later approaches only
    /// re-activate.
    /// </summary>
    private bool AlreadySpawn;

    private Transform target;
    /// <summary>
    /// Next free slot in enemyInstantiate, advanced once per spawned instance.
    /// </summary>
    private int counter;

    public float DISTANCE_TO_SPAWN_ENEMY = 25f;

    private void Start()
    {
        RANGE = 2000;

        try
        {
            target = ExecutorSingleton.Instance.TARGET.transform;
        }
        catch (Exception)
        {

        }

        if(enemyInstantiate.Length == 0){

            // Default of 4 slots, or one per prefab when there are more. Spawn fills one slot per
            // non-null prefab.
            enemyInstantiate = new GameObject[Mathf.Max(4, gameObjectEnemy.Length)];
        }
    }

    private void Spawn()
    {
        for (int m = 0; m < gameObjectEnemy.Length; m++)
        {
            if(gameObjectEnemy[m] != null){

                GameObject mGO = Instantiate(gameObjectEnemy[m], transform.position,
                    transform.rotation);

                mGO.transform.parent = transform;

                enemyInstantiate[counter] = mGO;

                counter++;
            }
        }
    }


    private void FixedUpdate()
    {
      
        // Retries the target lookup each step until it succeeds.
        if(target == null){

            try
            {
                target = ExecutorSingleton.Instance.TARGET.transform;
            }
            catch (Exception)
            {

            }
        }

        // While there is no target, the distance call throws and the whole step is skipped by the
        // empty catch.
        try
        {
            RANGE = Vector2.Distance(transform.position, target.transform.position);

            if (RANGE <= DISTANCE_TO_SPAWN_ENEMY)
            {

                if (!AlreadySpawn)
                {
                    AlreadySpawn = true;

                    Spawn();
                }
                else
                {
                    // Instances destroyed elsewhere are skipped by the null check.
                    for (int m = 0; m < enemyInstantiate.Length; m++)
                    {
                        if (enemyInstantiate[m] != null)
                        {
                            enemyInstantiate[m].SetActive(true);
                        }
                    }
                }

            }
            else
            {

                if (enemyInstantiate != null)
                {
                    for (int m = 0; m < enemyInstantiate.Length; m++)
                    {

                        if (enemyInstantiate[m] != null)
                        {
                            // The health slider is switched off before the enemy itself; a missing
                            // script or slider is ignored.
                            try
                            {
                                enemyInstantiate[m].GetComponent<EnemyScreenSpaceUIScript>()
                                    .healthSlider.gameObject.SetActive(false);
                            }
                            catch (Exception)
                            {

                            }

                            enemyInstantiate[m].SetActive(false);
                        }
                    }
                }
            }

        }
        catch (Exception)
        {

        }
       
    }
}
