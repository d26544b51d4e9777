// Stand-in for the Firebase Analytics SDK (an analytics service, not rebuilt): nothing is sent;
// each call prints one line with its values.
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public static class FirebaseApp
    {
        /// <summary>
        /// This always returns Available, whereas the real SDK reports the device's actual
        /// dependency state.
        /// </summary>
        public static DependencyStatus CheckDependencies() { return DependencyStatus.Available; }
        public static Task<DependencyStatus> FixDependenciesAsync() { return Task.FromResult(CheckDependencies()); }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly object value;
        Parameter(string name, object value) { this.name = name; this.value = value; }
        public Parameter(string name, long value) : this(name, (object)value) { }
        public Parameter(string name, double value) : this(name, (object)value) { }
        public Parameter(string name, string value) : this(name, (object)value) { }

        public override string ToString()
        {
            return name + "=" + (value is double ? ((double)value).ToString("G7", CultureInfo.InvariantCulture) : value);
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";
        public const string EventJoinGroup = "join_group";
        public const string EventLevelUp = "level_up";
        public const string ParameterScore = "score";
        public const string ParameterGroupId = "group_id";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";
        public const string UserPropertySignUpMethod = "sign_up_method";

        /// <summary>
        /// This starts false, so LogEvent prints nothing until collection is enabled, whereas
        /// Firebase Analytics collects by default.
        /// </summary>
        static bool collecting;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            collecting = enabled;
            Console.WriteLine("analytics: collection " + (enabled ? "enabled" : "disabled"));
        }

        public static void SetUserProperty(string name, string property) { Console.WriteLine("analytics: user property " + name + "=" + property); }
        public static void SetUserId(string userId) { Console.WriteLine("analytics: user id " + userId); }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            if (collecting) Console.WriteLine(string.Join(" ", new[] { "analytics: " + name }.Concat(parameters.Select(p => p.ToString()))));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, double parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
        public static void LogEvent(string name, string parameterName, string parameterValue) { LogEvent(name, new Parameter(parameterName, parameterValue)); }
    }
}
