// Stand-in for the Facebook SDK. Sign-in is not rebuilt: the player is logged in when asked, and the
// Graph API answers from the small table of users in users.json beside this file (the first is the player).
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Facebook;

namespace Facebook
{
    public delegate void FacebookDelegate(FBResult result);

    public enum HttpMethod { GET }
}

public class FBResult
{
    public FBResult(string text, string error = null) { Text = text; Error = error; }

    public string Text { get; }
    public string Error { get; }
}

public static class FB
{
    private record User(string id, string name, int score, bool friend);

    private static readonly User[] s_users = JsonSerializer.Deserialize<User[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "users.json")));
    private static int s_requests;

    public static bool IsLoggedIn { get; private set; }

    public static void Init(Action onInitComplete) { onInitComplete(); }

    public static void Login(string scope, FacebookDelegate callback)
    {
        IsLoggedIn = true;
        callback(new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + s_users[0].id + "\"}"));
    }

    /// <summary>"/app/scores" gives the player's and friends' scores, high to low; "{id}?fields=..." that user.</summary>
    public static void API(string query, HttpMethod method, FacebookDelegate callback)
    {
        if (query == "/app/scores")
        {
            var scores = s_users.Where(u => u == s_users[0] || u.friend).OrderByDescending(u => u.score);
            callback(Answer(new { data = scores.Select(u => new { user = new { u.name, u.id }, u.score, application = new { name = "game", @namespace = "game", id = "1" } }) }));
            return;
        }
        var user = s_users.FirstOrDefault(u => u.id == query.Split('?')[0]);
        if (user == null)
        {
            callback(new FBResult("{\"error\":{\"message\":\"Unknown user\"}}", "Unknown user"));
            return;
        }
        callback(Answer(new { user.id, user.name, picture = new { data = new { url = "http://avatars.example/" + user.id + "/picture", is_silhouette = false } } }));
    }

    /// <summary>Answers with a request id and the ids of the friends invited.</summary>
    public static void AppRequest(string message, string title, FacebookDelegate callback)
    {
        callback(Answer(new { request = (++s_requests).ToString(), to = s_users.Where(u => u.friend).Select(u => u.id) }));
    }

    public static void PublishInstall(FacebookDelegate callback) { callback(new FBResult("true")); }

    private static FBResult Answer(object value) { return new FBResult(JsonSerializer.Serialize(value)); }
}
