/*
 * Parses XML bytes of LevelRes elements into lists of resource names keyed "Level$MD5Code".
 * GetThisLevelRes checks that the key's second part equals MyMD5.Encrypt of its level number. When
 * it matches, it gathers the names of every stored entry whose level is at or below the requested
 * one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using UnityEngine;

public class ResLevelUrlConfig
{	
	/// <summary>
	/// 所有的Level节点，key=level：MD5Code,value=------>所有Res的Name节点List
	/// </summary>
	/// <returns>The level res dic.</returns>
	public  Dictionary<string,List<string>> LevelResDic = new  Dictionary<string,List<string>>();
	
	public ResLevelUrlConfig(byte[] data)
	{
		XmlDocument xml = new XmlDocument();
		xml.XmlResolver = null;
		
		string strXml = System.Text.Encoding.UTF8.GetString(data);
		xml.LoadXml(strXml);
		// 循环解析
		XmlNodeList childNodes=xml.DocumentElement.ChildNodes;
		
		// Only element children are read; comments and other nodes are skipped.
		foreach(XmlNode childNode in childNodes)
		{
			if(childNode.NodeType!=XmlNodeType.Element)
				continue;
			if(childNode.Name=="LevelRes")
			{
				List<string> ResNameList=new List<string>();
				string Level=childNode.Attributes["Level"].Value;
				string MD5Code=childNode.Attributes["MD5Code"].Value;
				// Res存在，Res节点里面的子节点赋值到Name列表里面
				XmlNodeList childNodesRes = childNode.ChildNodes;
				if(childNodesRes.Count > 0)
				{
					foreach(XmlNode xmlEle in childNodesRes)
					{
						if(xmlEle.NodeType!=XmlNodeType.Element)
							continue;
						ResNameList.Add(xmlEle.Attributes["Name"].Value);
					}
				}
				// 对字典进行存储，子节点数据放到
				string key=Level+"$"+MD5Code;
				if(!this.LevelResDic.ContainsKey(key))
				{
					this.LevelResDic.Add (key,ResNameList);
				}
				else
				{
					this.LevelResDic[key]=ResNameList;
				}
			}
			else
			{
				// An element other than LevelRes is logged and skipped.
				Debug.LogError("Node 'LevelRes' cannot find");
			}
		}
	}
	
	
	/// <summary>
	/// Gets the this level res.
	/// </summary>
	/// <returns>The this level res.</returns>
	/// <param name="key">Key.</param>
	public List<string> GetThisLevelRes(string key)
	{		
		List<string> ResList=new List<string>();
		int charpteLevel=GetLevel(key);
		//MD5校验
		string md5Key=MyMD5.Encrypt(charpteLevel.ToString());
		string[] strs = key == null ? null : key.Split('$');
		// A null or empty key returns null, and so does a key whose second part differs from the
		// computed hash, after the mismatch is logged.
		if(key!=string.Empty && key!=null)
		{
			if(strs[1].Equals(md5Key))
			{
				foreach(string levelEle in LevelResDic.Keys)
				{
					// Example: with entries for levels 1, 3 and 5, a valid key for level 3 returns
					// the names of levels 1 and 3, in dictionary order, with repeats kept.
					if (GetLevel(levelEle)<=charpteLevel)
					{
						if(this.LevelResDic.ContainsKey(levelEle))
						{
							for(int i=0;i<LevelResDic[levelEle].Count;i++)
							{
								ResList.Add(LevelResDic[levelEle][i]);
							}
						}
					}	
				}
				return ResList;
			}
			else
			{
				Debug.LogError("Level MD5Code Error");
			}
		}
		return null;
	}
	
	/// <summary>
	/// 得到key中的关卡数字
	/// </summary>
	/// <param name="key">Key.</param>
	private int GetLevel(string key)
	{
		int level=0;
		if(key!=string.Empty && key!=null)
		{
			//key
			string[] keyStr= key.Split('$');
			// A non-numeric first part leaves level at 0.
			int.TryParse(keyStr[0],out level);
			return level;
		}
		return level;
	}
}
