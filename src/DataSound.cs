/*
 * Plays effect and background clips by string id through a DataSound component in the scene, which
 * callers reach by static methods. Init pairs the inspector arrays by index into two dictionaries
 * and must run before any play call. Each play call is skipped while API.muteSound is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataSound : MonoBehaviour {
	public AudioClip[] effectSound;
	public string[] idEffectSound;
	public AudioClip[] backgroundSound;
	public string[] idBackgroundSound;
	public AudioSource audioBackground;
	public AudioSource audioEffect;
	private Dictionary<string,AudioClip> dataEffect=new Dictionary<string, AudioClip>();
	private Dictionary<string,AudioClip> dataBackground=new Dictionary<string, AudioClip>();
	protected static bool _canInit;

	protected static DataSound _instance = null;
	public static void Init(){
		getInstance()._Init ();	
	}
	public static void PlayEffect(string n){
		getInstance()._PlayEffect(n);
	}
	public static void PlayBackground(string n){
		getInstance()._PlayBackground(n);
	}
	public static void StopBackground(){
		getInstance()._StopBackground();
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void _Init(){
		int i = 0;
		for (;i < effectSound.Length; i++) {
			// Each clip takes the id at the same index, so the id array needs at least as many
			// entries as the clip array. A repeated id, or a second call to Init, makes Add throw.
			dataEffect.Add(idEffectSound[i],effectSound[i]);
		}
		for (i=0;i < backgroundSound.Length; i++) {
			dataBackground.Add (idBackgroundSound [i], backgroundSound [i]);
		}
	}
	protected void _PlayEffect(string n){
		if (!API.muteSound) {
			// An id that Init did not register throws here.
			audioEffect.clip = dataEffect [n];
			audioEffect.Play ();
		}
	}
	protected void _PlayBackground(string n){
		if (!API.muteSound) {
			audioBackground.clip=dataBackground [n];
			audioBackground.Play();
		}
	}
	protected void _StopBackground(){
		// Stopping does not check the mute flag.
		audioBackground.Stop ();
	}
	protected static DataSound getInstance()
	{
		if (_instance == null)
		{
			_canInit = true;
			// Finds the first active DataSound in the loaded scenes and caches it for later calls.
			_instance = (DataSound)FindObjectOfType(typeof(DataSound));
			_canInit = false;
		}
		return _instance;
	}
}
