/*
 * Keeps one shared SaveData and one SettingData, each read from its XML file in persistentDataPath
 * the first time its property is used. A missing file yields a fresh object with its field
 * defaults. Every caller then edits the same cached instances in memory. Nothing reaches disk
 * until SaveCurrentData serializes both back over their files.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

// セーブデータ(LoadData)と設定(LoadData2)。初めて使う時にpersistentDataPathから読む
public static class DataManager
{
	private const string SaveFileName = "SaveData.xml";
	private const string SettingFileName = "SettingData.xml";

	private static SaveData loadData;
	private static SettingData loadData2;

	public static SaveData LoadData
	{
		get
		{
			// The file is read only once. Later calls return the cached object even if the file
			// changes.
			if (loadData == null) loadData = Read<SaveData>(SaveFileName);
			return loadData;
		}
	}

	public static SettingData LoadData2
	{
		get
		{
			if (loadData2 == null) loadData2 = Read<SettingData>(SettingFileName);
			return loadData2;
		}
	}

	//次の起動で読む場所に両方書く
	public static void SaveCurrentData()
	{
		// Going through the properties means that saving before any load first reads the files, so
		// existing data is written back rather than replaced by defaults.
		Write(SaveFileName, LoadData);
		Write(SettingFileName, LoadData2);
	}

	private static T Read<T>(string fileName) where T : new()
	{
		string path = Path.Combine(Application.persistentDataPath, fileName);
		// A new T keeps the field initializers below, such as the empty log entries and trophy
		// sentinels.
		if (!File.Exists(path)) return new T();	//ニューゲーム
		using (FileStream stream = File.OpenRead(path))
		{
			return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
		}
	}

	private static void Write<T>(string fileName, T data)
	{
		// File.Create overwrites any existing file, so each save replaces the old one whole.
		using (FileStream stream = File.Create(Path.Combine(Application.persistentDataPath, fileName)))
		{
			new XmlSerializer(typeof(T)).Serialize(stream, data);
		}
	}
}

/// <summary>
/// XmlSerializer writes these public fields, so renaming one leaves the old value in existing files
/// unread.
/// </summary>
public class SaveData
{
	public int GameSection = 0;
	public long TargetMoney = 0;
	public long TotalWorldPlus = 0;
	public float TotalWorldPercent = 0f;

	public long PedigreeWorld;
	public long SportsWorld;
	public long MusicWorld;
	public long IllustWorld;
	public long LiteratureWorld;
	public long MachineWorld;
	public long CommunicationWorld;
	public long EducationWorld;
	public long MedicineWorld;
	public long EntertainmentWorld;
	public long NatureWorld;
	public long CraftsmanWorld;
	public long PhysicalWorld;
	public long ServantWorld;
	public long BrainWorld;
	public long FoodWorld;
	public long CreatorWorld;
	public long ForeignCoWorld;
	public long AestheticsWorld;
	public long BusinessWorld;
	public long MathematicsWorld;
	public long LawWorld;
	public long IndividualWorld;
	public long CuriosityWorld;
	public long FantasyWorld;

	//最近の人生4つ。赤ちゃん番号、名前、素質5つ、Lv、お金
	public string[] LogInfo1 = NewInfo();
	public string[] LogInfo2 = NewInfo();
	public string[] LogInfo3 = NewInfo();
	public string[] LogInfo4 = NewInfo();

	//実績。最大Lv、最小Lv、最大お金、最小お金の人生
	public string[] TrophyInfo1 = NewInfo();
	public string[] TrophyInfo2 = NewInfo();
	public string[] TrophyInfo3 = NewInfo();
	public string[] TrophyInfo4 = NewInfo();

	//最大Lv、最小Lv、最大お金、最小お金。最初の結果で4つとも埋まる
	public long[] TrophyConfirmationBox = { -1, int.MaxValue, -1, long.MaxValue };

	//職業ごとのbad/normal/good到達フラグ(0~7)
	public int[] AlreadyJobLog = new int[524];

	public int SSSRareProbability = 0;
	public int SSRareProbability = 0;
	public int SRareProbability = 0;
	public int RareProbability = 0;
	public int AdsInterstitialCount = 0;

	public float intervalForCharacterDisplay = 0.05f;
	public bool mustPushNextButton = true;

	/// <summary>
	/// Nine slots to match the comment above: baby number, name, five statuses, Lv and money
	/// (1+1+5+1+1).
	/// </summary>
	private static string[] NewInfo()
	{
		return new string[] { "", "", "", "", "", "", "", "", "" };
	}
}

public class SettingData
{
	public int GameLightweightLv = 0;
	public bool InitialTalkFlag = false;
	public int CountMaxOfviewStatusText = 0;	//0なら通常のOverPoint
}
