// Stand-in for the Flurry analytics plug-in (Analytics): no analytics service; Flurry logs what it is given.
using UnityEngine;

namespace Analytics
{
    public enum LogLevel
    {
        All
    }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
        void LogEvent(string eventName);
    }

    /// <summary>Instance makes the one instance of T on first use.</summary>
    public class MonoSingleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance => instance ??= new T();
    }

    public class Flurry : IAnalytics
    {
        public void SetLogLevel(LogLevel level) => Debug.Log("Flurry log level " + level);

        public void StartSession(string iosApiKey, string androidApiKey) => Debug.Log("Flurry session started");

        public void LogEvent(string eventName) => Debug.Log("Flurry event" + eventName);
    }
}
