/*
 * Picks the type of the next encounter for NewEnemy from the static game state, then calls
 * CommitChange so the sprite updates.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

    public Enemy NewEnemy;
	// Use this for initialization
	void Start () {



	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void GenrateEnemy()
    {
        // In mode 1, Path below 100 gives an Enemy when Blood is 70 or less. Otherwise it picks
        // Random.Range(0, 2), whose integer upper bound is excluded, so Passengers or Enemy. Path
        // 100 gives the Boss. Other modes always give passengers.
        if (Game.mode == 1)
        {
            if (Game.Path < 100)
            {

                if (Game.Blood <= 70)
                {
                    NewEnemy.CurrentEnemy = Enemy.EnemyType.Enemy;
                }
                else
                {
                    NewEnemy.CurrentEnemy = (Enemy.EnemyType)Random.Range(0, 2);
                }

            }
            else
            {
                NewEnemy.CurrentEnemy = Enemy.EnemyType.Boss;
            }
        }
        else
        {
            NewEnemy.CurrentEnemy = Enemy.EnemyType.Passengers;
        }

        NewEnemy.CommitChange();
    }
}
