// Unity's part: the build list, and each scene's objects built from the project's classes when
// that scene loads, as its scene file would.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Invector.CharacterController;

public static class Scenes
{
    public static void Install()
    {
        SceneManager.SetBuildList("Start", "Main Menu", "Main City", "Fantasy City");
        // Build index 0 builds the start scene and 1 the menu; every other index, Main City and
        // Fantasy City alike, gets the same city.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 0) BuildStart();
            else if (scene.buildIndex == 1) BuildMenu();
            else BuildCity();
        };
    }

    /// <summary>A GameObject under parent; a root one starts inactive until its scene is built.</summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent) go.transform.SetParent(parent.transform, false);
        else go.SetActive(false);
        return go;
    }

    static void BuildStart()
    {
        GameObject profile = Make("Profile");
        profile.AddComponent<PlayfabFacebookAuthExample>();
        // Activating it runs the profile's Awake, which restores the saved profile and keeps the
        // object alive past the next scene load.
        profile.SetActive(true);
    }

    static void BuildMenu()
    {
        GameObject canvas = Make("Canvas");
        GameObject panel = Make("LoadData", canvas);
        LoadData load = panel.AddComponent<LoadData>();
        load.id = Make("Id", panel).AddComponent<Text>();
        load.name = Make("Name", panel).AddComponent<Text>();
        load.gold = Make("Gold", panel).AddComponent<Text>();
        load.profile_img = Make("Picture", panel).AddComponent<Image>();
        load.loginbutton = Make("Login", panel);
        load.leaderboadparent = Make("LeaderBoard", panel);
        load.friendslistparent = Make("Friends", panel);
        load.buyerror = Make("BuyError", panel);
        GameObject modes = Make("Modes", canvas);
        ModesButtonHandler handler = modes.AddComponent<ModesButtonHandler>();
        handler.btns = new[] { Make("Free Mode", modes), Make("Main City", modes), Make("Fantasy City", modes) };
        // Every field of the panel and the handler is set before this line, so their components
        // see them from the moment they start running.
        canvas.SetActive(true);
    }

    static void BuildCity()
    {
        // The tag lets the host find the player with FindGameObjectWithTag.
        GameObject player = Make("Player", null, "Player");
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<vThirdPersonController>();
        GameObject coin = Make("Coin");
        coin.transform.position = new Vector3(0, 0, 10);
        GameObject trigger = Make("Trigger", coin);
        // A trigger collider on a child of the coin, together with the player's Rigidbody, lets
        // Unity send trigger events to OnCollectCurrency when the two overlap.
        trigger.AddComponent<BoxCollider>().isTrigger = true;
        trigger.AddComponent<OnCollectCurrency>();
        player.SetActive(true);
        coin.SetActive(true);
    }
}
