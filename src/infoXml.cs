using System.Collections.Generic;

/// <summary>
/// One entry of the game data: a card of xml_card, or a stage of xml_ai with the ids of its cards.
/// </summary>
public class infoXml {
	public string id;
	public string name;
	public string type;
	public string pic;
	public int level;
	public int cost;
	public int damage;
	public int point;
	public int ex_point;
	public List<string> ary_card;
}
