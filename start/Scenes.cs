// The program's start. It plays the part that the engine's scene files would: each scene and the
// yes_no_dialog resource are code that creates the objects, adds the game's components and sets their
// serialized fields; then the player loop runs from the first scene at a 480 x 800 screen.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Components come from Add, which writes their private serialized fields by reflection, so every
/// field name passed in must match a field declared on that component type.
/// </summary>
public static class Scenes
{
    public static void Main()
    {
        // Registration comes first so that LoadLevel can find the facebook_loading builder. The
        // screen size is set before any scene is built, and Player.Run then drives the loop from
        // commands read on standard input.
        Register();
        Player.Command("screen 480 800");
        Application.LoadLevel("facebook_loading");
        Player.Run(Console.In);
    }

    public static void Register()
    {
        // This scene holds only a FacebookLoading component on one object.
        Player.RegisterScene("facebook_loading", () => New("FacebookLoading").AddComponent<FacebookLoading>());
        Player.RegisterScene("loading", Loading);
        Player.RegisterScene("main_menu", MainMenuScene);
        Player.RegisterScene("main", Round);
        Player.RegisterScene("high_scores", HighScores);
        // A resource builder returns its root object, unlike the scene builders, which return
        // nothing.
        Player.RegisterResource("yes_no_dialog", YesNoDialogResource);
    }

    private static void Loading()
    {
        var root = New("Loader");
        // The four logo and name sprites start fully transparent, as Sprite makes them.
        Add<Loader>(root, "m_spriteLargeLogo", Sprite(root, "LargeLogo"), "m_spriteMiddleLogo", Sprite(root, "MiddleLogo"),
            "m_spriteSmallLogo", Sprite(root, "SmallLogo"), "m_spriteName", Sprite(root, "Name"));
    }

    private static void MainMenuScene()
    {
        var root = New("MainMenu");
        // Hidden returns the label's GameObject, deactivated, so the field receives that object
        // rather than the label.
        var menu = Add<MainMenu>(root, "m_noInternetConnectionMessage", Hidden(Label(root, "NoInternetMessage", "No internet connection")));
        root.AddComponent<FriendsScreen>();
        // Each button calls a method bound to this MainMenu instance, so the buttons can only be
        // made after the component is added.
        Button(root, "Play", menu.Play);
        Button(root, "HighScores", menu.OpenHighScores);
        Button(root, "MoreGames", menu.OpenMoreGames);
        Button(root, "Site", menu.OpenSite);
        Button(root, "Facebook", menu.ConnectFacebook);
        Button(root, "Exit", menu.Exit);
    }

    /// <summary>The round: wheels of 6, 9 and 12 circles, a waiting buffer of 3, the timer and the score.</summary>
    private static void Round()
    {
        var root = New("Round");
        // Three wheels whose circles are scaled 0.8, 0.9 and 1.0, stored in m_wheels in that
        // order.
        var wheels = new[] { Wheel(root, "little", 6, 0.8f), Wheel(root, "middle", 9, 0.9f), Wheel(root, "large", 12, 1.0f) };
        var buffer = New("WaitingBuffer", root);
        // Buffer circles shrink from head to tail (1.2, 0.9, 0.7) and, unlike wheel circles, get
        // no Collider; their parent has no Wheel, so their SelfWheel is null.
        Add<WaitingBuffer>(buffer, "m_circles", new[] { Circle(buffer, "buffer0", 1.2f), Circle(buffer, "buffer1", 0.9f), Circle(buffer, "buffer2", 0.7f) });
        // Both labels start empty; SessionTimer and ScoreController write their text in Awake.
        Add<SessionTimer>(New("SessionTimer", root), "m_timerSound", Sound(root, "TimerSound", 0.9f), "m_labelRemaining", Label(root, "Time", ""));
        Add<ScoreController>(New("ScoreController", root), "m_labelScore", Label(root, "Score", ""));
        Add<WheelsController>(root, "m_wheels", wheels, "m_currentUICamera", New("Camera", root).AddComponent<Camera>(),
            "m_clickSound", Sound(root, "ClickSound", 0.2f), "m_fireSound", Sound(root, "FireSound", 0.8f), "m_tikSound", Sound(root, "TikSound", 0.05f));
    }

