/*
 * Builds a table of seven story screens in Start, then on the first Update shows the screen picked
 * by the static index current, first raising a one-time unlock notice for some endings. Each Story
 * is paged by its own current index, which CommintStory uses for both the text and the picture.
 * btnNext moves through the pages and, after the last one, loads a scene. current must be set
 * before this scene's first Update.
 */
using UnityEngine;

public class StorryManager : MonoBehaviour
{
	public Story[] stories;//all storys
	
	public tk2dSprite sprite;
	public tk2dTextMesh txt;
	
	/// <summary>
	/// Static, so it keeps its value across scene loads and is read once, in the first Update.
	/// </summary>
	public static int current = 0;

	/// <summary>
	/// Limits the display and the notices to the first frame, after Start has filled stories.
	/// </summary>
	private bool isStart = true;
	//initialization
	void Start (){
		Story story = new Story ();
		// pic and text need matching lengths, because CommintStory indexes both with the same page
		// number; this story has three pages.
		story.pic = new string[]{"YoungKnight","sword","playerStory"};
		story.text =new string[]{"","",""};
		story.text[0] = "Your village is under attack by the\nenemies. but none in the village is\npowerful enough to stop them, so you\ndecide to take the greatest risk and\nuse the evil sword to protect your\nloved ones.";
		story.text[1] = "Bloody Blade was the greatest sword \nfound by man, and nobody knows \nwho created it, except that it has evil \nand hatred imbued in its blade. \nLegends has it that he who bears \nBloody Blade can eliminate whole \narmies, but will be consumed by the \nhatred inside it.";
		story.text[2] = "This legendary sword was half buried \nin a rock in the middle of the village, \nbut none dared to wield it because of \nthe evil aura it gave and the horrible \nnightmares it would give to those who\ncome close to it. However, with your\nvillage in peril of being destroyed, you\ndecide to risk your all in order to \nprotect it by wielding this horrifying \nweapon.";
		// Valid indices are 0 to 6, and any other value of current throws in Update.
		stories = new Story[7];
		stories[0] = story;
		
		story = new Story ();
		story.pic = new string[]{"Grave"};
		story.text = new string[]{"You die a hero after saving the \nvillage. but Bloody Blade drained all \nof your blood by its insatiable blood\nthirst."};
		stories[1] = story;
		
		story = new Story ();
		story.pic = new string[]{"YoungKnight"};
		story.text = new string[]{"Your are just killer you not worth to win"};
		stories[2] = story;
		
		story = new Story ();
		story.pic = new string[]{"Evil"};
		story.text = new string[]{"You feel great every time you kill a\nperson and you become enslaved by \nBloody Blade, killing every last one of \nyour beloved ones and seeking to \ndestroy all humanity."};
		stories[3] = story;
		
		story = new Story ();
		story.pic = new string[]{"YoungKnight"};
		story.text = new string[]{"You saved your village and sealed \nBloody Blade, everyone celebrates for \nyour heroic victory and you become \nthe village leader."};
		stories[4] = story;
		
		story = new Story ();
		story.pic = new string[]{"YoungKnight"};
		story.text = new string[]{"Hurry, you must return Bloody Blade \nto its rock before it consumes you or \nworse..."};
		stories[5] = story;
		
		story = new Story ();
		story.pic = new string[]{"Loser"};
		story.text = new string[]{"You die and all of the villagers were \nkilled"};
		stories[6] = story;
	}

	void NewStory(string Name)
	{
		// Creates the Unlock prefab named "Open" from Resources and passes it the name to show.
		Unlock notice = (Unlock)Instantiate(Resources.Load("Open", typeof(Unlock)));
		notice.txtCommit(Name);//show message to player
	}

	//update story
	void Update ()
	{
		if (isStart) {
			// The OpenStory flag is set before the notice, so reaching story 3 twice shows "Evil
			// Path" only once; stories 0, 2 and 5 raise none.
			if(current==1 && !OpenStory.isSacrifice){
				OpenStory.isSacrifice=true;
				NewStory("Sacrifice");
			}
			if(current==3 && !OpenStory.isEvilPath){
				OpenStory.isEvilPath=true;
				NewStory("Evil Path");
			}
			if(current==4 && !OpenStory.isHero){
				OpenStory.isHero=true;
				NewStory("Hero");
			}
			if(current==6 && !OpenStory.isLoser){
				OpenStory.isLoser=true;
				NewStory("Loser");
			}
			isStart =false;
			CommintStory(stories[current]);
		}
	}

	//next story
	public void btnNext()
	{
		Story story = stories [current];
		// Story 0 has three pages: two presses move its page 0 to 1 to 2, and the third loads a
		// scene.
		if (story.current < story.Length - 1) {
			story.current++;//if this is not the last text of the story go to the next text
			CommintStory(story);
		} else {
			// Mode 3 always goes to storyBord; otherwise the intro (0) and warning (5) lead into
			// Game, and the endings return to Main.
			if(Game.mode==3)
				Application.LoadLevel("storyBord");
			else if (current ==0 || current ==5)
				Application.LoadLevel ("Game");
			else
				Application.LoadLevel ("Main");
		}
	}

	//commit to sprite
	void CommintStory(Story story)
	{
		// Commit is needed after setting text to apply it to the mesh.
		txt.text = story.text [story.current];
		txt.Commit ();
		sprite.SetSprite (story.pic [story.current]);
	}
}
