/*
 * Runs a play session. Run state lives in statics that MenuManager, EnemyManager and ChatSystem
 * read. The btnKill, btnAvoid and btnHelp handlers apply the outcome for the current enemy and
 * then call NextMove with a step. NextMove advances Path, spawns the next enemy, drains 10 Blood,
 * updates the chat, handles level-ups and checks the end conditions. Each ending sets
 * StorryManager.current and calls Lose, which resets the statics and loads the story scene.
 */
using UnityEngine;

public class Game : MonoBehaviour {
    public static int Health = 100;//เลือด
    public static int Level = 1;//เลเวล
    public static int Path = 0;//เส้นทาง
    /// <summary>
    /// Values shown here: 1 is the main run, btnKill switches to 2 after the boss falls, and
    /// OpenStory sets 3.
    /// </summary>
    public static int mode = 1;
    public static int Blood = 100;
    /// <summary>
    /// Boss is an instance field, so it starts again at 100 with each scene load.
    /// </summary>
    public int Boss = 100;
    public bool isBossStart = true;
    public bool isStart;
    public EnemyManager enemyManager;
    public ChatSystem chat;
    public int Point;
    private int tmpStep;
    private Effect tmpEffect;
    private int tmpInt;
	// Use this for initialization
    

    
	void Start () {
 
	}
	
	// Update is called once per frame
	void Update () {
        // NextMove(0) skips the advance block, so only the clamps and end checks run.
        if (!isStart && mode == 1)
        {
            NextMove(0);
            isStart = true;
            Path = 0;
            Blood = 100;
        }

	}
    private void NextMove(int step)
    {
        if (step > 0)
        {
            // EnemyManager sees Blood before the 10 is taken off, while the chat sees it
            // afterwards.
            Path = Path + step;
            enemyManager.GenrateEnemy();
            Blood -= 10;
            chat.CommitChat(enemyManager.NewEnemy.CurrentEnemy);
            // Each level needs 35 points and only one level is gained per step: Point 40 gives a
            // level and leaves 5.
            if (Point >= 35)
            {
                Level++;
                Health = 100;
                Point -= 35;
                CreateEffect(new Vector3(-12.61f, -6.88f, -3), "Level : " + Level.ToString(), 0);
            }
            if (Path > 100)
                Path = 100;

            // isBossStart clears, so Health is refilled only on the first boss encounter after a
            // scene load.
            if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Boss && isBossStart)
            {
                Health = 100;
                isBossStart = false;
            }
        }

        // Clamping first lets the == 0 tests below catch values that went negative.
        if (Health < 0)
            Health = 0;
        if (Blood < 0)
            Blood = 0;
        // In mode 2, draining Blood before Path 100 leads to story 1, and reaching Path 100 leads
        // to story 4. In mode 1, Health or Blood at zero leads to story 6.
        if (Blood == 0 && Path!=100&&mode==2)
        {

            StorryManager.current = 1;
            Lose(1);
        }
        if (Path == 100 && mode == 2)
        {
            StorryManager.current = 4;
            Lose(1);
        }
        if (Health == 0 || Blood == 0)
        {
            if (Game.mode == 1)
            {
                StorryManager.current = 6;
                Lose(1);
            }
        }

