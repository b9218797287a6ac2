using UnityEngine;

public class StartPro : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // This clears every story unlock, then goes straight to the main menu.
        OpenStory.isSacrifice = false;
        OpenStory.isEvilPath = false;
        OpenStory.isHero = false;
        OpenStory.isLoser = false;
        Application.LoadLevel("Main");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
