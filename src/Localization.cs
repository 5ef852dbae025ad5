/*
 * Singleton that loads the Localization text asset into a dictionary on first use.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言文本, 来自 Resources/Localization.txt 的 key=文本 行
/// </summary>
public class Localization
{
	private static Localization instance;

	public static Localization Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Localization();
			}
			return instance;
		}
	}

	private Dictionary<string, string> texts = new Dictionary<string, string>();

	private Localization()
	{
		foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
		{
			int index = line.IndexOf('=');
			// Skips lines with no '=' or starting with '='; splitting at the first '=' maps
			// "a=b=c" to key a and text "b=c", and Trim drops the \r of \r\n line ends.
			if (index > 0)
			{
				texts[line.Substring(0, index).Trim()] = line.Substring(index + 1).Trim();
			}
		}
	}

	/// <summary>
	/// 没有的key返回key本身
	/// </summary>
	public string this[string key]
	{
		get
		{
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}
	}
}
