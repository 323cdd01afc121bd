/*
 * Waits two seconds, sets the Unlock pref when isPaid, loads XPSettings.CurrentLevelToLoad
 * asynchronously and destroys itself, while OnGUI draws load progress as a white bar.
 */
using System.Collections;
using UnityEngine;

public class XPLoader : MonoBehaviour
{


	AsyncOperation m_loader;

	Texture2D m_whiteTexture;
	static int timesLoaded;
	public bool isPaid;
	void Awake () {
		m_whiteTexture = new Texture2D(1,1);
		m_whiteTexture.wrapMode = TextureWrapMode.Repeat;
		m_whiteTexture.SetPixel( 0, 0, Color.white );
		m_whiteTexture.Apply();

	}

	
	void Start()
	{

		StartCoroutine( LoadMainMenu() );
	}


	IEnumerator LoadMainMenu()
	{
		yield return new WaitForSeconds(2);
		
		if ( isPaid)
		{
		
			PlayerPrefs.SetInt( "Unlock" , 1 );
		}
		 m_loader = Application.LoadLevelAsync( XPSettings.CurrentLevelToLoad );
		yield return m_loader;
		Destroy( gameObject );
	}

	void OnGUI()
	{
		if ( m_loader != null )
		{
			GUI.color = Color.white;
			// The width scales with progress from 0 to 1, and the bar's top sits one eightieth of
			// the screen height above the bottom edge.
			GUI.DrawTexture( new Rect( 0, Screen.height - Screen.height / 80, Screen.width*m_loader.progress, Screen.height ), m_whiteTexture );
		}
	}
}
