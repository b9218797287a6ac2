/*
 * Holds paired picture and text entries for a story, plus a current position.
 */
using UnityEngine;

public class Story
{
	public string[] pic;
	public string[] text;
	public int    current;
	
	/// <summary>
	/// Counts pic entries only, so the length of text is never checked.
	/// </summary>
	public int Length
	{
		get
		{
			return pic.Length;
		}
	}
}
