/*
 * Splash screen: Start keeps the logo sprite sized for the screen and destroys the other two,
 * Update fades in the logo and then the name, and once the total duration passes or a mouse button
 * is held, the main menu scene is loaded once.
 */
using UnityEngine;

public class Loader : MonoBehaviour
{
    public const string MAIN_MENU_SCREEN_NAME = "main_menu";
    
    [SerializeField]
    private SpriteRenderer m_spriteLargeLogo;
    
    [SerializeField]
    private SpriteRenderer m_spriteMiddleLogo;
    
    [SerializeField]
    private SpriteRenderer m_spriteSmallLogo;
    
    [SerializeField]
    private SpriteRenderer m_spriteName;
    
    private float m_loadingCounter;
    
    private float m_partDuration;
    
    private int m_screenSize;
    
    /// <summary>
    /// Static, so it outlives scene loads; the setter only moves it from false to true, so the main
    /// menu is requested at most once per run.
    /// </summary>
    private static bool m_loadingDone = false;
    
    private float LoadingCounter
    {
        get { return m_loadingCounter; }
        set { m_loadingCounter = value; }
    }
    
    public static bool LoadingDone
    {
        get { return m_loadingDone; }
        set { if (m_loadingDone == false) m_loadingDone = value; }
    }
    
    public SpriteRenderer LargeLogo
    {
        get { return m_spriteLargeLogo; }
    }
    
    public SpriteRenderer MiddleLogo
    {
        get { return m_spriteMiddleLogo; }
    }
    
    public SpriteRenderer SmallLogo
    {
        get { return m_spriteSmallLogo; }
    }
    
    public SpriteRenderer Logo
    {
        get
        {
            if (ScreenSize < 384) return SmallLogo;            
            if (ScreenSize < 768) return MiddleLogo;
            return LargeLogo;
        }
    }
    
    /// <summary>
    /// Smaller screen side, minus 400 when not vertical, cached after the first read; e.g. 1280×720
    /// in landscape gives 320, which picks the small logo. A computed 0 is recomputed on each read.
    /// </summary>
    public int ScreenSize
    {
        get
        {
            if (m_screenSize == 0)
            {
                m_screenSize = Mathf.Min(Screen.width, Screen.height);
                
                if (Options.OrientationIsVertical == false) m_screenSize -= 400;
            }
            
            return m_screenSize;
        }
    }
    
    public SpriteRenderer Text
    {
        get { return m_spriteName; }
    }
    
    /// <summary>
    /// 45% of the total, so the two fades take 90% and the last 10% leaves both shown; e.g. a total
    /// of 4 gives 1.8.
    /// </summary>
    private float DurationOfLoadingPart
    {
        get
        {
            if (m_partDuration == 0) m_partDuration = GlobalSettings.LoadingScreenDuration * 0.45f;
            
            return m_partDuration;
        }
    }
    
    private void Start()
    {
        Input.multiTouchEnabled = false;
        
        // Runs before ScreenSize is first read, so the cached size sees the orientation option
        // after Apply.
        Options.Apply();
        
        if (ScreenSize < 384)
        {
            Destroy(MiddleLogo.gameObject);
            Destroy(LargeLogo.gameObject);
        }
        else if (ScreenSize < 768)
        {
            Destroy(SmallLogo.gameObject);
            Destroy(LargeLogo.gameObject);
        }
        else
        {
            Destroy(SmallLogo.gameObject);
            Destroy(MiddleLogo.gameObject);
        }
    }
    
    private void Update()
    {
        if (LoadingCounter < GlobalSettings.LoadingScreenDuration && Input.GetMouseButton(0) == false &&
            Input.GetMouseButton(1) == false)
        {
            LoadingCounter += Time.deltaTime;
            
            if (LoadingCounter < DurationOfLoadingPart)
            {
                // Color.white times a scalar scales alpha too: with part 1.8 and counter 0.9 the
                // logo is (0.5,0.5,0.5,0.5), and in the second part counter 2.7 gives the name
                // 2.7/1.8 − 1 = 0.5.
                Logo.color = Color.white * LoadingCounter / DurationOfLoadingPart;
            }
            else if (LoadingCounter < DurationOfLoadingPart * 2)
            {
                Text.color = Color.white * (LoadingCounter / DurationOfLoadingPart - 1);
            }
        }
        else if (LoadingDone == false)
        {
            LoadMainMenu();
            LoadingDone = true;
        }
    }
    
    public static void LoadMainMenu()
    {
        Application.LoadLevel(MAIN_MENU_SCREEN_NAME);
    }
}
