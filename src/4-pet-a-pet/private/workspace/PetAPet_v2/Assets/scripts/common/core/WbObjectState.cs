/*
 * Stores an object's prefab path plus string key/value attributes, with typed add and get helpers
 * that convert to and from text, and writes the result as a GameObject node into a WbXmlStructure
 * tree. Each add uses Dictionary.Add, so adding a key twice throws ArgumentException. Each get
 * uses the indexer, so an absent key throws KeyNotFoundException unless hasAttribute is checked
 * first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// <summary>
// A WbObjectState saves all relevant informations about the state of a game-object as string attributes.
// The state is for example used to generate xml-strings for savegames.
// </summary>
public class WbObjectState
{
	public string fullPrefabPath = "";
	
	private Dictionary < string, string > attributes = new Dictionary<string, string>();
	
	public WbObjectState()
	{}
	
	public WbObjectState(string fullPrefabPath)
	{
		this.fullPrefabPath = fullPrefabPath;
	}
	
	public Dictionary < string, string >.KeyCollection getAttributeKeys()
	{
		return attributes.Keys;
	}
	
	public void addIntAttribute(string key, int value)
	{
		attributes.Add(key, "" + value);
	}
	
	public int getIntAttribute(string key)
	{
		return Convert.ToInt32(attributes[key]);
	}
	
	public void addLongAttribute(string key, long value)
	{
		attributes.Add(key, ""+value);
	}
	
	public long getLongAttribute(string key)
	{
		return Convert.ToInt64(attributes[key]);
	}
	
	public void addFloatAttribute(string key, float value)
	{
		attributes.Add(key, "" + value);
	}
	
	public float getFloatAttribute(string key)
	{
		return Convert.ToSingle(attributes[key]);
	}
	
	public void addDoubleAttribute(string key, double value)
	{
		attributes.Add(key, ""+value);
	}
	
	public double getDoubleAttribute(string key)
	{
		return Convert.ToDouble(attributes[key]);
	}
				
	public void addStringAttribute(string key, string value)
	{
		attributes.Add(key, value);
	}
	
	public string getStringAttribute(string key)
	{
		return attributes[key];
	}
	
	public void addBoolAttribute(string key, bool value)
	{
		attributes.Add(key, "" + value);
	}
	
	public bool getBoolAttribute(string key)
	{
		return Convert.ToBoolean(attributes[key]);
	}
	
	public void addVector3Attribute(string key, Vector3 value)
	{
		// Example: (1, 2.5, 0) is stored as "1 2.5 0" and split back on spaces by
		// getVector3Attribute.
		attributes.Add(key, value.x + " " + value.y + " " + value.z);
	}
	
	public Vector3 getVector3Attribute(string key)
	{
		string txt = attributes[key];
		string[] arr = txt.Split(' ');
		// Each part is parsed as a double and then narrowed to float.
		Vector3 vec = new Vector3((float)Convert.ToDouble( arr[0] ), (float)Convert.ToDouble( arr[1] ), (float)Convert.ToDouble( arr[2] ));
		
		return vec;
	}
	
	public bool hasAttribute(string key)
	{
		return attributes.ContainsKey( key );
	}
	
	public void addGameObjectToXmlString(WbXmlStructure xmlNode)
	{
		WbXmlStructure objectNode = new WbXmlStructure("GameObject");
		xmlNode.addChildren(objectNode);
		
		WbXmlStructure pathNode = new WbXmlStructure("fullPrefabPath", fullPrefabPath);
		
		objectNode.addChildren(pathNode);
		
		// Produces GameObject > fullPrefabPath plus GameObjectAttributes > Attribute > Key/Value.
		// An empty state still writes an empty GameObjectAttributes node, so the node is present
		// either way.
		if ( attributes.Count > 0 )
		{
			WbXmlStructure attributesNode = new WbXmlStructure("GameObjectAttributes");
			objectNode.addChildren(attributesNode);
			
			// Entries come out in the dictionary's enumeration order, which Dictionary does not
			// guarantee.
			foreach ( KeyValuePair<string,string> attr in attributes )
			{
				WbXmlStructure attrNode = new WbXmlStructure("Attribute");
				attributesNode.addChildren(attrNode);
				
				WbXmlStructure keyNode = new WbXmlStructure("Key", attr.Key);
				attrNode.addChildren(keyNode);
				WbXmlStructure valueNode = new WbXmlStructure("Value", attr.Value);
				attrNode.addChildren(valueNode);
			}
		}
		else
		{
			WbXmlStructure attributesNode = new WbXmlStructure("GameObjectAttributes", "");
			objectNode.addChildren(attributesNode);
		}
	}
}
