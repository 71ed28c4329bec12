using UnityEngine;
using UnityEngine.UI;
namespace SmartLocalization.Editor
{
	//This Component needs an Text component.
	[RequireComponent(typeof(Text))]
	public class LocalizedText : MonoBehaviour 
	{
		/// <summary>
		/// Assigned only in Start; OnChangeLanguage writes through it, so the subscription must
		/// stay after this lookup.
		/// </summary>
		private Text textObject;
		
		public string localizedKey = "INSERT_KEY_HERE";
		
		void Start()
		{
			// Cache the Text component
			textObject = GetComponent<Text>();
			
			LanguageManager languageManager = LanguageManager.Instance;
			
			//Changed the event to this method. This event gets called whenever the language changes.
			//We want this to update the textObject the is associated with this component.
			languageManager.OnChangeLanguage += OnChangeLanguage;
			
			//Now run the method once to update the textObject.
			OnChangeLanguage(languageManager);
		}
		
		/// <summary>
		/// Checks HasInstance rather than calling Instance, so teardown only touches a manager that
		/// already exists.
		/// </summary>
		void OnDestroy()
		{
			//Unsubcribe from the language changed event.
			if(LanguageManager.HasInstance)
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}	
		//On Language changed.
		void OnChangeLanguage(LanguageManager languageManager)
		{
			//We get the value of the key that is saved in localizedKey and put it in the textObject.
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
	}		
}