    private static void HighScores()
    {
        var root = New("HighScores");
        var self = Add<UIWidget>(New("SelfRecords", root));
        var friends = Add<UIWidget>(New("FriendsRecords", root));
        var world = Add<UIWidget>(New("WorldRecords", root));
        // Each online panel's Normal content starts hidden, as do its no-internet and no-Facebook
        // labels below.
        GameObject friendsNormal = Hidden(New("Normal", friends.gameObject)), worldNormal = Hidden(New("Normal", world.gameObject));
        var slider = Add<UISlider>(New("Slider", root));
        // Slider positions 0, 0.5 and 1 go to the self, friends and world position fields. The
        // self panel has five value and date labels, matching ProfileController.RECORDS_COUNT; the
        // friends panel has five rows and the world panel ten.
        var scores = Add<HighScoresController>(root,
            "m_selfScoresPosition", 0f, "m_friendsScoresPosition", 0.5f, "m_worldScoresPosition", 1f, "m_scoreSwitcher", slider,
            "m_labelValues", Row<UILabel>(self, "Value", 5), "m_labelDates", Row<UILabel>(self, "Date", 5),
            "m_widgetSelfRecords", self, "m_widgetFriendsRecords", friends, "m_widgetWorldRecords", world,
            "m_spritesLampLights", Row<UISprite>(self, "Lamp", 3),
            "m_labelWorldRecordNames", Row<UILabel>(worldNormal, "Name", 10), "m_labelWorldRecordValues", Row<UILabel>(worldNormal, "Value", 10),
            "m_textureWorldRecordAvatars", Row<UITexture>(worldNormal, "Avatar", 10),
            "m_labelFriendRecordNames", Row<UILabel>(friendsNormal, "Name", 5), "m_labelFriendRecordValues", Row<UILabel>(friendsNormal, "Value", 5),
            "m_textureFriendRecordAvatars", Row<UITexture>(friendsNormal, "Avatar", 5),
            "m_friendsRecordsNormalMode", friendsNormal, "m_worldRecordsNormalMode", worldNormal,
            "m_friendsRecordsNoInternetMode", Hidden(Label(friends.gameObject, "NoInternet", "No internet connection")),
            "m_friendsRecordsNoFacebookMode", Hidden(Label(friends.gameObject, "NoFacebook", "Connect Facebook to see your friends")),
            "m_worldRecordsNoInternetMode", Hidden(Label(world.gameObject, "NoInternet", "No internet connection")),
            "m_worldRecordsNoFacebookMode", Hidden(Label(world.gameObject, "NoFacebook", "Connect Facebook to see the world")),
            "m_noInternetConnectionMessage", Hidden(Label(root, "NoInternetMessage", "No internet connection")));
        root.AddComponent<FriendsScreen>();
        slider.onChange.Add(new EventDelegate(scores.OnSliderChange));
        Button(root, "Back", scores.LoadMainMenu);
        Button(root, "Site", scores.OpenSite);
        Button(root, "Facebook", scores.ConnectFacebook);
    }

    private static GameObject YesNoDialogResource()
    {
        var root = New("YesNoDialog");
        // dialog is still null while the buttons are made. The lambdas read it only when clicked,
        // after Add has assigned it, which lets the buttons be passed into the dialog's own
        // fields.
        YesNoDialog dialog = null;
        var no = Button(root, "No", () => dialog.OnButtonNoHandler());
        var yes = Button(root, "Yes", () => dialog.OnButtonYesHandler());
        dialog = Add<YesNoDialog>(root, "m_labelMessage", Label(root, "Message", ""), "m_buttonNo", no, "m_buttonYes", yes);
        return root;
    }

    private static Wheel Wheel(GameObject parent, string name, int count, float size)
    {
        var wheel = New(name, parent);
        var circles = new Circle[count];
        for (var i = 0; i < count; i++)
        {
            // Circle names carry their index, such as large0 to large11 for the 12-circle wheel.
            circles[i] = Circle(wheel, name + i, size);
            // Only wheel circles get a Collider, which Circle's EnableCollider and DisableCollider
            // switch on and off.
            circles[i].gameObject.AddComponent<Collider>();
        }
        return Add<Wheel>(wheel, "m_circles", circles);
    }

    private static Circle Circle(GameObject parent, string name, float size)
    {
        var circle = New(name, parent);
        circle.AddComponent<SpriteRenderer>();
        // The scale is set to the place's size before Add, giving the same result UpdateSpriteSize
        // would.
        circle.transform.localScale = Vector3.one * size;
        return Add<Circle>(circle, "m_size", size);
    }

    private static GameObject New(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    private static GameObject Hidden(Component component) { return Hidden(component.gameObject); }

    private static GameObject Hidden(GameObject gameObject)
    {
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>Adds a component and sets its serialized fields from name, value pairs.</summary>
    private static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
        {
            // fields holds name, value pairs: index 0 is a name, 1 its value, 2 the next name.
            // GetField with Instance and NonPublic finds only non-public instance fields declared
            // on T itself. A wrong name gives null, which SetValue then cannot be called on, and a
            // value of the wrong type makes SetValue throw.
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    private static T[] Row<T>(Component parent, string name, int count) where T : Component, new() { return Row<T>(parent.gameObject, name, count); }

    private static T[] Row<T>(GameObject parent, string name, int count) where T : Component, new()
    {
        var row = new T[count];
        // Children are named with the given name plus their index, for example Value0 to Value4
        // for a count of 5.
        for (var i = 0; i < count; i++) row[i] = New(name + i, parent).AddComponent<T>();
        return row;
    }

    private static SpriteRenderer Sprite(GameObject parent, string name)
    {
        var sprite = New(name, parent).AddComponent<SpriteRenderer>();
        // An alpha of 0 keeps the sprite invisible until its colour is changed.
        sprite.color = new Color(0f, 0f, 0f, 0f);
        return sprite;
    }

    private static UILabel Label(GameObject parent, string name, string text)
    {
        var label = New(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    private static AudioSource Sound(GameObject parent, string name, float length)
    {
        var sound = New(name, parent).AddComponent<AudioSource>();
        sound.clipLength = length;
        return sound;
    }

    private static UIButton Button(GameObject parent, string name, EventDelegate.Callback onClick)
    {
        var button = New(name, parent);
        button.AddComponent<Collider>();
        var component = button.AddComponent<UIButton>();
        // The callback is wrapped in an EventDelegate and added to the button's onClick list.
        component.onClick.Add(new EventDelegate(onClick));
        return component;
    }
}
