/*
 * Shows a randomly chosen fun fact in the SpriteText on the same object once, at start. GetText
 * draws an integer from 0 to 9, since the integer overload excludes its upper bound, and returns
 * one of ten fixed sentences. Each possible draw has its own case, so the empty string after the
 * switch is returned only if the range and the cases stop matching. Adding a fact means raising
 * the upper bound and adding a case together.
 */
using UnityEngine;

public class FunFactScript : MonoBehaviour {
	
	SpriteText spriteText;
	// Use this for initialization
	void Start () 
	{
		spriteText = GetComponent<SpriteText>();
		spriteText.Text = GetText();
	}
	
	string GetText()
	{
		int i = Random.Range(0,10);
		switch (i)
		{
		case 0:
			return "35 Million Americans are descended from the 102 Pilgrims who arrived on the Mayflower.";
		case 1:
			return "Venus fly traps are native to the Carolinas, and nowhere else in the world.";
		case 2:
			return "Thomas Jefferson kept two bear cubs - gifts from Lewis and Clark - on the South Lawn of the White House.";
		case 3:
			return "More breakfast cereal is made in Battle Creek, Michigan than in any other city in the world.";
		case 4:
			return "Lousiana consists of 2,482 islands in addition to its mainland.";
		case 5:
			return "Jimmy Carter was the first U.S. president born in a hospital.";
		case 6:
			return "Alaska is more than twice as large as Texas: 663,267 square miles.";
		case 7:
			return "The 'New York Post' was established in 1801 by Alexander Hamilton.";
		case 8:
			return "Ben Franklin organized the first volunteer fire company in Philadelphia, in 1736.";
		case 9:
			return "There have been eight left-handed presidents:  James A. Garfield, Herbert Hoover, Harry S. Truman, Gerald Ford, Ronald Reagan, George H.W. Bush, Bill Clinton, and Barack Obama.";
		}
		return string.Empty;
	}
}
