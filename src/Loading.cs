using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	public GameObject obj1;
	private tk2dTextMesh txt_load;
	// Use this for initialization
	IEnumerator Start () {
		txt_load = obj1.GetComponent<tk2dTextMesh> ();
		AsyncOperation async = Application.LoadLevelAsync (API.sceneName);
		while (!async.isDone) {
			// progress runs from 0 to 1, so 0.451 is shown as 46%; Unity stops reporting at about
			// 0.9 until activation, so 100% may never be shown.
			txt_load.text = "Loading...: " + Mathf.CeilToInt (async.progress * 100) + "%";
			txt_load.Commit();
			yield return 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
