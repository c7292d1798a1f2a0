/*
 * Runs one side's deck and hand in a card battle. Init loads card ids either from an AI deck or
 * from the player's saved cards and totals their costs. CheckDrawCard and DrawCard then fill the
 * first three slots one card at a time, with a timeCard delay between draws. In a fight, one ready
 * card moves to the still point, attacks, and in CheckOver its cost is taken off the side's total.
 * The card, cost and hand counters are shown on barGame, and each stage is reported to main
 * through SendMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagePlayCard : MonoBehaviour {

	public GameObject main;
	public BarGame barGame;
	public List<Card> ary_card;
	/// <summary>
	/// Keys are deck indexes as strings and values are card ids. Drawing removes entries, so the
	/// keys left over can have gaps.
	/// </summary>
	Dictionary<string,string> ary_idcard =new Dictionary<string,string>();
	public GameObject point_atk;
	public GameObject point_still;
	public GameObject point_standby;
	public List<PointCard> point_card;
	bool player;
	int cost;
	int card;
	int hand = 0;
	float timeCard = 0.5f;
	//=================FIGHT
	public Card cardFight;
	int count_check;
	// Use this for initialization
	void Start () {
	
	}
	void Update(){
	
	}
	/// <summary>
	/// An empty id loads the player's deck; any other id selects an AI deck.
	/// </summary>
	public void Init(string id = ""){
		barGame.gameObject.SetActive(true);
		for(int i=0;i<point_card.Count;i++){
			point_card[i].blank = true;
		}
		if(id!=string.Empty){
			player = false;
			for(int i=0;i<DataXml.xmlAi[id].ary_card.Count;i++){
				cost=cost+ DataXml.xmlCard[DataXml.xmlAi[id].ary_card[i]].cost;
				card++;
				ary_idcard.Add(i+"",DataXml.xmlAi[id].ary_card[i]);
			}
		}else{
			player = true;
			for(int i=0;i<DataSave.cardPlayer.Count;i++){
				cost=cost+ DataXml.xmlCard[DataSave.cardPlayer[i]].cost;
				card++;
				ary_idcard.Add(i+"",DataSave.cardPlayer[i]);
			}
		}
		UpdateBar();
	}
	void UpdateBar(){
		barGame.SetCard(card);
		barGame.SetCost(cost);
		barGame.SetHand(hand);
	}
	public void CheckDrawCard(){
		// Filled slots are skipped by recursion. After a draw, DrawCard calls this again, sees the
		// slot is now filled and moves on. For example, with slot 0 filled and slot 1 blank, it
		// draws into slot 1, then on the next call reaches slot 2.
		if(count_check<3){
			if(point_card[count_check].blank){
				if(ary_idcard.Count>0){
					point_card[count_check].blank = false;
					DrawCard(point_card[count_check]);
				}else{
					// The deck is empty, so drawing ends early.
					DrawComplete();
				}

			}else{
				count_check++;
				CheckDrawCard();
			}
		}else{
			DrawComplete();
		}
	}
	void DrawComplete(){
		count_check = 0;
		main.SendMessage("DrawComplete");
	}
	void DrawCard(PointCard p){
		for(int i=0;i<ary_card.Count;i++){
			if(!ary_card[i].activeCard){
				List<string> aryKey = new List<string>();
				foreach (KeyValuePair<string, string> kvp in ary_idcard)
				{
					aryKey.Add(kvp.Key);
				}
				// The maximum is exclusive, so select is in the range 0 to aryKey.Count-1.
				int select = Random.Range(0,aryKey.Count);
				DataSound.PlayEffect("draw");
				ary_card[i].Init(aryKey[select],ary_idcard[aryKey[select]],p);
				ary_card[i].MoveTo(p.transform.position);
				card--;
				hand++;
				UpdateBar();
				ary_idcard.Remove(aryKey[select]);

				break;
			}
		}
		// Scheduling the next check, instead of calling it directly, spaces the draws apart in
		// time.
		Invoke("CheckDrawCard",timeCard);
	}
	public void SetReady(bool b){
		for(int i=0;i<ary_card.Count;i++){
			if(ary_card[i].activeCard){
				ary_card[i].ready = b;
			}
		}
	}
	/// <summary>
	/// Picks uniformly among ready cards, so at least one card must be ready.
	/// </summary>
	public void AutoSelect(){
		List<Card> ary = new List<Card>();
		for(int i=0;i<ary_card.Count;i++){
			if(ary_card[i].ready){
				ary.Add(ary_card[i]);
			}
		}
		int select = Random.Range(0,ary.Count);
		MoveStandByFight(ary[select]);
	}
	void SelectCard(Card c){
		main.SendMessage("SelectCard");
		MoveStandByFight(c);
	}
	void MoveStandByFight(Card c){
		// Clearing ready stops any other selection while the fight runs. Marking the slot blank
		// lets the next draw refill it.
		SetReady(false);
		cardFight = c;
		cardFight.pointCard.blank = true;
		cardFight.MoveStandByFight(point_still.transform.position);

	}
	void StandByFight(){
		main.SendMessage("StandByFight");
	}
	public void MoveAttack(){
		cardFight.MoveAttack(point_atk.transform.position);
	}
	void Attack(){
		main.SendMessage("Attack");
		cardFight.MoveTo(point_still.transform.position);

	}
	public void Hit(){
		cardFight.Hit();
	}
	 /// <summary>
	 /// For example, a cost of 10 minus a costCard of 3 leaves 7, which sends Continue; a total of
	 /// 0 or less sends GameEnd. The card is parked and deactivated, which frees it for reuse in
	 /// DrawCard.
	 /// </summary>
	 void CheckOver(){
		cost = cost - cardFight.costCard;
		hand--;
		UpdateBar();
		cardFight.gameObject.transform.position=point_standby.transform.position;
		cardFight.gameObject.transform.localScale = new Vector3(0.45f,0.45f,1);
		cardFight.activeCard = false;
		if(cost<=0){
			main.SendMessage("GameEnd");
		}else{
			main.SendMessage("Continue");
		}
	}
	public void Reset(){
		cardFight.MoveReturn(cardFight.pointCard.transform.position);
	}
	void ReturnComplete(){
		// Undoes the blank flag set in MoveStandByFight, because the card is back in its slot.
		cardFight.pointCard.blank = false;

		main.SendMessage("ReturnComplete");
	}
	void GotoSelect(){
		main.SendMessage("GotoSelect");
	}
}
