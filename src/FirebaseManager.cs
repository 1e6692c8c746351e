/*
 * Reports gameplay and menu events to Firebase Analytics through one instance reached via the
 * static FM field. Awake publishes that instance. Start then checks that Firebase dependencies are
 * available and repairs them asynchronously when they are not. Only after that does it enable
 * collection and set user properties. The public methods each log one event: a failure logs a
 * post-score event with the current score, and the others log a join-group event tagged by a
 * content-type string.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using UnityEngine.UI;

public class FirebaseManager : MonoBehaviour
{
    


    /// <summary>
    /// Set in Awake, so with several instances the last one to wake is the one callers reach.
    /// </summary>
    public static FirebaseManager FM;

    /// <summary>
    /// Holds UnavailableOther until Start replaces it with a real check result.
    /// </summary>
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    void Awake ()
    {
        FM = this;
    }
    void Start()
    {
        dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
        if (dependencyStatus != Firebase.DependencyStatus.Available)
        {
            // After the async repair, dependencies are checked again, and initialization runs only
            // if that second check reports Available.
            Firebase.FirebaseApp.FixDependenciesAsync().ContinueWith(task => {
                dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
                if (dependencyStatus == Firebase.DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
        }
    }
    void InitializeFirebase()
    {
        // Turns collection on and sets the same fixed sign-up method and user ID for every player.
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
        FirebaseAnalytics.SetUserId("Hyper IOS User");
    }
    
    void OnDestroy()
    {

    }

    public void UserFailed()
    {
        // The score is read from GameData.GD when the event is logged, so the value sent is
        // whatever it holds at the moment of the call.
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventPostScore,
          new Parameter(FirebaseAnalytics.ParameterContentType, "User Failed"),
          new Parameter(FirebaseAnalytics.ParameterScore, GameData.GD.currentScore));
    }

    public void UserPayedForContinue()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
          FirebaseAnalytics.ParameterContentType, "User Payed For Continue");
    }
    public void UserWatchedAdForContinue()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Watched Ad For Continue");
    }
    public void UserWatchedAdForDoubleCoin()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Watched Ad For Double Coin");
    }
    public void UserPressedRetryButton()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Pressed Retry Button");
    }
    public void UserPressedSuccessMenuButton()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Pressed Success Menu Button");
    }
    public void UserPressedPauseMenuButton()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Pressed Pause Menu Button");
    }
    public void UserOpenedStorePage()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Opened Store Page");
    }
    public void UserOpenedSettingsPage()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Opened Settings Page");
    }
    /// <summary>
    /// itemID itself is sent as the content-type value; UserEquipedAnItem sends the same event with
    /// the same parameter.
    /// </summary>
    public void UserBoughtAnItem(string itemID)
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, itemID);
    }
    public void UserEquipedAnItem(string itemID)
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, itemID);
    }
    public void UserIsPlaying()
    {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinGroup,
         FirebaseAnalytics.ParameterContentType, "User Is Playing");
    }
}
