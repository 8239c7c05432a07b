/*
 * Holds the name and score GUIText labels for one high-score row.
 */
using UnityEngine;

[System.Serializable]
public class ScoreRow 
{
	public GUIText myName;
	public GUIText myScore;
}
