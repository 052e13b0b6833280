/*
 * Sorts a level id into a kind by its hundreds value (id / 100): 0 is Tutorial, 10 Treasure, 20
 * Endless, any other Normal, so 2017 gives Endless.
 */
using UnityEngine;

namespace PlayerData
{
public class LevelIDTypeChecker
{
	public LevelIDTypeChecker ()
	{
		
	}
	
	/// <summary>
	/// Gets the type.
	/// </summary>
	/// <returns>The type.</returns>
	/// <param name="id">level id.</param>
	public static LevelIDType GetType (int id)
	{
		int typeOfLevel = id / 100;
		
		if (typeOfLevel == 0) 
		{
			return LevelIDType.Tutorial;
		} 
		else if (typeOfLevel == 10) 
		{
			return LevelIDType.Treasure;
		} 
		else if (typeOfLevel == 20) 
		{
			return LevelIDType.Endless;
		} 
		else 
		{
			return LevelIDType.Normal;
		}
	}
}
}
