/*
 * Lazily created singleton whose field initializers, run on first Instance access, parse three XML
 * tables from Resources into dictionaries keyed by one attribute; lookups return null for unknown
 * keys.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// 读取 Resources/Config 下的配置表
/// </summary>
public class DataManager
{
	private static DataManager instance;

	public static DataManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DataManager();
			}
			return instance;
		}
	}

	private Dictionary<string, NPCHeroInfo> npcDic = Load<NPCHeroInfo>("Config/NPCHeroInfo", "ModelIDKey");

	private Dictionary<string, PlayerHeroInfo> playerHeroDic = Load<PlayerHeroInfo>("Config/PlayerHeroInfo", "HeroIndex");

	private Dictionary<string, SkillData> normalSkillDic = Load<SkillData>("Config/NormalSkillData", "HeroIndex");

	/// <summary>
	/// 按模型key取怪物和npc的配置, 没有返回null
	/// </summary>
	public NPCHeroInfo RetriveNpcByModelKey(string key)
	{
		return Retrive(npcDic, key);
	}

	public PlayerHeroInfo RetrivePlayerHeroInfo(int heroIndex)
	{
		// The key is the attribute's text, so a record written HeroIndex="01" is not found by 1,
		// which looks for "1".
		return Retrive(playerHeroDic, heroIndex.ToString());
	}

	/// <summary>
	/// 英雄的普通攻击技能
	/// </summary>
	public SkillData RetriveNormalSkillData(int heroIndex)
	{
		return Retrive(normalSkillDic, heroIndex.ToString());
	}

	private static T Retrive<T>(Dictionary<string, T> dic, string key) where T : class
	{
		T value;
		return dic.TryGetValue(key, out value) ? value : null;
	}

	/// <summary>
	/// 表里每个元素是一条记录, 属性名就是字段名; 按 keyName 属性建索引
	/// </summary>
	private static Dictionary<string, T> Load<T>(string path, string keyName) where T : new()
	{
		Dictionary<string, T> dic = new Dictionary<string, T>();
		foreach (XElement element in XDocument.Parse(Resources.Load<TextAsset>(path).text).Root.Elements())
		{
			T item = new T();
			foreach (XAttribute attribute in element.Attributes())
			{
				// Attributes without a same-named public field are skipped; ChangeType turns "1.5"
				// into 1.5f for a float field under invariant culture, and throws on text it
				// cannot convert.
				FieldInfo field = typeof(T).GetField(attribute.Name.LocalName);
				if (field != null)
				{
					field.SetValue(item, System.Convert.ChangeType(attribute.Value, field.FieldType, CultureInfo.InvariantCulture));
				}
			}
			// A later record with the same key replaces the earlier one; a record without the key
			// attribute throws here.
			dic[element.Attribute(keyName).Value] = item;
		}
		return dic;
	}
}
