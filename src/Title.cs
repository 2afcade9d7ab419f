/*
 * Title screen: sets the localization language in Awake, before Start, and opens a quit
 * confirmation dialog when Escape is pressed. After loading ends, it shows an ad if one is ready
 * and otherwise loads the "game" scene.
 */
using UnityEngine;
using UnionAssets.FLE;

[System.Serializable]
public class Title : MonoBehaviour
{
	public GameObject gstartobj;
	public GameObject gnoticeobj;
	public GameObject gloadingobj;
	AndroidDialog gdialog;

	public virtual void Awake()
	{
		setuplanguage();
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Ignores repeated Escape while a dialog is open; gdialog is cleared only when the
			// player answers NO, while YES quits.
			if (gdialog)
			{
				return;
			}
			gdialog = AndroidDialog.Create(Localization.Get("quit"), Localization.Get("quitmsg"));
			gdialog.addEventListener("complete", ondialogquit);
		}
	}

	public virtual void ondialogquit( CEvent e)
	{
		( e.dispatcher as AndroidDialog).removeEventListener("complete", ondialogquit);
		AndroidDialogResult result = ((AndroidDialogResult)(e.data));
		switch (result)
		{
			case AndroidDialogResult.YES:
			{
				Application.Quit();
				break;
			}
			case AndroidDialogResult.NO:
			{
				gdialog = null;
				break;
			}
		}
	}

	public virtual void onloadingend()
	{
		// When an ad is ready, this method only shows it and does not load the scene.
		if ((GetComponent(typeof(Admob)) as Admob).gisadsready)
		{
			(GetComponent(typeof(Admob)) as Admob).showads();
		}
		else
		{
			Application.LoadLevel("game");
		}
	}

	public virtual void setuplanguage()
	{
		// Stored code 0 means unset and is resolved from the system language on first run; after
		// that, 1 selects Korean and any other code English.
		int prevlanguage = PlayerPrefs.GetInt("language", 0);
		if (prevlanguage == 0)
		{
			if (Application.systemLanguage == SystemLanguage.Korean)
			{
				Localization.language = "Korea";
				PlayerPrefs.SetInt("language", 1);
			}
			else
			{
				Localization.language = "English";
				PlayerPrefs.SetInt("language", 2);
			}
		}
		else
		{
			if (prevlanguage == 1)
			{
				Localization.language = "Korea";
			}
			else
			{
				Localization.language = "English";
			}
		}
	}
}
