/*
 * Main menu buttons: scene loads, external pages and Facebook actions gated by a connectivity
 * probe run in Start, and exit. ThereIsConnection stays false until the probe completes without
 * error, so those buttons show the no-internet message until then.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using System.Collections;


public class MainMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject m_noInternetConnectionMessage;
    
    private bool ThereIsConnection { get; set; }
    
    public GameObject NoInternetMessage { get { return m_noInternetConnectionMessage; } }
    
    public void Awake()
    {
        ThereIsConnection = false;
    }
    
    public IEnumerator Start()
    {
        var www = new WWW("http://studio.example/leaderboards/get_records.php");
        yield return www;
        if (string.IsNullOrEmpty(www.error)) ThereIsConnection = true;
    }
    
    public void OnGUI()
    {
    }
    
    public void Play()
    {
        Application.LoadLevel("main");
    }
    
    public void OpenHighScores()
    {
        Application.LoadLevel("high_scores");
    }
    
    public void OpenMoreGames()
    {
        if (ThereIsConnection == true)
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
        }
        else
        {
            ShowNoInternetConnectionMessage();
        }
    }
    
    public void OpenSite()
    {
        if (ThereIsConnection == true)
        {
            Application.OpenURL("http://studio.example/?page_id=25");
        }
        else
        {
            ShowNoInternetConnectionMessage();
        }
    }
    
    public void ConnectFacebook()
    {
        // Not allowed or not logged in leads to a login attempt; otherwise the friend selector of
        // the FriendsScreen component on this GameObject opens. Both need a connection.
        if((FacebookConnector.IsFacebookAllowed == false) || FB.IsLoggedIn == false)
        {
            if (ThereIsConnection == true)
            {
                FacebookConnector.InitAndLoginUnsafe(OnLoginFinish);
            }
            else
            {
                ShowNoInternetConnectionMessage();        
            }
        }
        else
        {
            if (ThereIsConnection == true)
            {
                GetComponent<FriendsScreen>().CallAppRequestAsFriendSelector();                
            }
            else
            {
                ShowNoInternetConnectionMessage();
            }
        }
    }
    
    private void OnLoginFinish(FBResult result)
    {
        // Success is detected by searching the raw response text for the logged-in flag; unlike
        // the high scores screen, nothing is redrawn afterwards.
        if (result.Text.Contains("\"is_logged_in\":true"))
        {
            FacebookConnector.IsFacebookAllowed = true;
        }
        else
        {
            UnityEngine.Debug.Log("login fail");    
        }
    }
    
    public void ShowNoInternetConnectionMessage()
    {
        NoInternetMessage.SetActive(true);
    }
    
    public void Exit()
    {
        // Kills the process through the operating system, so no further Unity callbacks run.
        Process.GetCurrentProcess().Kill(); 
    }
}
