/*
 * Drives the high scores screen: a slider moves between three panels (own records, Facebook
 * friends, world leaders), each fading in near its slider position. Start fills own records from
 * ProfileController and starts a connectivity probe; Update polls the lazily requested friends and
 * world tables and copies names, scores and avatars into labels as they arrive. The table getters
 * start their requests on first read and return null until data comes back, and OnSliderChange
 * picks each panel's mode from the connection flag and login state.
 */
using UnityEngine;
using System.Collections;

public class HighScoresController : MonoBehaviour
{
    /// <summary>
    /// Slider values in 0..1 at which each panel is fully opaque; OnSliderChange checks them in the
    /// order self, friends, world.
    /// </summary>
    [SerializeField, Range(0, 1)]
    private float m_selfScoresPosition;
    
    [SerializeField, Range(0, 1)]
    private float m_friendsScoresPosition;
    
    [SerializeField, Range(0, 1)]
    private float m_worldScoresPosition;

    [SerializeField]
    private UISlider m_scoreSwitcher;
    
    [SerializeField]
    private UILabel[] m_labelValues;
    
    [SerializeField]
    private UILabel[] m_labelDates;

    [SerializeField]
    private UIWidget m_widgetSelfRecords;
    
    [SerializeField]
    private UIWidget m_widgetFriendsRecords;
    
    [SerializeField]
    private UIWidget m_widgetWorldRecords;

    [SerializeField]
    private UISprite[] m_spritesLampLights;

    [SerializeField]
    private UILabel[] m_labelWorldRecordNames;
    
    [SerializeField]
    private UILabel[] m_labelWorldRecordValues;
    
    [SerializeField]
    private UITexture[] m_textureWorldRecordAvatars;
    
    [SerializeField]
    private UILabel[] m_labelFriendRecordNames;
    
    [SerializeField]
    private UILabel[] m_labelFriendRecordValues;
    
    [SerializeField]
    private UITexture[] m_textureFriendRecordAvatars;
    
    /// <summary>
    /// Filled by async callbacks; they stay null until the request answers.
    /// </summary>
    private WorldLeadersTable m_worldRecordsCache;
    private FacebookFriendsLeaderboard m_friendsRecordCache;

    [SerializeField]
    private GameObject m_friendsRecordsNormalMode;
    
    [SerializeField]
    private GameObject m_friendsRecordsNoInternetMode;
    
    [SerializeField]
    private GameObject m_friendsRecordsNoFacebookMode;
    
    [SerializeField]
    private GameObject m_worldRecordsNormalMode;
    
    [SerializeField]
    private GameObject m_worldRecordsNoInternetMode;
    
    [SerializeField]
    private GameObject m_worldRecordsNoFacebookMode;

    [SerializeField]
    private GameObject m_noInternetConnectionMessage;

    
    /// <summary>
    /// Distance from a panel's position within which it is visible; alpha falls linearly from 1 at
    /// the position to 0 at this distance.
    /// </summary>
    [SerializeField, Range(0, 1)]
    private float m_switchRegion = 0.1f;
    
    public float SelfScoresPosition { get { return m_selfScoresPosition; } }
    
    public float FriendsScoresPosition { get { return m_friendsScoresPosition; } }
    
    public float WorldScoresPosition { get { return m_worldScoresPosition; } }
    
    public float SwitchRegion { get { return m_switchRegion; } }
    
    /// <summary>
    /// Reciprocal of SwitchRegion set in Start, so the fade is a multiply: 0.1 gives 10. A region
    /// of 0 gives infinity, but then no distance is below it and the fade branches never run.
    /// </summary>
    public float SwitchRegionMultiplier { get; private set; }
    
    public UISlider ScoreSwitcher { get { return m_scoreSwitcher; } }
    
    public float CurrentSwitcherPos
    {
        get { return m_scoreSwitcher.value; }
    }
    
    public UILabel[] LabelValues
    {
        get { return m_labelValues; }
    }
    
    public UILabel[] LabelDates
    {
        get { return m_labelDates; }
    }
    
    public UIWidget WidgetSelfRecords
    {
        get { return m_widgetSelfRecords; }
    }
    
    public UIWidget WidgetWorldRecords
    {
        get { return m_widgetWorldRecords; }
    }

