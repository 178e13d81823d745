/// <summary>
/// Game_ props. Handeling all the initial properties and give access to them
/// </summary>

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All state is static, so it is shared by every scene and outlives scene loads.
/// </summary>
public class Game_Props : MonoBehaviour {
	public static bool m_IsSimulationOn = false;
	public static bool m_IsGameOver = false;
	public static GameLogic m_GameLogic;

	public static string[] Chars;
	public static string[,] CharToCharBihaviour;
	public static string[,]  CharToObjectsBihaviour;
	public static string[] Objects;

	public static void Init ()
	{
		m_IsSimulationOn = false;
		m_IsGameOver = false;
	}

	public static void GetInterests(string _Name ,out Dictionary<string, int> relationToHumanAI, out Dictionary<string ,int> relationToParkObject)
	{
		relationToParkObject = new Dictionary<string, int>();
		relationToHumanAI = new Dictionary<string, int>();

		int charIndx = 0;
		for (int i = 0; i < Chars.Length; i++) 
		{
			// Contains matches a substring and the first match wins. An unknown name falls back to
			// row 0.
			if (Chars[i].Contains(_Name))
			{
				charIndx = i;
				break;
			}
		}
		for (int i = 0; i < Objects.Length; i++) 
		{
			// int.Parse throws on an empty or non-numeric cell.
			int _value = int.Parse(CharToObjectsBihaviour[charIndx, i]);

			relationToParkObject.Add(Objects[i],_value);
		}
		for (int i = 0; i < Chars.Length; i++) 
		{
			int _value = int.Parse(CharToCharBihaviour[charIndx, i]);
			relationToHumanAI.Add(Chars[i],_value);
		}
	}

	
	//set db in db awake
	public static void SetAllBihaviour(string FamilyDB, string ObjectsDB)
	{
		string[] data = FamilyDB.Split('\n'); 
		 //data[0] for first Row in SpreadSheet... second ','.... in for loop we get all the strings between ','
		string[] fColumnData = data [0].Split (','); 
		 //Fist row clomn has no character in it and it has a null valu: "" so we will start from 1nd indx: 
		Chars = new string[fColumnData.Length-1];
		// The header cells after the first are the character names.
		for (int i = 1; i < fColumnData.Length; i++) 
		{
			Chars[i-1] = fColumnData[i];
		}
		CharToCharBihaviour = new string[Chars.Length, Chars.Length];
		//Now we can access to the rest of the data with strating their index in 1st indx
		for (int i = 1; i < data.Length-1; i++) 
		{
			// The loop stops one short because a trailing newline leaves an empty last element.
			// Without a final newline, the last row is dropped.
			string dataLine = data [i]; // data[19] be for the end of string (will be a empty string)
			//data Rows will split in for loop
			string[] rowData = dataLine.Split (',');
			//move between the rows added in loop.count time
			for (int j = 1; j < rowData.Length; j++) 
			{
				// Rows and columns are swapped on storage, so [a, b] holds the cell in column a of
				// row b. GetInterests therefore reads a character's relations down its column.
				CharToCharBihaviour[j-1, i-1] =  rowData[j];
			}
		}



		string[] dataObject = ObjectsDB.Split('\n');


		// Length-2 drops the header row and the empty part after the final newline. For example, 5
		// objects give 7 parts and 5 names.
		Objects = new string[dataObject.Length-2];
		CharToObjectsBihaviour = new string[Chars.Length, Objects.Length];
		for (int i = 1; i < dataObject.Length-1; i++) 
		{				
			string dataLine2 = dataObject [i];
			string[] rowData2 = dataLine2.Split (',');
			Objects[i-1] = rowData2[0];
			for (int j = 1; j < rowData2.Length; j++) 
			{
				// Each row holds an object name followed by one value per character, again stored
				// swapped.
				CharToObjectsBihaviour[j-1, i-1] =  rowData2[j];
			}
		}
	}
}
