// Stand-in for Firebase and its analytics, not their code: no service is reached. The dependencies
// are always there, and each event logged while collection is on is printed with its parameters.
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        public static Task<DependencyStatus> FixDependenciesAsync() => Task.FromResult(CheckDependencies());
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string text;
        public Parameter(string parameterName, string parameterValue) => text = parameterName + "=" + parameterValue;
        public Parameter(string parameterName, long parameterValue) => text = parameterName + "=" + parameterValue;
    }

    public static class FirebaseAnalytics
    {
        public const string EventPostScore = "post_score", EventJoinGroup = "join_group";
        public const string ParameterContentType = "content_type", ParameterScore = "score";
        public const string UserPropertySignUpMethod = "sign_up_method";

        /// <summary>
        /// Starts false, so nothing prints until collection is enabled; the real Firebase Analytics
        /// collects by default.
        /// </summary>
        static bool collecting;

        public static void SetAnalyticsCollectionEnabled(bool enabled) => collecting = enabled;
        /// <summary>
        /// Ignored here; the real SDK records the property and the user ID.
        /// </summary>
        public static void SetUserProperty(string name, string property) { }
        public static void SetUserId(string userId) { }

        public static void LogEvent(string name, string parameterName, string parameterValue)
            => LogEvent(name, new Parameter(parameterName, parameterValue));

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (collecting) Engine.Print("analytics: " + name + " " + string.Join(", ", parameters.Select(p => p.text)));
        }
    }
}
