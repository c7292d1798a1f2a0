using UnityEngine;
using System.Collections.Generic;

public class ManageHome : MonoBehaviour {

	public List<BaseCh> ary_base;
	public BoxChallenge boxChallenge;
	public BoxMessage boxMessage;
	// Use this for initialization
	void Start () {
		DataXml.loadXml("xml_ai");
		DataXml.loadXml("xml_card");
		DataSave.LoadData();
		DataSound.Init();
		ShowBaseCh();
	}
	/// <summary>
	/// Each panel shows the next stage of xml_ai, in its order.
	/// </summary>
	void ShowBaseCh(){
		List<string> ary_id = new List<string>(DataXml.xmlAi.Keys);
		for(int i=0;i<ary_base.Count;i++){
			ary_base[i].SetBaseCh(ary_id[i]);
		}
	}
	void SelectBaseCh(string id){
		API.idChalenge = id;
		// Every panel closes, so no click falls through the boxes.
		for(int i=0;i<ary_base.Count;i++){
			ary_base[i].SetCloseBaseCh();
		}
		boxChallenge.CallBoxChallenge(id);
	}
	void CloseBoxChallenge(){
		boxMessage.CallBoxMessage();
	}
	void ButtonYes(){
		API.setScene("Game");
	}
	void ButtonNo(){
		ShowBaseCh();
	}
}
