/*
 * Serializable record of level progress, Score, GAMEMODE and Location, plus level arrays.
 */
using System;

[Serializable]
public struct PlayerData
{
	public int LevelCurrent;

	public int LevelEnded;
	public int LevelMax;

	public int Score;

	public int GAMEMODE;
	public int Location;

	/// <summary>
	/// In a default struct these arrays are null until they are allocated.
	/// </summary>
	public int[] LevelsCurrent;
	public int[] LevelsEnded;
	public int[] LevelsMax;
}
