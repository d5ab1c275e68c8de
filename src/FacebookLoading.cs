/*
 * Startup step that probes the network, optionally logs into Facebook, and then loads the next
 * scene. The web request finishing without error is the only thing that sets ThereIsConnection;
 * OnStart logs in only when connected and Facebook is allowed, and every other path loads the next
 * scene directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FacebookLoading : MonoBehaviour
{
    [SerializeField]
    private string m_nextScene = "loading";
    
    public string NextScene
    {
        get { return m_nextScene; }
    }
    
    public bool ThereIsConnection { get; private set; }
        
    public void Awake()
    {
        ThereIsConnection = false;
    }
    
    public IEnumerator Start()
    {
        var www = new WWW("http://studio.example/leaderboards/get_records.php");
        yield return www;

        if (string.IsNullOrEmpty(www.error)) ThereIsConnection = true;
        
        OnStart();
    }
    
    public void OnStart()
    {
        if (ThereIsConnection == true)
        {
            if (FacebookConnector.IsFacebookAllowed == true)
            {
                FacebookConnector.InitAndLogin(OnLoginFinish);
            }
            else
            {
                LoadNextScene();
            }
        }
        else
        {
            LoadNextScene();    
        }
    }
    
    /// <summary>
    /// Ignores the result, so a failed login still moves on to the next scene.
    /// </summary>
    private void OnLoginFinish(FBResult result)
    {
        LoadNextScene();
    }
    
    public void LoadNextScene()
    {
        Application.LoadLevel(NextScene);
    }
}
