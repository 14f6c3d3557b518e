using UnityEngine;

namespace Core.Utilities
{
    /// <summary>
    /// A component of which the scene has one, reachable through instance
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T instance { get; protected set; }

        protected virtual void Awake()
        {
            instance = (T)this;
        }
    }
}