    /// <summary>
    /// Read every frame by Update, so the request flag keeps it from starting more than one
    /// coroutine; returns null while not logged in even if a table is cached, and null until
    /// InitWorldRecords stores the result.
    /// </summary>
    public WorldLeadersTable WorldRecords
    {
        get
        {
            if (FB.IsLoggedIn == true)
            {
                if (m_worldRecordsCache == null && WorldRecordsRequestStarted == false)
                {
                    StartCoroutine(WorldLeadersTable.CreateAsync(this, InitWorldRecords));
                    WorldRecordsRequestStarted = true;                    
                }
                
                return m_worldRecordsCache;
            }
            
            return null;
        }
        
        private set
        {
            m_worldRecordsCache = value;
        }
    }
    
    private bool WorldRecordsRequestStarted
    {
        get;
        set;
    }
    
    public UILabel[] WorldNames { get { return m_labelWorldRecordNames; } }
    
    public UILabel[] WorldValues { get { return m_labelWorldRecordValues; } }
    
    public UITexture[] WorldAvatars { get { return m_textureWorldRecordAvatars; } }
    
    private bool AllTexturesLoaded { get; set; }
    
    public GameObject WorldNormal { get { return m_worldRecordsNormalMode; } }
    
    public GameObject WorldNoInternet { get { return m_worldRecordsNoInternetMode; } }
    
    public GameObject WorldNoFacebook { get { return m_worldRecordsNoFacebookMode; } }
    
    public UIWidget WidgetFriendsRecords
    {
        get { return m_widgetFriendsRecords; }
    }
    
    /// <summary>
    /// Same lazy pattern as WorldRecords, but it also requires a connection, and the callback
    /// writes the cache directly.
    /// </summary>
    public FacebookFriendsLeaderboard FriendsRecordsTable
    {
        get
        {
            if (FB.IsLoggedIn == true && ThereIsConnection == true)
            {                
                if (m_friendsRecordCache == null && FriendsRecordsRequestStarted == false)
                {
                    FacebookFriendsLeaderboard.CreateAsync((table) =>
                    {
                        m_friendsRecordCache = table;
                    });
                    
                    FriendsRecordsRequestStarted = true;
                }
                
                return m_friendsRecordCache;
            }
            
            return null;
        }
    }
    
    private bool FriendsRecordsRequestStarted
    {
        get;
        set;
    }
    
    /// <summary>
    /// Friends labels are filled once, on the first frame the table is available.
    /// </summary>
    private bool FriendsRecordsAlreadyInit
    {
        get;
        set;
    }
    
    public UILabel[] FriendsNames { get { return m_labelFriendRecordNames; } }
    
    public UILabel[] FriendsValues { get { return m_labelFriendRecordValues; } }
    
    public UITexture[] FriendAvatars { get { return m_textureFriendRecordAvatars; } }
    
    public UISprite[] SpritesLampLight { get { return m_spritesLampLights; } }
    
    public GameObject FriendsNormal { get { return m_friendsRecordsNormalMode; } }
    
    public GameObject FriendsNoInternet { get { return m_friendsRecordsNoInternetMode; } }
    
    public GameObject FriendsNoFacebook { get { return m_friendsRecordsNoFacebookMode; } }

    public bool ThereIsConnection { get; private set; }
    
    public GameObject NoInternetMessage { get { return m_noInternetConnectionMessage; } }
    
    /// <summary>
    /// Connectivity probe: ThereIsConnection becomes true only when the request finishes with no
    /// error; a failed request leaves it false for the rest of the screen.
    /// </summary>
    public IEnumerator OnStart()
    {
        var www = new WWW("http://studio.example/leaderboards/get_records.php");
        yield return www;

        if (string.IsNullOrEmpty(www.error)) ThereIsConnection = true;
        
        OnStart();
    }
    
    public void Start ()
    {
        FriendsRecordsAlreadyInit = false;
        ThereIsConnection = false;
        AllTexturesLoaded = false;
        WorldRecordsRequestStarted = false;
        
        // Must be set before the slider first moves, since every fade in OnSliderChange multiplies
        // by it.
        SwitchRegionMultiplier = 1 / SwitchRegion;
        ScoreSwitcher.value = SelfScoresPosition;
        
        // Each slot i reads OwnRecords[i] and OwnRecordsDates[i], so both need at least
        // LabelValues.Length entries; a zero record leaves the slot's labels as authored. The date
        // keeps only the text before the first space, dropping any time part.
        for (int i = 0; i < LabelValues.Length; i++)
        {
            if (ProfileController.Instance.OwnRecords[i] != 0)
            {
                LabelValues[i].text = ProfileController.Instance.OwnRecords[i].ToString();
                LabelDates[i].text = ProfileController.Instance.OwnRecordsDates[i].Split(' ')[0];
            }
        }
        
        // Started last, so ThereIsConnection is false in the first frames and the connection-gated
        // branches wait for the probe.
        StartCoroutine(OnStart());
    }
    
