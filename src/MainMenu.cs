/*
 * The main menu scene. If any ending flag in OpenStory is set, Start enlarges the story button and
 * relabels it. btnStory then uses that scale as its unlock test. btnPlay starts a mode 1 run at
 * story 0, and Escape quits.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
    public tk2dButton btn;
    public tk2dTextMesh txt;
	// Use this for initialization
	void Start () {
        if (OpenStory.isSacrifice ||
             OpenStory.isEvilPath ||
             OpenStory.isHero ||
             OpenStory.isLoser)
        {
            btn.targetScale = 1.3f;
            txt.text = "Stories";
            txt.Commit();
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
    private void btnPlay()
    {
        Game.mode = 1;
        StorryManager.current = 0;
        Application.LoadLevel("story");
    }
    private void btnStory()
    {
        // The 1.3 scale set in Start serves as the unlock flag for the story board.
        if (btn.targetScale == 1.3f)
        {
            Application.LoadLevel("storyBord");
        }
    }
}
