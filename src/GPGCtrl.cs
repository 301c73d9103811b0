/*
 * Activates the Google Play Games platform with debug logging when the scene starts. SignIn then
 * requests authentication, and the callback receives whether it succeeded.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGCtrl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }
    public void SignIn()
    {
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            if (success)
            {
                // success
            }
            else
            {
                // fail
            }
        });
    }
}
