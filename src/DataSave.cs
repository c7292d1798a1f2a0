/*
 * Holds the player's progress in one shared instance that is created on first use and reached
 * through static members: a user marker, experience points, a card list and a result string for
 * each stage. Creating the instance runs _SetStart, which deals one of three random starter decks
 * and sets "0_0" for every entry already in DataXml.xmlAi, so the ai XML must be loaded before the
 * first access. LoadData restores these values from PlayerPrefs or falls back to a fresh start,
 * and SaveData writes the same keys back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class DataSave {

	private int _id_user ;
	private int _exPoint;
	private int _numCard;
	private List<string> _cardPlayer=new List<string>();
	public Dictionary<string, string> _dicResult = new Dictionary<string, string>();
	protected static bool _canInit;
	public DataSave(){
		_SetStart ();
	}
	protected static DataSave _instance = null;
	public static int id_user{
		set {getInstance()._id_user = value;}
		get{ return getInstance()._id_user;}
	}
	public static int exPoint {
		set{ getInstance()._exPoint=value;}
		get { return getInstance()._exPoint;}
	}
	public static int numCard {
		get {return getInstance()._numCard;}
		set {getInstance()._numCard=value;}
	}
	public static List<string> cardPlayer {
		get {return getInstance()._cardPlayer;}
		set {getInstance()._cardPlayer=value;}
	}
	public static Dictionary<string, string> dicResult {
		get {return getInstance()._dicResult;}
		set {getInstance()._dicResult=value;}
	}
	public static void SetStart(){
		getInstance ()._SetStart ();
	}
	public static void LoadData(){
		getInstance()._LoadData ();
	}
	public static void SaveData(){
		getInstance()._SaveData ();
	}
	private void _SetStart(){
		_id_user=0;
		_exPoint=0;
		_numCard=0;
		_cardPlayer = new List<string> ();
		// The int overload of Random.Range excludes its upper bound, so n runs from 1 to 60. Each
		// branch below covers exactly 20 values, which gives each starter set a one-in-three
		// chance, and the last branch always matches when the first two do not.
		int n=UnityEngine.Random.Range(1,61);
		if(n<=20){
			_cardPlayer.Add("ch4_r_1");
			_cardPlayer.Add("ch4_b_1");
			_cardPlayer.Add("ch4_y_2");
			_cardPlayer.Add("ch1_r_1");
			_cardPlayer.Add("ch1_y_1");
			_cardPlayer.Add("ch2_b_1");
			_cardPlayer.Add("ch2_y_1");
		}else if(n<=40){
			_cardPlayer.Add("ch2_r_1");
			_cardPlayer.Add("ch2_y_1");
			_cardPlayer.Add("ch2_b_2");
			_cardPlayer.Add("ch1_r_1");
			_cardPlayer.Add("ch1_b_1");
			_cardPlayer.Add("ch4_y_1");
			_cardPlayer.Add("ch4_b_1");
		}else if(n<=60){
			_cardPlayer.Add("ch1_y_1");
			_cardPlayer.Add("ch1_b_1");
			_cardPlayer.Add("ch1_r_2");
			_cardPlayer.Add("ch4_y_1");
			_cardPlayer.Add("ch4_r_1");
			_cardPlayer.Add("ch2_b_1");
			_cardPlayer.Add("ch2_r_1");
		}
		// Each extra card is tied to a single value of n, and each value falls in a different
		// branch, so at most one extra card is added, each with a one-in-60 chance.
		if(n==57){
			_cardPlayer.Add("cha_r_1");
		}
		if(n == 36){
			_cardPlayer.Add("chb_b_1");
		}
		if(n==12){
			_cardPlayer.Add("chc_y_1");
		}
		// Only stages present in DataXml.xmlAi at this moment get an entry.
		_dicResult = new Dictionary<string, string> ();
		foreach(KeyValuePair<string,infoXml> it in DataXml.xmlAi){
			_dicResult.Add(it.Key,"0_0");
		}
	}
	private void _LoadData(){
		id_user=PlayerPrefs.GetInt("id_user");
		// PlayerPrefs.GetInt gives 0 for a missing key, and _SaveData always writes 1, so 0 means
		// nothing has been saved yet and a fresh start is dealt instead.
		if (id_user != 0) {
			_exPoint=PlayerPrefs.GetInt("ex_point");
			_numCard=PlayerPrefs.GetInt("numCard");
			_cardPlayer=new List<string>();
			// Cards are read from the keys card0 up to card(numCard-1), which matches how
			// _SaveData writes them.
			for(int i=0;i<_numCard;i++){
				_cardPlayer.Add(PlayerPrefs.GetString("card"+i));
			}
			_dicResult = new Dictionary<string, string> ();
			foreach(KeyValuePair<string,infoXml> it in DataXml.xmlAi){
				Debug.Log("GET "+PlayerPrefs.GetString(it.Key));
				// A stage with no stored value, such as one added to the XML after the last save,
				// gets the default "0_0".
				if(PlayerPrefs.GetString(it.Key)!=string.Empty){
					_dicResult.Add(it.Key,PlayerPrefs.GetString(it.Key));
				}else{
					_dicResult.Add(it.Key,"0_0");
				}
			}
		} else {
			_SetStart ();
		}
	}
	private void _SaveData(){
		// The count is taken again from the list so that the numCard written equals the number of
		// card keys, which _LoadData depends on.
		_numCard=_cardPlayer.Count;
		PlayerPrefs.SetInt("id_user",1);
		PlayerPrefs.SetInt("ex_point",_exPoint);
		PlayerPrefs.SetInt("numCard",_numCard);
		for(int i=0;i<_cardPlayer.Count;i++){
			PlayerPrefs.SetString("card"+i,_cardPlayer[i]);
		}
		// Stage keys are used directly as PlayerPrefs keys, so they share one key space with
		// id_user, ex_point, numCard and the card keys.
		foreach(KeyValuePair<string,string> it in _dicResult){
			PlayerPrefs.SetString(it.Key,it.Value);
		}
	}
	protected static DataSave getInstance()
	{
		if (_instance == null)
		{
			_canInit = true;
			_instance = new DataSave();
			_canInit = false;
		}
		return _instance;
	}
	void Start () {
	
	}
	
	void Update () {
	
	}
}
