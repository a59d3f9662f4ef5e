using System;
using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    /// <summary>
    /// Add to your Text object to localize its text component
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text textObject;

        ///<summary>
        /// Set to your desired localized Key
        ///</summary>
        public String localizedKey = "INSERT_KEY_HERE";

        /// <summary>
        /// Sets up the text object and subscribes to language change event.
        /// </summary>
        void Start()
        {
            // Cached before subscribing, because the handler writes to it immediately.
            textObject = GetComponent<Text>();
			 
            LanguageManager languageManager = LanguageManager.Instance;

            languageManager.OnChangeLanguage += OnChangeLanguage;

            // Applies the current language now instead of waiting for the next change event.
            OnChangeLanguage(languageManager);
        }

        /// <summary>
        /// Removes subscription from languageManager events to avoid future errors.
        /// </summary>
        void OnDestroy()
        {
            // Checks HasInstance so teardown does not go through Instance when no manager exists.
            if (LanguageManager.HasInstance)
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }

        /// <summary>
        /// Event Function on language change update localized text object.
        /// </summary>
        /// <param name="languageManager"></param>
        void OnChangeLanguage(LanguageManager languageManager)
        {
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }

    }
}
