/*
 * Holds global game state in static fields, so every script reads and writes the same values and
 * they outlive any single scene load. It groups twenty-five integer counters that start at zero, a
 * spirit label and number, naming and status strings, the current level, and text fields for the
 * result, job, life and satori.
 */
using UnityEngine;

static public class CurrentState
{
	static public int Pedigree = 0;
	static public int Sports = 0;
	static public int Music = 0;
	static public int Illust= 0;
	static public int Literature = 0;
	static public int Machine = 0;
	static public int Communication = 0;
	static public int Education = 0;
	static public int Medicine = 0;
	static public int Entertainment= 0;
	static public int Nature = 0;
	static public int Craftsman = 0;
	static public int Physical = 0;
	static public int Servant = 0;
	static public int Brain = 0;
	static public int Food = 0;
	static public int Creator = 0;
	static public int ForeignCo= 0;
	static public int Aesthetics = 0;
	static public int Business = 0;
	static public int Mathematics = 0;
	static public int Law = 0;
	static public int Individual = 0;
	static public int Curiosity = 0;
	static public int Fantasy = 0;
	
	static public string spirit = "normal";
	static public string spiritNo = "0";
	/// <summary>
	/// Three inner arrays, each holding one empty string, so indexes 0 to 2 and element 0 of each
	/// can be read before anything is assigned.
	/// </summary>
	static public string[][] startBabyText = new string[][]{new string[]{""},new string[]{""},new string[]{""}};
	
	static public string name = "tarou";
	static public string statusHash = "1235012445801235000123500153400000135000000";
	static public bool specialName = false;
	static public int specialJobId = 0;
	static public int specialSentencePattern = 0;
	static public string[] specialNameStatus = {"", "", ""};
	static public string specialNameTalk = "";
	static public int currentLv = 0;
	/// <summary>
	/// Five slots that stay null until a caller fills them.
	/// </summary>
	static public string[] addStatus = new string[5];
	
	static public string resultText = "";
	static public string currentJob = "";
	static public string currentPreJobGood = "";
	static public string currentPreJobBad = "";
	static public string currentLife = "";
	static public string currentSatori = "";
}
