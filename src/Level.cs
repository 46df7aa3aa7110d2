/*
 * Holds a level's inspector settings: move counts per medal, map and solution rows, and
 * handleTurn, which defaults to -1.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
	public int movesGold;
	public int movesSilver;
	public int movesBronze = 999;

	public string[] map = new string[] {"000"};
	public string[] solution = new string[] {"000"};
	public int handleTurn = -1;
}
