/*
 * An enemy sprite. CommitChange looks up the sprite name by the enemy type and hides the sprite
 * for one second. Update then restores it to opaque white when the timer runs out.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	
    public enum EnemyType
    {
        Passengers,
        Enemy,
        Boss,
    }
    
    /// <summary>
    /// Indexed by (int)CurrentEnemy, so the order must follow EnemyType: Passengers 0, Enemy 1,
    /// Boss 2.
    /// </summary>
    public string[] EnemyPic = new string[3]{ "pass", "enemy", "boss" };
    public EnemyType CurrentEnemy;
    public tk2dSprite sprite;

    private float timWite;
    private bool IsTime;
    // Use this for initialization
	void Start () {
        sprite = gameObject.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void Update () {
        if (IsTime)
        {
            timWite -= Time.deltaTime;
            if (timWite < 0)
            {
                IsTime = false;
                sprite.color = new Color(1f, 1f, 1f, 1f);
            }
        }
	}
    public void CommitChange()
    {
        
        sprite.SetSprite(EnemyPic[(int)CurrentEnemy]);
        sprite.color = new Color(0f, 0f, 0f, 0f);
        timWite = 1.0f;
        IsTime = true;
    }
}
