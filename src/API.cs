using System;
using UnityEngine;

#if !UNITY_IPHONE
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
	public MonoPInvokeCallbackAttribute(System.Type type) {}
}
#endif

public class API {

	protected string _sceneName = "Home";

	public API() {
		_sceneName = "Home";
        
		_idChalenge = "boss7_1";

		_muteSound = false;
	}

	// Sigleton
	protected static API _instance = null;
	
	
	
	protected void _setScene(string nameScene) {
		_sceneName = nameScene;
        Application.LoadLevelAsync("Loading");
	}

	public static void setScene(string nameScene) {
		getInstance()._setScene(nameScene);
	}


	public static string sceneName
	{
		get {
		return getInstance()._sceneName;
		}
		set { 
			getInstance()._sceneName = value; 
		}
	}



	public static bool muteSound
	{
		get { return getInstance()._muteSound; }
		set { getInstance()._muteSound = value; }
	}

	public static string idChalenge
	{
		get { return getInstance()._idChalenge; }
		set { getInstance()._idChalenge = value; }
	}

	protected string _idChalenge;
	protected bool _muteSound;
	
	protected static bool _canInit = false;
	protected static API getInstance() {
		if (_instance == null) {
			// Initialize as a Singleton
			_canInit = true;
			_instance = new API();
			_canInit = false;
		}

		return _instance;
	}

}// Class
