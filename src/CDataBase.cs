using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's tables from Resources/Data: words by text code, and the artifacts.
/// </summary>
public class CDataBase {
	static Dictionary<int, CText> text = new Dictionary<int, CText>();
	public static List<CArtifactData> artifact = new List<CArtifactData>();

	/// <summary>
	/// Both tables have a header row. A text row is its code and one column per enumLanguage.
	/// </summary>
	public static void Load()
	{
		CCSV csv = new CCSV();
		csv.Load("Data/text");
		text.Clear();
		for(int i = 9; i + 8 < csv.Size(); i += 9)
		{
			CText row = new CText();
			for(int j = 0; j < 8; j++)
			{
				row.text[j] = csv.GetString(i + 1 + j);
			}
			text[int.Parse(csv.GetString(i))] = row;
		}

		csv.Load("Data/artifact");
		artifact.Clear();
		for(int i = 8; i + 7 < csv.Size(); i += 8)
		{
			CArtifactData data = new CArtifactData();
			data.id = int.Parse(csv.GetString(i));
			data.iconIdx = int.Parse(csv.GetString(i + 1));
			data.nameTextCode = int.Parse(csv.GetString(i + 2));
			data.descTextCode = int.Parse(csv.GetString(i + 3));
			data.effect = csv.GetString(i + 4);
			data.value = float.Parse(csv.GetString(i + 5), System.Globalization.CultureInfo.InvariantCulture);
			data.maxLevel = int.Parse(csv.GetString(i + 6));
			data.unit = csv.GetString(i + 7);
			artifact.Add(data);
		}
	}

	/// <summary>
	/// The text in the current language; an unknown code gives an empty string.
	/// </summary>
	public static string getText(int code)
	{
		CText row;
		if(text.TryGetValue(code, out row))
			return row.text[(int)CCommon.language];
		return string.Empty;
	}
}
