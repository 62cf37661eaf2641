/*
 * Static state shared across scripts: the menu state, such as "play" or "end", the game-over flag
 * and the pending purchase details.
 */
using UnityEngine;

public class MainMenuVariables
{
	public static string MenuState;
	public static int NumberOfSkins;
	public static bool AdWatched;
	public static bool GameOver;

    public static string BuyingWorld;
    public static string BuyingChar;
    public static int BuyingAmount;


}
