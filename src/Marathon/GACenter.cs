using UnityEngine;


namespace Marathon {
	public class GACenter : Singleton<GACenter> {
		private GoogleAnalyticsV3 gav3;
		// Use this for initialization
		public GACenter (){

		}
		protected override void Initialize()
		{
			base.Initialize ();

			// Built from the "Gav3" resource.
			gav3 = Util.CreateInResource ("Gav3").GetComponent<GoogleAnalyticsV3> ();

			// Passing a component keeps its whole GameObject alive across scene loads.
			GameObject.DontDestroyOnLoad (gav3);

		}

		public void StartSession(){
			gav3.StartSession ();
		}

		/// <summary>
		/// Both methods need Initialize to have run, since gav3 is set there.
		/// </summary>
		public void LogEvent(string category, string action){
			gav3.LogEvent (new EventHitBuilder().SetEventCategory(category).SetEventAction(action));
		}

		public void LogEventValue(string category, string action, long value){
			gav3.LogEvent (new EventHitBuilder().SetEventCategory(category).SetEventAction(action).SetEventValue(value));
		}


		public string GetBundleVersion(){
			return gav3.bundleVersion;
		}

	}
}
