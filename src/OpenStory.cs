/*
 * A gallery of endings. Four static flags mark which endings are unlocked. Start labels each
 * locked entry "Lock" and sets its button scale to 1. Each btnNext handler returns at once when
 * its flag is false. Otherwise it sets mode 3, sets the story index and loads the story scene. The
 * indices 1, 3, 4 and 6 are the values Game assigns for the matching endings.
 */
using UnityEngine;

public class OpenStory : MonoBehaviour {

    public tk2dButton btnSacrifice;
    public tk2dButton btnEvilPath;
    public tk2dButton btnHero;
    public tk2dButton btnLoser;
    public tk2dTextMesh txtSacrifice;
    public tk2dTextMesh txtEvilPath;
    public tk2dTextMesh txtHero;
    public tk2dTextMesh txtLoser;

    /// <summary>
    /// The flags are static, so they stay set across scene loads until something assigns them
    /// again.
    /// </summary>
    public static bool isSacrifice;
    public static bool isEvilPath;
    public static bool isHero;
    public static bool isLoser;
	// Use this for initialization
	void Start () {
        if (!isSacrifice)
        {
            txtSacrifice.text = "Lock";
            txtSacrifice.Commit();
            btnSacrifice.targetScale = 1f;
        }
        if (!isEvilPath)
        {
            txtEvilPath.text = "Lock";
            txtEvilPath.Commit();
            btnEvilPath.targetScale = 1f;
        }
        if (!isHero)
        {
            txtHero.text = "Lock";
            txtHero.Commit();
            btnHero.targetScale = 1f;
        }
        if (!isLoser)
        {
            txtLoser.text = "Lock";
            txtLoser.Commit();
            btnLoser.targetScale = 1f;
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    private void btnNext1()
    {
        // Story 1 is the index Game sets when Blood runs out in mode 2.
        if(!isSacrifice)
            return;
        Game.mode = 3;
        StorryManager.current = 1;
        Application.LoadLevel("story");
         
    }
    private void btnNext2()
    {
        // Story 3 is the index Game sets when a passenger is killed.
        if(!isEvilPath)
            return;
        Game.mode = 3;
        StorryManager.current = 3;
        Application.LoadLevel("story");
    }
    private void btnNext3()
    {
        // Story 4 is the index Game sets when Path reaches 100 in mode 2.
        if(!isHero)
            return;
        Game.mode = 3;
        StorryManager.current = 4;
        Application.LoadLevel("story");

    }
    private void btnNext4()
    {
        // Story 6 is the index Game sets when Health or Blood runs out in mode 1.
        if(!isLoser)
            return;
        Game.mode = 3;
        StorryManager.current = 6;
        Application.LoadLevel("story");

    }
    /// <summary>
    /// Returns to the main menu with story 0 and mode 1, the same values btnPlay sets.
    /// </summary>
    private void btnBack()
    {
        StorryManager.current = 0;
        Game.mode = 1;
        Application.LoadLevel("Main");
    }
}
