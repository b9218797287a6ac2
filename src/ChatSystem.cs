/*
 * Shows two advice lines, one in txtGood and one in txtBad, picked from the type of the enemy just
 * met and the shared static Game.Blood. CommitChat is the only public entry and sets both lines.
 * Each branch calls Commit after changing text, so the tk2d mesh is rebuilt and shows it. Game
 * calls CommitChat after each step, once the next enemy has been generated and Blood has dropped.
 */
using UnityEngine;

public class ChatSystem : MonoBehaviour {
    public tk2dTextMesh txtGood;
    public tk2dTextMesh txtBad;

	// Update is called once per frame
	void Update () {
	}

    public void CommitChat(Enemy.EnemyType enemyType)
    {
        ChatGood(enemyType);
        Chatbad(enemyType);
    }
    private void ChatGood(Enemy.EnemyType enemyType)
    {
        // For passengers, Blood at or below 60 picks the pleading line and anything above picks
        // the rescue line. Every other type gets the fight line.
        if (enemyType == Enemy.EnemyType.Passengers&&Game.Blood<=60)
        {
            txtGood.text = "Please Don't \nDont kill Passenger";
            txtGood.Commit();
        }
        else if (enemyType == Enemy.EnemyType.Passengers)
        {
            txtGood.text = "Please rescue \npoor Passenger";
            txtGood.Commit();
        }
        else
        {
            txtGood.text = "you should fight \n save the village";
            txtGood.Commit();
        }
    }
    private void Chatbad(Enemy.EnemyType enemyType)
    {
        // Thresholds are tested from the lowest up, so the first that holds wins: Blood 15 fails
        // 10, matches 20 and shows the second line. Non-passenger types reach the last branch
        // whatever Blood is.
        if (enemyType == Enemy.EnemyType.Passengers && Game.Blood <= 10)
        {
            txtBad.text = "one step \nYou will die";
            txtBad.Commit();
        }
        else if (enemyType == Enemy.EnemyType.Passengers && Game.Blood <= 20)
        {
            txtBad.text = "tow step \nYou will die";
            txtBad.Commit();
        }
        else if (enemyType == Enemy.EnemyType.Passengers && Game.Blood <= 50)
        {
            txtBad.text = "kill or \nYou will die";
            txtBad.Commit();
        }
        else if (enemyType == Enemy.EnemyType.Passengers && Game.Blood <= 60)
        {
            txtBad.text = "The sword thirsty \nneed blod";
            txtBad.Commit();
        }
        else if (enemyType == Enemy.EnemyType.Passengers)
        {
            txtBad.text = "Kill him \nThe sword thirsty";
            txtBad.Commit();
        }
        else
        {
            txtBad.text = "Kill him \nThe sword thirsty";
            txtBad.Commit();
        }
    }
}