    public void Update()
    {
        if (ThereIsConnection == true && AllTexturesLoaded == false && WorldRecords != null)
        {
            // Assumed true and cleared by any empty slot, so the loop reruns each frame until
            // every world avatar has a texture; the slot index also indexes WorldAvatars, which
            // must be at least Data.Count long.
            AllTexturesLoaded = true;
            
            for (int i = 0; i < WorldRecords.Data.Count; i++)
            {
                if (WorldRecords.Textures[i] == null)
                {
                    AllTexturesLoaded = false;
                }
                else
                {
                    WorldAvatars[i].mainTexture = WorldRecords.Textures[i];
                }
            }
        }
        
        if (FriendsRecordsTable != null && FriendsRecordsAlreadyInit == false)
        {
            // Iterates the label slots, not the table: slots beyond the friends returned show a
            // dash; e.g. 5 slots and 3 friends fill 3 and dash 2.
            for (int i = 0; i < FriendsNames.Length; i ++)
            {
                if (i < FriendsRecordsTable.scores.data.Length)
                {
                    FriendsNames[i].text = FriendsRecordsTable.scores.data[i].user.name;
                    FriendsValues[i].text = FriendsRecordsTable.scores.data[i].score.ToString();
                    // A for loop shares one variable across iterations, so the callback, which
                    // runs later, needs this copy to write the right avatar slot.
                    var i2 = i;
                    FriendsRecordsTable.scores.data[i].user.GetAvatarAsync(this, (tex) => 
                        {
                            FriendAvatars[i2].mainTexture = tex;
                        });
                }
                else
                {
                    FriendsNames[i].text = "-";
                    FriendsValues[i].text = "-";
                }
            }
            
            FriendsRecordsAlreadyInit = true; 
        }
    }
    
    public void LoadMainMenu()
    {
        Application.LoadLevel(Loader.MAIN_MENU_SCREEN_NAME);
    }
    
