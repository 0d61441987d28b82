/*
 * Keeps crossfading the "EndingA" clip, with Time.timeScale forced to 1, on every frame until
 * BackToTitle stops it and returns to the title.
 */
using UnityEngine;

public class UIEndingA : MonoBehaviour
{
	private bool myIsEnd = false;

	//---------------------------------------------------
	//play EndA Anime
	private void playAnime()
	{
		if(myIsEnd) {
			return;
		}
		Time.timeScale = 1;
		animation.CrossFade("EndingA");
	}

	private void BackToTitle() {
		animation.Stop();
		Game.getInstance().backToTitle();
		myIsEnd = true;
	}
	
	void Update()
	{
		if(myIsEnd) {
			return;
		}
		playAnime();
	}
}
