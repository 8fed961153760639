/*
 * Reads a CSV text asset from Resources into one flat list of cell strings, which callers read by
 * index through Size and GetString, so row boundaries are not kept. Load clears the list, strips
 * carriage returns and hands the text to SplitExludeQuotes, which breaks it at commas and newlines
 * outside double quotes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System;

class CCSV
{
	List<string> DataBlock = new List<string> ();

	public CCSV()
	{
	}

	public void Clear()
	{
		DataBlock.Clear ();
	}

	public int Size()
	{
		return DataBlock.Count;
	}

	public string GetString(int idx)
	{
		return DataBlock [idx];
	}

	public void Load(string filename)
	{
		Clear ();
		TextAsset tmpTextAsset = Resources.Load (filename) as TextAsset;
		if (tmpTextAsset == null) {
			Debug.Log("file not found! : "+filename);
			return;
		}
		
		string text = tmpTextAsset.text;
		text = text.Replace ("\r", string.Empty);
		string[] buffer = SplitExludeQuotes (text, ',', '\n');
		
		
		foreach (string b in buffer) 
		{
			// A pipe inside a cell stands for a line break in the stored text.
			DataBlock.Add(b.Replace("|",System.Environment.NewLine));
		}
	}

	public static string[] SplitExludeQuotes(string aText, char aSplitChar1, char aSplitChar2)
	{
		StringBuilder sb = new StringBuilder();
		List<string> splitList = new List<string>();
		bool insideQuotes = false;
		char ch;
		foreach(char letter in aText) 
		{
			ch = letter;
			// Quote marks only toggle the state and are dropped, so the text a,"b,c" gives the
			// cells a and b,c.
			if (ch == '"')
				insideQuotes = !insideQuotes;
			else {
				if (!insideQuotes) 
				{
					if (ch == aSplitChar1 || ch == aSplitChar2)
					{
				  	  splitList.Add(sb.ToString());
				  	  sb.Length = 0;
				      continue;
				    }
				}
				sb.Append(ch);			
			}
		}
		// A last cell with no trailing comma or newline is kept too.
		if (sb.Length > 0)
			splitList.Add(sb.ToString());
		return splitList.ToArray();
	}	
}
