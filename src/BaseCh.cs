/*
 * Shows one opponent from DataXml.xmlAi as a selectable entry and reports a click on it to main.
 * SetBaseCh fills the picture, name, level, deck size, win/lose record and total deck cost, and
 * remembers the id. The mouse handlers shrink the entry while pressed and, on a release that
 * follows a press, send "SelectBaseCh" with that stored id.
 */
using UnityEngine;

public class BaseCh : MonoBehaviour
{

    public GameObject main;

    public tk2dSprite sp_base;

    public tk2dSprite sp_pic;

    public tk2dTextMesh txt_name;

    public tk2dTextMesh txt_level;

    public tk2dTextMesh txt_win;

    public tk2dTextMesh txt_lose;

    public tk2dTextMesh txt_cost;

    public tk2dTextMesh txt_card;

    bool down = false;

    string id_base = string.Empty;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetBaseCh(string id)
    {

        gameObject.SetActive(true);

        id_base = id;

        sp_pic.spriteId = sp_pic.GetSpriteIdByName(DataXml.xmlAi[id].pic);

        txt_name.text = DataXml.xmlAi[id].name;

        txt_level.text = DataXml.xmlAi[id].level.ToString();

        txt_card.text = DataXml.xmlAi[id].ary_card.Count.ToString();

        // dicResult holds "wins_losses" strings, so "3_1" shows 3 wins and 1 loss; the id needs an
        // entry and an underscore, or the lookup or res[1] throws.
        string[] res = DataSave.dicResult[id].Split('_');

        txt_win.text = res[0];

        txt_lose.text = res[1];

        int tmpCost = 0;
        // Deck cost is the sum of each card's cost from xmlCard; cards costing 2, 3 and 5 show 10.
        for (int i = 0; i < DataXml.xmlAi[id].ary_card.Count; i++)
        {
            tmpCost += DataXml.xmlCard[DataXml.xmlAi[id].ary_card[i]].cost;
        }

        txt_cost.text = tmpCost.ToString();

    }

    public void SetCloseBaseCh()
    {
        gameObject.SetActive(false);
    }

    void OnMouseDown()
    {

        DataSound.PlayEffect("btn");

        down = true;

        gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 1f);

    }

    void OnMouseUp()
    {

        if (down)
        {

            main.SendMessage("SelectBaseCh", id_base);

        }

        gameObject.transform.localScale = Vector3.one;

    }

    void OnMouseExit()
    {

        // Leaving the collider clears the press, so a release elsewhere sends nothing.
        down = false;

        gameObject.transform.localScale = Vector3.one;

    }

}
