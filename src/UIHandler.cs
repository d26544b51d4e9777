/*
 * Sends analytics through Firebase once its dependencies are available. Start checks them and, if
 * they are missing, tries an asynchronous fix and checks again. When they become available,
 * collection is enabled and the user properties are set first, then five fixed sample events are
 * logged in order.
 */
using Firebase;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIHandler : MonoBehaviour {
  public GUISkin fb_GUISkin;
  private const int kMaxLogSize = 16382;
  Vector2 controlsScrollViewVector = Vector2.zero;
  Vector2 scrollViewVector = Vector2.zero;
  bool UIEnabled = true;
  string logText = "";
  Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;

  // When the app starts, check to make sure that we have
  // the required dependencies to use Firebase, and if not,
  // add them if possible.
  void Start() {
    dependencyStatus = FirebaseApp.CheckDependencies();
    if (dependencyStatus != Firebase.DependencyStatus.Available) {
      // The continuation runs when the asynchronous fix finishes, not during Start. If the
      // dependencies are still unavailable at that point, nothing is initialized or logged.
      FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus == Firebase.DependencyStatus.Available) {
          InitializeFirebase();
          AnalyticsLogin();
          AnalyticsProgress();
          AnalyticsScore();
          AnalyticsGroupJoin();
          AnalyticsLevelUp();
        }
      });
    } else {
      InitializeFirebase();
      AnalyticsLogin();
      AnalyticsProgress();
      AnalyticsScore();
      AnalyticsGroupJoin();
      AnalyticsLevelUp();
    }
  }

  // Enable analytics collection and set the user properties.
  void InitializeFirebase() {
    FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
    // Every install reports this same fixed user id.
    FirebaseAnalytics.SetUserId("EXAMPLE_USER_ID");
  }

  void OnDestroy() {
  }

  // Sample event: AnalyticsLogin
  public void AnalyticsLogin() {
    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
  }

  // Sample event: AnalyticsProgress
  public void AnalyticsProgress() {
    // Custom "progress" event with one float parameter "percent"; 0.4 is a fixed value, not one
    // taken from play.
    FirebaseAnalytics.LogEvent("progress", "percent", 0.4f);
  }

  // Sample event: AnalyticsScore
  public void AnalyticsScore() {
    DebugLog("Logging a post-score event.");
    // Score is the constant 42, passed under the standard score parameter name.
    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore, FirebaseAnalytics.ParameterScore, 42);
  }

  // Sample event: AnalyticsGroupJoin
  public void AnalyticsGroupJoin() {
    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup, FirebaseAnalytics.ParameterGroupId, "spoon_welders");
  }

  // Sample event: AnalyticsLevelUp
  public void AnalyticsLevelUp() {
    // The array sends all three parameters in one event; the L suffix makes the level a long.
    FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, new Parameter[] {
      new Parameter(FirebaseAnalytics.ParameterLevel, 5L),
      new Parameter(FirebaseAnalytics.ParameterCharacter, "mrspoon"),
      new Parameter("hit_accuracy", 3.14f)
    });
  }
    public void DebugLog(string s) {
    }

  /// <summary>
  /// These two methods are the only writers of UIEnabled.
  /// </summary>
  void DisableUI() {
    UIEnabled = false;
  }

  void EnableUI() {
    UIEnabled = true;
  }

  void GUIDisplayLog() {
  }

  void GUIDisplayControls() {
  }

  void OnGUI() {
  }
}
