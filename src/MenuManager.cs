/*
 * A HUD that mirrors the static Game values each frame. It rewrites a text mesh and calls Commit
 * only when the formatted string differs, so a mesh is rebuilt only when its value changes.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour {
    public tk2dTextMesh txtHealth;
    public tk2dTextMesh txtLevel;
    public tk2dTextMesh txtPath;
    public tk2dTextMesh txtBlood;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Health, Path and Blood show with a percent sign, Level without one.
        if (txtHealth.text != (Game.Health).ToString() +"%")
        {
            txtHealth.text = (Game.Health).ToString() + "%" ;
            txtHealth.Commit();
        }
        if (txtLevel.text != Game.Level.ToString())
        {
            txtLevel.text = Game.Level.ToString();
            txtLevel.Commit();
        }
        if (txtPath.text != (Game.Path).ToString()+"%")
        {
            txtPath.text = Game.Path.ToString()+"%";
            txtPath.Commit();
        }
        if (txtBlood.text != Game.Blood.ToString() + "%")
        {
            txtBlood.text = Game.Blood.ToString() + "%";
            txtBlood.Commit();
        }
	}
}
