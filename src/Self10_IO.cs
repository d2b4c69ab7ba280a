/*
 * Saves and restores the player's progress, held in static fields of Self08_GameInformation, as
 * one 21-element object array. SaveFile packs the fields in a fixed order and writes them through
 * Self06_Serialization.binaryFormatter. LoadFile reads them back by the same positions, so the
 * order and count in both methods form the file format and must change together. PreLoadFile loads
 * only when the file already exists, and all three methods go through one path.
 */
using System;
using UnityEngine;
using System.IO;

/// <summary>
/// The save file: the player's progress kept in Self08_GameInformation, written as one array by
/// Self06_Serialization's BinaryFormatter under persistentDataPath.
/// </summary>
public class Self10_IO
{
	/// <summary>
	/// Saving, loading and the existence check all go through path(), so changing fname redirects
	/// all of them together.
	/// </summary>
	public static string fname = "save.dat";

	static string path()
	{
		// The separator is a literal "//": the result is persistentDataPath followed by
		// "//save.dat".
		return Application.persistentDataPath + "//" + fname;
	}

	public static void SaveFile()
	{
		object[] data = {
			Self08_GameInformation.PlayerName, Self08_GameInformation.CoinS, Self08_GameInformation.CoinN,
			Self08_GameInformation.StageLevel, Self08_GameInformation.Ladder, Self08_GameInformation.PlayerLevel,
			Self08_GameInformation.PlayereEXP, Self08_GameInformation.age, Self08_GameInformation.volume,
			Self08_GameInformation.IsEnglish, Self08_GameInformation.playerMark, Self08_GameInformation.Item,
			Self08_GameInformation.itemLV, Self08_GameInformation.shipLV, Self08_GameInformation.ShipEQ,
			Self08_GameInformation.ShipEQInfo, Self08_GameInformation.PngList, Self08_GameInformation.FCmonth,
			Self08_GameInformation.FCday, Self08_GameInformation.FChour, Self08_GameInformation.FCminute
		};
		// FileMode.Create makes the file or truncates an existing one, so each save replaces the
		// whole previous file.
		using (FileStream stream = new FileStream(path(), FileMode.Create))
		{
			Self06_Serialization.binaryFormatter.Serialize(stream, data);
		}
		Debug.Log ("Save complete!");
	}

	/// <summary>
	/// False when the file can't be read; nothing is changed then.
	/// </summary>
	public static bool LoadFile()
	{
		object[] data;
		try
		{
			// Opening a missing file throws FileNotFoundException, and a root that is not an array
			// makes the cast below throw InvalidCastException. The catch turns both into false.
			using (FileStream stream = new FileStream(path(), FileMode.Open))
			{
				data = (object[])Self06_Serialization.binaryFormatter.Deserialize(stream);
			}
			// 21 is the count SaveFile writes; any other length returns false before a single
			// field is assigned.
			if (data.Length != 21)
			{
				return false;
			}
		}
		catch (Exception e)
		{
			Debug.Log ("Save file unreadable: " + e.Message);
			return false;
		}
		// Each index is cast to the exact type SaveFile stored: data[9] goes back to bool for
		// IsEnglish, and data[14] to sbyte[].
		Self08_GameInformation.PlayerName = (string)data[0];
		Self08_GameInformation.CoinS = (int)data[1];
		Self08_GameInformation.CoinN = (int)data[2];
		Self08_GameInformation.StageLevel = (int)data[3];
		Self08_GameInformation.Ladder = (int)data[4];
		Self08_GameInformation.PlayerLevel = (int)data[5];
		Self08_GameInformation.PlayereEXP = (int)data[6];
		Self08_GameInformation.age = (int)data[7];
		Self08_GameInformation.volume = (int)data[8];
		Self08_GameInformation.IsEnglish = (bool)data[9];
		// The deserialized arrays themselves become the live arrays in Self08_GameInformation.
		Self08_GameInformation.playerMark = (int[])data[10];
		Self08_GameInformation.Item = (int[])data[11];
		Self08_GameInformation.itemLV = (int[])data[12];
		Self08_GameInformation.shipLV = (int[])data[13];
		Self08_GameInformation.ShipEQ = (sbyte[])data[14];
		Self08_GameInformation.ShipEQInfo = (string[])data[15];
		Self08_GameInformation.PngList = (bool[])data[16];
		Self08_GameInformation.FCmonth = (sbyte)data[17];
		Self08_GameInformation.FCday = (sbyte)data[18];
		Self08_GameInformation.FChour = (sbyte)data[19];
		Self08_GameInformation.FCminute = (sbyte)data[20];
		return true;
	}

	/// <summary>
	/// Fills the progress from the file when there is one; with none the defaults stay.
	/// </summary>
	public static void PreLoadFile()
	{
		if (File.Exists(path()))
		{
			// A false result from LoadFile is ignored here, leaving the defaults in place.
			LoadFile();
		}
	}
}