        if(step>0)
        CreateEffect(new Vector3(-9.49f, 4.57f, -3), "+" + step.ToString(), 0);
        if(Blood<100 && step>0)
        CreateEffect(new Vector3(-7.6f, 7.05f, -3), "-10", 1);
    }
    public void btnKill()
    {
        if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Enemy)
        {
            // The integer Random.Range excludes its upper bound, so this is 5 to 9. Blood 110
            // becomes 100 after the 10 that NextMove takes off.
            tmpInt = Random.Range(5, 10);
            Health -=tmpInt;
            CreateEffect(new Vector3(-5.15f , -1.13f, -3), "-"+tmpInt.ToString(),1);
            Point += 10;
            Blood = 110;
            tmpStep = 10;
            
        }
        else if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Passengers)
        {
            
            // Killing a passenger leads to story 3 in either mode and ends the run with no step.
            if (mode == 1)
            {
                StorryManager.current = 3;
            }
            else
            {
                StorryManager.current = 3;
            }
            tmpStep = 0;
            Lose(1);
        }
        else
        {
            // Health loss here is 10 to 24.
            tmpInt = Random.Range(10, 25);
            Health -= tmpInt;
            CreateEffect(new Vector3(-5.15f, -1.13f, -3), "-" + tmpInt.ToString(), 1);
            Boss -= 35;
            Blood += 10;
            tmpStep = 0;

            // From 100 the boss falls on the third hit (65, 30, -5). The run then goes to story 5
            // and mode 2, three levels up.
            if (Boss <= 0)
            {
                Boss = 0;
                Health = 100;
                // Lose resets Level to 1, so the raised level is kept in tmpInt and written back
                // afterwards.
                tmpInt = Level + 3;
                Path = 0;
                Blood = 100;
                mode = 2;
                StorryManager.current = 5;
                Lose(2);
                Level = tmpInt;
            }
        }
        NextMove(tmpStep);
        Instantiate(Resources.Load("hit", typeof(GameObject)));
    }
    public void btnAvoid()//click หลบ
    {
        if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Enemy)
        {
            // Avoiding an enemy costs 5 to 9 Health for a step of 5. Passengers give a free step
            // of 10. The boss costs 5 to 19 Health with no step.
            tmpInt = Random.Range(5, 10);
            Health -= tmpInt;
            CreateEffect(new Vector3(-5.15f, -1.13f, -3), "-" + tmpInt.ToString(), 1);
            tmpStep = 5;
        }
        else if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Passengers)
        {
            tmpStep = 10;
        }
        else
        {
            tmpInt = Random.Range(5, 20);
            Health -= tmpInt;
            CreateEffect(new Vector3(-5.15f, -1.13f, -3), "-" + tmpInt.ToString(), 1);
            tmpStep = 0;
        }
        NextMove(tmpStep);
    }
    public void btnHelp()
    {
        // Helping only pays off with passengers: a step of 8 plus 7 points. Other types cost
        // Health and give no step.
        if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Enemy)
        {
            tmpInt = Random.Range(5, 10);
            Health -= tmpInt;
            CreateEffect(new Vector3(-5.15f, -1.13f, -3), "-" + tmpInt.ToString(), 1);
            tmpStep = 0;
        }
        else if (enemyManager.NewEnemy.CurrentEnemy == Enemy.EnemyType.Passengers)
        {
            tmpStep = 8;
            Point += 7;
        }
        else
        {
            tmpInt = Random.Range(5, 20);
            Health -= tmpInt;
            CreateEffect(new Vector3(-5.15f, -1.13f, -3), "-" + tmpInt.ToString(), 1);
            tmpStep = 0;
        }
        NextMove(tmpStep);
    }
    /// <summary>
    /// The parameter hides the static mode field and is written into Game.mode. Callers set
    /// StorryManager.current before calling this.
    /// </summary>
    private void Lose(int mode = 1)
    {
        Game.Health = 100;
        Game.Level =1;
        Game.Path = 0 ;
        Game.mode = mode;
        Game.Blood = 100;
        Application.LoadLevel("story");
    }
    /// <summary>
    /// ColorMode 1 gives red text with a 1 second delay. Otherwise the prefab's color is kept with
    /// a 0.5 second delay.
    /// </summary>
    public void CreateEffect(Vector3 Postion, string text, int ColorMode = 0)
    {
        tmpEffect = (Effect)Instantiate(Resources.Load("txtEffect", typeof(Effect)));
        tmpEffect.text = text;
        tmpEffect.gameObject.transform.position = Postion;
        tmpEffect.ColorEffect = 1f;
        tmpEffect.TimeWite = 0.5f;
        if (ColorMode == 1)
        {
            tmpEffect.color = Color.red;
            tmpEffect.TimeWite = 1.0f;
        }     
    }
}
