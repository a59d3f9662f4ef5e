/*
 * Lazily creates one shared instance of each derived type T when Instance is first read, and calls
 * its Initialize hook once before returning it.
 */
namespace Marathon
{
    public class Singleton<T> where T : Singleton<T>, new()
    {
        private static T _Instance;

        public Singleton()
        {
        }

        public static T Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new T();

                    // Runs after the derived constructor has finished, so overrides can use fully
                    // constructed state.
                    _Instance.Initialize();
                }

                return _Instance;
            }
        }

        protected virtual void Initialize()
        {

        }
    }
}
