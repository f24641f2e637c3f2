using UnityEngine;

public static class myTools {
	
	public static int IntParse(string text) {
		return int.Parse(text);
	}
	
	/// <summary>
	/// 0 for text that is no number.
	/// </summary>
	public static int IntParseControl(string text) {
		int value;
		return int.TryParse(text, out value) ? value : 0;
	}
	
	/// <summary>
	/// Field i of a record, 0 when the record lacks it or it is no number.
	/// </summary>
	public static int IntParseControl(string[] fields, int i) {
		return (i < fields.Length) ? IntParseControl(fields[i]) : 0;
	}
	
	/// <summary>
	/// The counts joined by ','.
	/// </summary>
	public static string JoinCounts(int[] counts) {
		string text = string.Empty;
		
		for(int i = 0; i < counts.Length; i++)
			text += ((i > 0) ? "," : string.Empty) + counts[i];
		
		return text;
	}
	
	/// <summary>
	/// Reads counts joined by ',' into counts; a missing field reads 0.
	/// </summary>
	public static void ReadCounts(string text, int[] counts) {
		string[] parts = text.Split(',');
		
		for(int i = 0; i < counts.Length; i++)
			counts[i] = IntParseControl(parts, i);
	}
	
	/// <summary>
	/// The number made of the entry's digits; other characters are skipped.
	/// </summary>
	public static int ValueParseFast(string text) {
		int value = 0;
		
		for(int i = 0; i < text.Length; i++) {
			if(text[i] >= '0' && text[i] <= '9')
				value = value * 10 + (text[i] - '0');
		}
		
		return value;
	}
	
	/// <summary>
	/// Reads an entry in the sub-info form that ControlLevel's lW, tW and rW write: "12" gives {12},
	/// "12&lt;3-4&gt;" gives {12, 3, 4}. An empty sub value gives null.
	/// </summary>
	public static int?[] ParseInfo(string entry) {
		int start = entry.IndexOf(ControlLevel.lW);
		
		if(start < 0)
			return new int?[] { ValueParseFast(entry) };
		
		int end = entry.IndexOf(ControlLevel.rW, start);
		string[] subInfo = entry.Substring(start + 1, end - start - 1).Split(ControlLevel.tW[0]);
		int?[] result = new int?[subInfo.Length + 1];
		result[0] = ValueParseFast(entry.Substring(0, start));
		
		for(int i = 0; i < subInfo.Length; i++) {
			if(!string.IsNullOrEmpty(subInfo[i]))
				result[i + 1] = ValueParseFast(subInfo[i]);
		}
		
		return result;
	}
	
	public static void LSetY(this Transform t, float y) {
		Vector3 pos = t.localPosition;
		pos.y = y;
		t.localPosition = pos;
	}
}
