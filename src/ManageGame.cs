using UnityEngine;

public class ManageGame : MonoBehaviour {

	public ManagePlayCard playPlayer;
	public ManagePlayCard playAi;
	public BoxResult boxResult;
	int count_draw;
	//=================FIGHT
	int count_standby;
	ManagePlayCard playWin;
	ManagePlayCard playLose;
	// Use this for initialization
	void Start () {
		DataSound.Init();
		playPlayer.Init();
		playAi.Init(API.idChalenge);
		playPlayer.CheckDrawCard();
		playAi.CheckDrawCard();
	}
	/// <summary>
	/// Once both sides have drawn, the player may pick a card.
	/// </summary>
	void DrawComplete(){
		if(FromBoth(ref count_draw)){
			playPlayer.SetReady(true);
		}
	}
	/// <summary>
	/// The player picked a card, so the opponent picks one too.
	/// </summary>
	void SelectCard(){
		playAi.SetReady(true);
		playAi.AutoSelect();
	}
	/// <summary>
	/// Once both cards stand by, the higher damage attacks; the player wins a tie.
	/// </summary>
	void StandByFight(){
		if(!FromBoth(ref count_standby)){
			return;
		}
		if(playPlayer.cardFight.dmgCard>=playAi.cardFight.dmgCard){
			playWin = playPlayer;
			playLose = playAi;
		}else{
			playWin = playAi;
			playLose = playPlayer;
		}
		playWin.MoveAttack();
	}
	/// <summary>
	/// Counts a message of one side; true once both sides have sent it.
	/// </summary>
	bool FromBoth(ref int count){
		count++;
		if(count<2){
			return false;
		}
		count = 0;
		return true;
	}
	void Attack(){
		playLose.Hit();
	}
	void Continue(){
		playWin.Reset();
	}
	void ReturnComplete(){
		playPlayer.CheckDrawCard();
		playAi.CheckDrawCard();
	}
	void GameEnd(){
		boxResult.CallBox(playLose==playAi?1:0);
	}
	void GotoSelect(){
		API.setScene("Home");
	}
	/// <summary>
	/// The last card was lost: a new start deck is dealt and saved.
	/// </summary>
	void GotoOver(){
		DataSave.SetStart();
		DataSave.SaveData();
		API.setScene("Home");
	}
}
