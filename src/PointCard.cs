using UnityEngine;

public class PointCard : MonoBehaviour {

	/// <summary>
	/// True when the slot holds no card and can take a draw.
	/// </summary>
	public bool blank;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
