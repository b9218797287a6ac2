/*
 * Shows an unlock message, waits TimeWite seconds, then fades its sprites and text at ColorEffect
 * speed, destroying its object once fully transparent.
 */
using UnityEngine;

public class Unlock : MonoBehaviour {
	public tk2dSprite Ok, Box;
	public tk2dTextMesh txt;
	public float TimeWite    = 1.0f;
	public float ColorEffect = 1.0f;
	
	void Start () {
	}
	
	private float GetHitEffect;
	// Update is called once per frame
	void Update () {
		
		TimeWite -= Time.deltaTime;
		if(TimeWite < 0)
		{
			GetHitEffect += Time.deltaTime * ColorEffect;
		}
		
		Ok.color  = new Color(Ok.color.r, Ok.color.g, Ok.color.b, (1.0f - GetHitEffect));
		Box.color = Ok.color;
		
		txt.color = Ok.color;
		txt.Commit();
		
		// Alpha drops below zero once GetHitEffect passes 1, e.g. about one second after the wait
		// with ColorEffect 1.
		if(1.0f - GetHitEffect < 0)
		{
			Destroy(gameObject);
		}
		
	}
	
	public  void    txtCommit(string strText)
	{
		txt.text = "Unlock " + strText + " Story";
		txt.Commit();
	}
}
