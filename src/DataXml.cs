/*
 * Loads card and AI stage definitions from XML text assets in Resources into two shared
 * dictionaries of infoXml, held by one instance that is created on first use. loadXml takes a name
 * whose second underscore-separated part picks the category, and each category is loaded at most
 * once. DataSave reads xmlAi when it is first used, so the ai category has to be loaded before
 * that.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class DataXml{
	protected static bool _canInit;
	protected Dictionary<string,bool> _listXml;
	protected Dictionary<string,infoXml> _xmlCard;
	protected Dictionary<string,infoXml> _xmlAi;
	
	public DataXml(){
		_listXml = new Dictionary<string, bool> ();
		_xmlAi = new Dictionary<string, infoXml> ();
		_xmlCard = new Dictionary<string, infoXml> ();
	}
	
	protected static DataXml _instance = null;
	
	protected static DataXml getInstance()
	{
		if (_instance == null)
		{
			_canInit = true;
			_instance = new DataXml();
			_canInit = false;
		}
		return _instance;
	}
	
	public static Dictionary<string,infoXml> xmlCard{
		set{ getInstance()._xmlCard = value;}
		get{ return getInstance()._xmlCard;}
	}
	public static Dictionary<string,infoXml> xmlAi{
		set{ getInstance()._xmlAi = value;}
		get{ return getInstance()._xmlAi;}
	}
	public static void loadXml(string name){
		getInstance ()._loadXml (name);
	}
	protected void _loadXml(string name){
		// For example, "xml_ai" splits into "xml" and "ai". The second part both picks the loader
		// and builds the resource name "xml_ai". A name with no underscore fails at the index.
		string[] sName = name.Split('_');
		if (!_listXml.ContainsKey (sName [1])) {
			// The category is recorded before loading, so later calls for it skip the load. Any
			// other category name is recorded but loads nothing.
			_listXml.Add (sName [1], true);
			if(sName[1]=="ai"){
				LoadXmlAi (sName[1]);
			}
			if(sName[1]=="card"){
				LoadXmlCard (sName[1]);
			}
		}
	}
	private void LoadXmlAi(string name){
		TextAsset textFile = (TextAsset)Resources.Load("xml_"+name, typeof(TextAsset));
		string pageXML = textFile.text.Trim();
		XmlDocument doc = new XmlDocument();
		// With no resolver set, external DTDs and entities named in the text are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(pageXML);
		XmlNode nodexml = doc.SelectSingleNode("/data");
		XmlNodeList nodelist = nodexml.SelectNodes("stage");
		
		foreach (XmlNode node in nodelist){
			infoXml item=new infoXml();
			// A missing attribute makes GetNamedItem return null, and the Value access then
			// throws. Numeric attributes go through int.Parse, which throws on text that is not an
			// integer.
			item.id=node.Attributes.GetNamedItem("id").Value;
			item.level=int.Parse(node.Attributes.GetNamedItem("level").Value);
			item.name=node.Attributes.GetNamedItem("name").Value;
			item.pic=node.Attributes.GetNamedItem("pic").Value;
			item.point=int.Parse(node.Attributes.GetNamedItem("point").Value);
			item.ex_point=int.Parse(node.Attributes.GetNamedItem("ex_point").Value);
			XmlNodeList nodelistCard = node.SelectNodes("card");
			item.ary_card=new List<string>();
			foreach (XmlNode nodeCard in nodelistCard){
				item.ary_card.Add(nodeCard.Attributes.GetNamedItem("id").Value);
			}
			// Stages are keyed by id and level, so id "3" at level 2 becomes "3_2". A repeated
			// pair makes Add throw.
			_xmlAi.Add(item.id+"_"+item.level,item);
		}
		
	}
	private void LoadXmlCard(string name){
		TextAsset textFile = (TextAsset)Resources.Load("xml_"+name, typeof(TextAsset));
		string pageXML = textFile.text.Trim();
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.LoadXml(pageXML);
		XmlNode nodexml = doc.SelectSingleNode("/data");
		XmlNodeList nodelist = nodexml.SelectNodes("card");
		
		foreach (XmlNode node in nodelist){
			infoXml item=new infoXml();
			item.id=node.Attributes.GetNamedItem("id").Value;
			item.name=node.Attributes.GetNamedItem("name").Value;
			item.type=node.Attributes.GetNamedItem("type").Value;
			item.level=int.Parse(node.Attributes.GetNamedItem("level").Value);
			item.cost=int.Parse(node.Attributes.GetNamedItem("cost").Value);
			item.damage=int.Parse(node.Attributes.GetNamedItem("damage").Value);
			item.pic=node.Attributes.GetNamedItem("pic").Value;
			// Cards are keyed by id alone, so two cards with the same id make Add throw.
			_xmlCard.Add(item.id,item);
		}
		
	}

}
