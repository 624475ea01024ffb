// Stand-in for the Firebase Analytics plugin (Firebase.Analytics): there is no network here, so each event is written as a line.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            Debug.Log("event: " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("event: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
