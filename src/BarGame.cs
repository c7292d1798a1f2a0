using UnityEngine;

/// <summary>
/// Each setter shows the raw integer as plain text, with no formatting or bounds.
/// </summary>
public class BarGame : MonoBehaviour
{

    public tk2dTextMesh txt_card;

    public tk2dTextMesh txt_cost;

    public tk2dTextMesh txt_hand;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetCard(int n)
    {
        txt_card.text = n.ToString();
    }

    public void SetCost(int n)
    {
        txt_cost.text = n.ToString();
    }

    public void SetHand(int n)
    {
        txt_hand.text = n.ToString();
    }

}