    /// <summary>
    /// The first panel whose position is within SwitchRegion of the slider wins and gets alpha 1 −
    /// distance × multiplier, e.g. position 0.5, slider 0.45, region 0.1 gives 1 − 0.05 × 10 = 0.5;
    /// the other two panels are set to 0.
    /// </summary>
    public void OnSliderChange()
    {
        if (Mathf.Abs(SelfScoresPosition - ScoreSwitcher.value) < SwitchRegion)
        {
            WidgetSelfRecords.alpha = 1 - Mathf.Abs(SelfScoresPosition - ScoreSwitcher.value) * SwitchRegionMultiplier;
            WidgetWorldRecords.alpha = 0;
            WidgetFriendsRecords.alpha = 0;
            
            // Lamp count follows the most common star rating, ties going to the higher rating:
            // counts three=2, two=5, one=1 light two lamps, and three=two=3 lights all three. Lit
            // lamps share the self panel's alpha.
            if (ProfileController.Instance.StarsThreeCount > 0 ||
                ProfileController.Instance.StarsTwoCount > 0 ||
                ProfileController.Instance.StarsOneCount > 0)
            {
                if (ProfileController.Instance.StarsThreeCount >=
                    ProfileController.Instance.StarsTwoCount &&
                    ProfileController.Instance.StarsThreeCount >=
                    ProfileController.Instance.StarsOneCount)
                {
                    SpritesLampLight[0].alpha = WidgetSelfRecords.alpha;
                    SpritesLampLight[1].alpha = WidgetSelfRecords.alpha;
                    SpritesLampLight[2].alpha = WidgetSelfRecords.alpha;
                }
                else if (ProfileController.Instance.StarsTwoCount >= ProfileController.Instance.StarsThreeCount && ProfileController.Instance.StarsTwoCount >= ProfileController.Instance.StarsOneCount)
                {
                    SpritesLampLight[0].alpha = WidgetSelfRecords.alpha;
                    SpritesLampLight[1].alpha = WidgetSelfRecords.alpha;
                    SpritesLampLight[2].alpha = 0;
                }
                else if (ProfileController.Instance.StarsOneCount > 0)
                {
                    SpritesLampLight[0].alpha = WidgetSelfRecords.alpha;
                    SpritesLampLight[1].alpha = 0;
                    SpritesLampLight[2].alpha = 0;
                }
            }
            else
            {
                SpritesLampLight[0].alpha = 0;
                SpritesLampLight[1].alpha = 0;
                SpritesLampLight[2].alpha = 0;
            }
        }
        else if (System.Math.Abs(FriendsScoresPosition - ScoreSwitcher.value) < SwitchRegion)
        {
            WidgetFriendsRecords.alpha = 1 - Mathf.Abs(FriendsScoresPosition - ScoreSwitcher.value) * SwitchRegionMultiplier;
            WidgetWorldRecords.alpha = 0;
            WidgetSelfRecords.alpha = 0;
            
            // Connected and logged in shows the normal list, no connection shows the no-internet
            // panel, and connected but not logged in shows the no-Facebook panel.
            if (ThereIsConnection == true && FB.IsLoggedIn == true)
            {
                FriendsNormal.SetActive(true);
                FriendsNoFacebook.SetActive(false);
                FriendsNoInternet.SetActive(false);
            }
            else if (ThereIsConnection == false)
            {
                FriendsNormal.SetActive(false);
                FriendsNoFacebook.SetActive(false);
                FriendsNoInternet.SetActive(true);
            }
            else
            {
                FriendsNormal.SetActive(false);
                FriendsNoInternet.SetActive(false);
                FriendsNoFacebook.SetActive(true);
            }
        }
        else if (Mathf.Abs(WorldScoresPosition - ScoreSwitcher.value) < SwitchRegion)
        {
            WidgetWorldRecords.alpha = 1 - Mathf.Abs(WorldScoresPosition - ScoreSwitcher.value) * SwitchRegionMultiplier;
            WidgetSelfRecords.alpha = 0;
            WidgetFriendsRecords.alpha = 0;
            
            if (ThereIsConnection == true && FB.IsLoggedIn == true)
            {
                // Labels are refreshed each time the slider enters this region, and reading
                // WorldRecords here can also start the request; while the table is still loading,
                // the normal panel shows whatever labels it already has.
                if (WorldRecords != null)
                {
                    for (int i = 0; i < WorldRecords.Data.Count; i++)
                    {
                        WorldNames[i].text = WorldRecords.Names[i];
                        WorldValues[i].text = WorldRecords.Scores[i].ToString();
                    }
                }
                
                WorldNormal.SetActive(true);
                WorldNoInternet.SetActive(false);
                WorldNoFacebook.SetActive(false);
            }
            else if (ThereIsConnection == false)
            {
                WorldNormal.SetActive(false);
                WorldNoInternet.SetActive(true);
                WorldNoFacebook.SetActive(false);
            }
            else
            {
                WorldNormal.SetActive(false);
                WorldNoInternet.SetActive(false);
                WorldNoFacebook.SetActive(true);
            }
        }
        else
        {
            // Outside all three regions only the self panel and its lamps are cleared; the friends
            // and world panels keep the alpha last set.
            SpritesLampLight[0].alpha = 0;
            SpritesLampLight[1].alpha = 0;
            SpritesLampLight[2].alpha = 0;
            WidgetSelfRecords.alpha = 0;
        }
    }
    
    /// <summary>
    /// Callback passed to WorldLeadersTable.CreateAsync; stores the table through the private
    /// setter.
    /// </summary>
    private void InitWorldRecords(WorldLeadersTable t)
    {
        WorldRecords = t;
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
        // Not allowed or not logged in leads to a login attempt; otherwise the friend selector on
        // this GameObject's FriendsScreen component opens. Both need a connection, else the
        // no-internet message shows.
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
    
    void OnLoginFinish(FBResult result)
    {
        // Success is detected by searching the raw response for the logged-in flag; calling
        // OnSliderChange then redraws the current panel, so a friends or world view switches from
        // the no-Facebook mode to normal.
        if (result.Text.Contains("\"is_logged_in\":true"))
        {
            FacebookConnector.IsFacebookAllowed = true;
            
            OnSliderChange();
        }
        else
        {
            Debug.Log("login fail");    
        }

    }
    
    public void ShowNoInternetConnectionMessage()
    {
        NoInternetMessage.SetActive(true);
    }
}
