/*
 * Fills a static dictionary from the Localization asset in Resources, which Label then reads; an
 * unknown id, or any id before LoadLocalizeXML, gives an empty string.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The game's texts by id, from Resources/Localization.xml: &lt;label id="n"&gt;text&lt;/label&gt;.
/// </summary>
public static class LangXML {
	
	private static string pathXML = "Localization";
	
	static Dictionary<int, string> labels = new Dictionary<int, string>();
	
	public static void LoadLocalizeXML() {
		TextAsset asset = Resources.Load(pathXML) as TextAsset;
		
		if(asset == null) {
			Debug.LogError("Не найден файл локализации " + pathXML);
			return;
		}
		
		XmlDocument document = new XmlDocument();
		document.LoadXml(asset.text);
		// Cleared only after the XML parses, so a reload replaces the old texts.
		labels.Clear();
		
		foreach(XmlNode node in document.DocumentElement.SelectNodes("label")) {
			// A repeated id keeps its last text.
			labels[int.Parse(node.Attributes["id"].Value)] = node.InnerText;
		}
	}
	
	public static string Label(int id) {
		string text;
		return labels.TryGetValue(id, out text) ? text : string.Empty;
	}
	
}
