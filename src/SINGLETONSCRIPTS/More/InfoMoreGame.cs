/*
 * Serializable record of one promoted game: its name, image address and link.
 */
using UnityEngine;

[System.Serializable]
public class InfoMoreGame
{
	public string name;
	public string img;
	public string link;

}
