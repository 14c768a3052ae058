/*
 * Thin static wrapper over Unity PlayerPrefs for reading and writing saved settings; Init does
 * nothing and IsGameDataLoaded always returns true.
 */
using UnityEngine;



namespace SaveGame
{

	public class SaveGameManager {
		public static void Init ()
		{
			
		}
		
		public static bool IsGameDataLoaded()
		{
			return true;
		}	
		

		public static int GetInt(string key, int defValue = 0)
		{
			return PlayerPrefs.GetInt(key, defValue);
		}
		
		public static void SetInt(string key, int value)
		{
			
			 PlayerPrefs.SetInt(key, value);	
		}	
		
		public static string GetString(string key, string defValue = "")
		{
			
			return PlayerPrefs.GetString(key, defValue);	
		}
		
		public static void SetString(string key, string value)
		{
			
			 PlayerPrefs.SetString(key, value);	
		}	
		
		public static void Save()
		{
			// Writes pending PlayerPrefs changes to disk; MusicEffect calls it after changing
			// SongOn.
			PlayerPrefs.Save();
		}
		
		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}
		

	}
}
