using System.IO;
using System.Linq;
using Facebook.Unity;
using Invector.ItemManager;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ProfileTests : GameTest
{
    static LoadData Panel() => Object.FindObjectOfType<LoadData>();

    [Fact]
    public void J1_Start_opens_the_menu_with_the_saved_profile_offline()
    {
        PlayerPrefs.SetInt("gold", 120);
        PlayerPrefs.SetString("pfid", "P-7");
        PlayerPrefs.SetString("fbName", "Ann");
        File.WriteAllBytes(Path.Combine(folder, "profilepic.png"), new Texture2D(64, 32).EncodeToPNG());

        PlayfabFacebookAuthExample profile = StartGame();

        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(profile);
        Assert.Equal("P-7", Panel().id.text);
        Assert.Equal("Ann", Panel().name.text);
        Assert.Equal("120", Panel().gold.text);
        Assert.Contains(Debug.messages, m => m.Contains("Connection Not Found"));
        Assert.Equal(64, Panel().profile_img.sprite.texture.width);
        NoExceptions();
    }

    [Fact]
    public void J1_Start_with_no_save_shows_an_empty_profile()
    {
        StartGame();

        Assert.Equal("", Panel().id.text);
        Assert.Equal("", Panel().name.text);
        Assert.Equal("0", Panel().gold.text);
        Assert.Null(Panel().profile_img.sprite);
        NoExceptions();
    }
}
