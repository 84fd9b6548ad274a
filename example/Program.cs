// The start: does Unity's part (build list, scenes, frames, a little input) and prints what the
// menu shows. `dotnet run --project example -- online` signs in as a stand-in Facebook user.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Contains("online"))
        {
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Facebook.Unity.FB.SetStandInUser("1001", "Sam Player");
        }
        Scenes.Install();
        SceneManager.LoadScene(0);
        // Frames let scene 0's profile run Start, which loads the menu, so the panel looked up
        // below exists.
        Engine.Run(0.1f);

        LoadData panel = UnityEngine.Object.FindObjectOfType<LoadData>();
        Console.WriteLine("Menu: id '" + panel.id.text + "', name '" + panel.name.text + "', gold " + panel.gold.text);

        ModesButtonHandler modes = UnityEngine.Object.FindObjectOfType<ModesButtonHandler>();
        modes.OnSelectMode(false);
        modes.OnLoadScene(1);
        Console.WriteLine("Main City mode from another app opens: " + Application.openedURL);
        Application.identifier = modes.bundleId;
        // Called again once the identifier equals the handler's bundleId, so the two calls can be
        // compared.
        modes.OnLoadScene(1);
        Engine.Run(0.1f);
        Console.WriteLine("Loaded scene: " + SceneManager.GetActiveScene().name);

        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // At 5 units a second the player needs about 2 seconds of frames to reach the coin 10
        // units ahead; the loop ends when no active object named Coin is found, or after 600
        // frames.
        for (int i = 0; i < 600 && GameObject.Find("Coin"); i++)
        {
            player.transform.position += Vector3.forward * 5f * Time.deltaTime;
            Engine.Frame();
        }
        Console.WriteLine("Walked into the coin at " + player.transform.position + "; gold now " +
            UnityEngine.Object.FindObjectOfType<PlayfabFacebookAuthExample>().gold);
    }
}
