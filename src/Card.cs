/*
 * Holds one card's stats and drives its on-screen view. SetCard copies a card id's data from
 * DataXml.xmlCard into fields, sprites and texts; Init also marks it active and stores a slot
 * index and PointCard. The Move methods animate with iTween and, on arrival, forward
 * ReturnComplete, Attack or StandByFight to main, while Hit shakes the card and asks main for
 * CheckOver a second later. Mouse input works only while ready is true and sends the card itself
 * to main through SelectCard.
 */
using UnityEngine;
using System.Collections.Generic;

public class Card : MonoBehaviour
{

    public GameObject main;

    public tk2dSprite sp_box1;

    public tk2dSprite sp_box2;

    public tk2dSprite sp_pic;

    public tk2dTextMesh txt_cost;

    public tk2dTextMesh txt_name;

    public tk2dTextMesh txt_dmg;

    public List<tk2dSprite> list_star = new List<tk2dSprite>();

    public string indexCard = string.Empty;

    public string idCard = string.Empty;

    public string nameCard = string.Empty;

    public string typeCard = string.Empty;

    public bool activeCard = false;

    /// <summary>
    /// Gates all mouse handling below.
    /// </summary>
    public bool ready = false;

    public PointCard pointCard;

    public int levelCard = 0;

    public int costCard = 0;

    public int dmgCard = 0;

    bool down = false;

    // Use this for initialization
    void Start()
    {



    }

    // Update is called once per frame
    void Update()
    {



    }

    public void Init(string index, string id, PointCard c)
    {

        activeCard = true;

        pointCard = c;

        indexCard = index;

        SetCard(id);

    }

    public void SetCard(string id)
    {

        idCard = DataXml.xmlCard[id].id;

        nameCard = DataXml.xmlCard[id].name;

        typeCard = DataXml.xmlCard[id].type;

        levelCard = DataXml.xmlCard[id].level;

        costCard = DataXml.xmlCard[id].cost;

        dmgCard = DataXml.xmlCard[id].damage;

        sp_pic.spriteId = sp_pic.GetSpriteIdByName(DataXml.xmlCard[id].pic);

        // Frame sprites are named from the type: type X uses "boxX_1" and "boxX_2".
        sp_box1.spriteId = sp_box1.GetSpriteIdByName("box" + typeCard + "_1");

        sp_box2.spriteId = sp_box2.GetSpriteIdByName("box" + typeCard + "_2");

        txt_name.text = nameCard;

        txt_cost.text = costCard.ToString();

        txt_dmg.text = dmgCard.ToString();

        // Shows as many stars as the level, capped by the list: level 3 with five stars lights the
        // first three.
        for (int i = 0; i < list_star.Count; i++)
        {

            if (i < levelCard)
            {

                list_star[i].gameObject.SetActive(true);

            }
            else
            {

                list_star[i].gameObject.SetActive(false);

            }

        }

    }

    public void MoveTo(Vector3 p)
    {

        iTween.MoveTo(gameObject, iTween.Hash("position", p, "time", 0.5f));

    }

    public void MoveReturn(Vector3 p)
    {

        // 0.45 is the resting scale that the mouse handlers also restore.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.45f, 0.45f, 1f), "time", 0.4f));

        // oncompletetarget makes iTween call ReturnComplete on this card, which relays it to main.
        iTween.MoveTo(gameObject, iTween.Hash("position", p, "time", .5f, "oncomplete", "ReturnComplete", "oncompletetarget", gameObject));

    }

    void ReturnComplete()
    {

        main.SendMessage("ReturnComplete");

    }

    public void MoveAttack(Vector3 p)
    {

        iTween.MoveTo(gameObject, iTween.Hash("position", p, "time", 0.2f, "oncomplete", "Attack", "oncompletetarget", gameObject));

    }

    void Attack()
    {

        main.SendMessage("Attack");

    }

    public void Hit()
    {

        DataSound.PlayEffect("hit");

        iTween.ShakeScale(gameObject, new Vector3(1.2f, 1.2f, 1), 0.5f);

        // The 1 s delay lets the 0.5 s shake finish before main checks the result.
        Invoke("DestroyCard", 1f);

    }

    void DestroyCard()
    {

        main.SendMessage("CheckOver");

    }
    public void MoveStandByFight(Vector3 p)
    {

        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.7f, 0.7f, 1f), "time", 0.4f));

        iTween.MoveTo(gameObject, iTween.Hash("position", p, "time", 0.5f, "oncomplete", "StandByFight", "oncompletetarget", gameObject));

    }

    void StandByFight()
    {

        main.SendMessage("StandByFight");

    }

    void OnMouseDown()
    {

        if (ready)
        {

            DataSound.PlayEffect("btn");

            down = true;

            // Pressing shrinks to 0.4 from the resting 0.45, not to the 0.9 other buttons use.
            gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 1f);

        }

    }

    void OnMouseUp()
    {

        if (down && ready)
        {

            DataSound.PlayEffect("open");

            // Passes this Card so main can read its fields.
            main.SendMessage("SelectCard", this);

            gameObject.transform.localScale = new Vector3(0.45f, 0.45f, 1f);

        }

    }

    void OnMouseExit()
    {

        if (ready)
        {
            down = false;

            gameObject.transform.localScale = new Vector3(0.45f, 0.45f, 1f);
        }

    }

}
