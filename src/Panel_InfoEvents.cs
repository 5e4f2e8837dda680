/*
 * Fades an info panel in and out, picks its label and button variants by the device's system
 * language, and shows an ad banner while the panel is open. OnEnable caches the panel control and
 * switches each text and button between its Japanese and default variant. ClickInfo toggles the
 * panel: opening creates a banner and starts the fade-in, closing destroys the banner and starts
 * the fade-out. The busy and isVisible fields are shared between ClickInfo and the two coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Panel_InfoEvents : MonoBehaviour {
	
	public bool busy = false;
	
	public bool isVisible = false;
	
	public GameObject PanelInfo;
	
	private dfPanel panelInfo;
	
	private GoogleMobileAdBanner banner;
	
	public GameObject TextLabel;
	
	public GameObject TextLabel_JP;
	
	public GameObject TextLabel_BSM;
	
	public GameObject TextLabel_BSM_EN;
	
	public GameObject TextLabel_Review_title;
	
	public GameObject TextLabel_Review_title_JP;
	
	public GameObject TextLabel_Review_body;
	
	public GameObject TextLabel_Review_body_JP;
	
	public GameObject Button_Rate;
	
	public GameObject Button_Rate_JP;
	
	public GameObject Button_Cancel;
	
	public GameObject Button_Cancel_JP;
	
	// Use this for initialization
	
	void Start () {
		
		// The ad plugin is initialised here, before any click can create a banner in ClickInfo.
		GoogleMobileAd.Init();
		
	}

	void OnEnable()
	{
		
		Debug.Log("OnEnable");
		
		// Cached here so ShowMenu and HideMenu can animate the panel.
		panelInfo = PanelInfo.GetComponent<dfPanel>();
		
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			TextLabel.SetActiveRecursively(false);
			TextLabel_JP.SetActiveRecursively(true);
			
			TextLabel_Review_title.SetActiveRecursively(false);
			TextLabel_Review_title_JP.SetActiveRecursively(true);
			
			TextLabel_Review_body.SetActiveRecursively(false);
			TextLabel_Review_body_JP.SetActiveRecursively(true);
			
			Button_Rate.SetActiveRecursively(false);
			Button_Rate_JP.SetActiveRecursively(true);
			
			Button_Cancel.SetActiveRecursively(false);
			Button_Cancel_JP.SetActiveRecursively(true);
		}
		else
		{
			TextLabel.SetActiveRecursively(true);
			TextLabel_JP.SetActiveRecursively(false);
			
			TextLabel_Review_title.SetActiveRecursively(true);
			TextLabel_Review_title_JP.SetActiveRecursively(false);
			
			TextLabel_Review_body.SetActiveRecursively(true);
			TextLabel_Review_body_JP.SetActiveRecursively(false);
			
			Button_Rate.SetActiveRecursively(true);
			Button_Rate_JP.SetActiveRecursively(false);
			
			Button_Cancel.SetActiveRecursively(true);
			Button_Cancel_JP.SetActiveRecursively(false);
		}
		
		// The BSM label has its own language list, wider than the Japanese-only switch above; any
		// other language gets the English variant.
		if(Application.systemLanguage == SystemLanguage.Japanese ||
			Application.systemLanguage == SystemLanguage.Korean ||
		Application.systemLanguage == SystemLanguage.Spanish ||
		Application.systemLanguage == SystemLanguage.French ||
		Application.systemLanguage == SystemLanguage.German ||
		Application.systemLanguage == SystemLanguage.Russian ||
		Application.systemLanguage == SystemLanguage.Portuguese ||
		Application.systemLanguage == SystemLanguage.Italian)
		{
			TextLabel_BSM.SetActiveRecursively(true);
			TextLabel_BSM_EN.SetActiveRecursively(false);
		}
		else
		{
			TextLabel_BSM.SetActiveRecursively(false);
			TextLabel_BSM_EN.SetActiveRecursively(true);
		}
	
	}
	
	// Called when the GUIButton is clicked
	void ClickInfo()
	{
		// While a fade is running, busy is true and the click is ignored, so a fade is never cut
		// off half way.
		if (busy)
			return;
		
		// Stop any existing coroutines
		StopAllCoroutines();
		
		// If menu is currently hidden
		if (!isVisible)
		{
			if(banner == null)
			{
				// The banner is created only when none exists and is hidden until loaded;
				// OnBannerLoadedAction then shows it.
				banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerLeft, GADBannerSize.SMART_BANNER);
				banner.OnLoadedAction += OnBannerLoadedAction; // event
				banner.ShowOnLoad = false;
			}
			
			ShowMenu();
		
		}
		else
		{
			// A banner is created on every open, so it is destroyed here and the field cleared
			// before the panel fades out.
			GoogleMobileAd.DestroyBanner(banner.id);
			banner = null;
			
			HideMenu();

		}
		
	}
	
	void OnBannerLoadedAction(GoogleMobileAdBanner banner)
	{
		// The handler unsubscribes itself, so Show runs once for each load of this banner.
		banner.OnLoadedAction -= OnBannerLoadedAction;
		banner.Show();
	}
	
	
	void ShowMenu()
	{
		StartCoroutine(showMenu(panelInfo));
	}
	
	
	void HideMenu()
	{
		StartCoroutine(hideMenu(panelInfo));
	}
	
	// Performs the animation of the menu opening
	private IEnumerator showMenu(dfControl menu)
	{
		isVisible = true;
		busy = true;
		
		menu.IsVisible = true;
		var opacity = new dfAnimatedFloat(0, 1, 0.15f);
		// The loop stops at 0.95 rather than exactly 1, and the line after it sets full opacity;
		// the fade takes about 0.15 seconds.
		while( opacity < 1-0.05f) 
		{
			menu.Opacity = opacity;
			yield return null;
		}
		
		menu.Opacity = 1;			
		
		busy = false;
		isVisible = true;
	}

	// Performs the animation of the menu closing
	private IEnumerator hideMenu(dfControl menu)
	{
		busy = true;
		isVisible = false;
		
		// An already hidden panel only has its opacity set to 0, with no animation.
		if (menu.IsVisible)
		{
			
			var opacity = new dfAnimatedFloat(1, 0, 0.15f);
			while( opacity > 0+0.05f) 
			{
				menu.Opacity = opacity;
				yield return null;
			}
			
			menu.Opacity = 0;	
			menu.IsVisible = false;
							
			busy = false;
		}
		else
		{
			menu.Opacity = 0;
			busy = false;
		}
		
	}
	
}
