/*
 * Drives the start menu. On load it requests an interstitial and a banner ad and seeds the saved
 * "Level" value, and Btn_Controll maps UI button names to loading a scene, opening the store page
 * or quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Main_menu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        ConsoliAds.Instance.ShowInterstitial(0);
        ConsoliAds.Instance.ShowBanner(0);
        // PlayerPrefs returns 0 for a missing key, so on the first launch 2 is stored as the
        // starting unlock value, which gameManger3 later raises.
        if (PlayerPrefs.GetInt("Level")==0)
        {
            PlayerPrefs.SetInt("Level", 2);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void Btn_Controll(string Btn_Name)
    {
       
            if (Btn_Name == "Play")
            {
                SceneManager.LoadScene(1);

            }
            else if (Btn_Name == "More")
            {
                Application.OpenURL("");
            }
            else if (Btn_Name == "Review")
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citydriver");
            }
         else if (Btn_Name == "exit")
            {
                Application.Quit();
            }
            else if(Btn_Name=="yes")
            {

            }
            else if(Btn_Name=="no")
            {

            }
       
    }
}
