/*
 * Runs one gameplay level, picked by the saved "Levelup" index that selects an entry in each
 * per-level array. Start shows that level's info panels, places the first player and the worker,
 * sets the countdown and turns on the level objects, and the "ok" button then gives control to the
 * first player. Points_active switches to the second player and destination. Objective_Complete or
 * Active_Dancing_Character finishes the level after a delay by raising the unlock value, showing
 * the complete menu and freezing time. Update counts the timer down and shows the fail menu when
 * it passes zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class gameManger3 : MonoBehaviour
{

    /// <summary>
    /// Indexed through load_Menu: 0 is opened by pause, 1 on death or timeout, and 2 when the level
    /// is completed.
    /// </summary>
    public GameObject[] Menus;
    public GameObject[] player_transform;
    public GameObject[] information_panel_1;
    public GameObject[] information_panel_2;
    public GameObject playerObject;
    public GameObject[] Levels;
    public GameObject Rcc_Car_Control;
    public GameObject Construction_worker;
    public GameObject[] Construction_worker_transform;
    public GameObject[] Destination_1;
    public GameObject[] Destinaltion_2;
    public GameObject[] Dancing_Character;
    public GameObject[] Level_Vechiles;
    public GameObject Player1;
    public GameObject Player2;
    public GameObject Hud_Pause;
    /// <summary>
    /// Kills counted toward the current level's target in Objective_Complete, and reset to 0 once
    /// the target is reached.
    /// </summary>
    int enemy_counter;
    /// <summary>
    /// Remaining seconds, set by timeManagement and lowered each frame in Update.
    /// </summary>
    float time;
    public Text LableText;
    public GameObject Player_2_Controls;
    public AudioClip Death_sound;
    public void player_changePosition()
    {
        // Requires "Levelup" to be a valid index into player_transform. The same holds for every
        // per-level array read below.
        playerObject.transform.position = player_transform[PlayerPrefs.GetInt("Levelup")].transform.position;
    }
    public void Construction_player()
    {
        Construction_worker.transform.position = Construction_worker_transform[PlayerPrefs.GetInt("Levelup")].transform.position;
    }
    /// <summary>
    /// After this call, playerObject refers to a destroyed object.
    /// </summary>
    public void de_activatePassenger()
    {
        Level_Vechiles[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        Destroy(playerObject);
    }
    IEnumerator information_Panel_enable()
    {
        // The second panel appears three seconds after the panel that Start shows.
        yield return new WaitForSeconds(3f);
        information_panel_1[PlayerPrefs.GetInt("Levelup")].SetActive(true);
    }
    public void Active_Dancing_Character()
    {
        Destroy(Construction_worker);
        // Progress is saved after 2 seconds and the complete menu opens 3 seconds after that, so
        // it shows about 5 seconds after this call.
        StartCoroutine(Delay_For_LevelComplete());
    }
    IEnumerator Delay_For_LevelComplete()
    {
        yield return new WaitForSeconds(2);
        Debug.Log("Level_Complete");

        setLevelPreferences();
        StartCoroutine(Level_Complete_Delay());
    }
    public void enemy_()
    {
        Debug.LogError("Dead call");
        // Needs an AudioSource on this GameObject. The call counts as one kill toward the level
        // target.
        GetComponent<AudioSource>().PlayOneShot(Death_sound, 1f);
        Debug.Log(enemy_counter);
        Objective_Complete(1);

    }
    // Use this for initialization
    void Start()
    {
        information_panel_2[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        StartCoroutine(information_Panel_enable());
        player_changePosition();
        Construction_player();
        // The countdown starts from this value on the first Update, even while the info panels are
        // still open.
        timeManagement();
        levelactive();
        Debug.Log("levelup" + PlayerPrefs.GetInt("Levelup"));


    }
    public void startinggame()
    {
        Time.timeScale = 1;
    }
    public void timeManagement()
    {
        // Countdown length in seconds for level indices 0 to 10. For example, index 5 gives 400,
        // which is displayed as 6:40.
        if (PlayerPrefs.GetInt("Levelup") == 0)
        {
            time = 250;
        }
        if (PlayerPrefs.GetInt("Levelup") == 1)
        {
            time = 280;
        }
        if (PlayerPrefs.GetInt("Levelup") == 2)
        {
            time = 275;
        }
        if (PlayerPrefs.GetInt("Levelup") == 3)
        {
            time = 280;
        }
        if (PlayerPrefs.GetInt("Levelup") == 4)
        {
            time = 290;
        }
        if (PlayerPrefs.GetInt("Levelup") == 5)
        {
            time = 400;
        }
        if (PlayerPrefs.GetInt("Levelup") == 6)
        {
            time = 400;
        }
        if (PlayerPrefs.GetInt("Levelup") == 7)
        {
            time = 400;
        }
        if (PlayerPrefs.GetInt("Levelup") == 8)
        {
            time = 410;
        }
        if (PlayerPrefs.GetInt("Levelup") == 9)
        {
            time = 420;
        }
        if (PlayerPrefs.GetInt("Levelup") == 10)
        {
            time = 400;
        }

    }

    // Update is called once per frame
    void Update()
    {
        time -= Time.deltaTime;
        // Shows minutes, seconds and hundredths. For example, time 125.37 gives Floor(2.09)=2,
        // Floor(5.37)=5 and 12537 % 100 = 37, displayed as "2:05 : 37".
        LableText.text = string.Format("{0:0}:{1:00} : {2:00}", Mathf.Floor(time / 60), Mathf.Floor(time % 60), Mathf.Floor((time * 100) % 100));
        game_end();
    }
    public void game_end_onplayerDead()
    {
        // Shows the fail menu, as a timeout does, and freezes the game through timeScale.
        load_Menu(1);
        ConsoliAds.Instance.ShowInterstitial(2);
        Time.timeScale = 0;
    }
    void game_end()
    {

        // Once the countdown passes zero, the fail menu is shown and timeScale freezes the game.
        // The countdown is held at zero so this happens once.
        if (time < 0)
        {
            load_Menu(1);
            ConsoliAds.Instance.ShowInterstitial(3);
            Time.timeScale = 0;
            time = 0;
        }
    }
    //for the sake of clean code!
    public void load_Menu(int menu_index)
    {
        Menus[menu_index].SetActive(true);
    }
    //for the sake of clean code!
    public void unload_Menu(int menu_index)
    {
        Menus[menu_index].SetActive(false);

    }
    public void Btn_Pause()
    {
        ConsoliAds.Instance.ShowInterstitial(2);
        load_Menu(0);
        // With timeScale at 0, Time.deltaTime is 0, so the countdown in Update stops until Resume
        // sets it back to 1.
        Time.timeScale = 0;
    }
    public void Btn_control(string Btn_Name)
    {

        if (Btn_Name == "Main")
        {
            // timeScale is global and stays set across scene loads, so each scene change first
            // restores it to 1.
            Time.timeScale = 1;
            SceneManager.LoadScene(0);

        }
        else if (Btn_Name == "Resume")
        {
            Time.timeScale = 1;
            unload_Menu(0);
        }
        else if (Btn_Name == "Retry")
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(2);
        }
        else if (Btn_Name == "Next")
        {
            // The index is increased before scene 2 reloads, so the next Start sets up the
            // following level.
            PlayerPrefs.SetInt("Levelup", PlayerPrefs.GetInt("Levelup") + 1);
            Time.timeScale = 1;
            SceneManager.LoadScene(2);
        }
        else if (Btn_Name == "Rate")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.citydriver");
        }
        else if (Btn_Name == "More")
        {
            Application.OpenURL("");
        } else if(Btn_Name == "ok")
        {
            // Closes both info panels and turns on the first player, its car controls and the
            // pause button.
            information_panel_1[PlayerPrefs.GetInt("Levelup")].SetActive(false);
            information_panel_2[PlayerPrefs.GetInt("Levelup")].SetActive(false);
            Rcc_Car_Control.SetActive(true);
            Hud_Pause.SetActive(true);
            Player1.SetActive(true);
        }
    }
    void levelactive()
    {
        // Turns on the current level's objects and its first destination. The second destination
        // waits for Points_active.
        Levels[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        Destination_1[PlayerPrefs.GetInt("Levelup")].SetActive(true);

    }
    IEnumerator Construction_worker_Delay()
    {
        yield return new WaitForSeconds(2f);
        Construction_worker.SetActive(true);
    }
    
    
    public void Points_active()
    {

        // Reaching the first destination hands over to the second player: the first player and its
        // controls are turned off, the second destination appears, and the worker appears 2
        // seconds later.
        Destinaltion_2[PlayerPrefs.GetInt("Levelup")].SetActive(true);
        Player1.SetActive(false);
        Rcc_Car_Control.SetActive(false);
        Player_2_Controls.SetActive(true);
        Player2.SetActive(true);
        
        StartCoroutine(Construction_worker_Delay());
        Destroy(Destination_1[PlayerPrefs.GetInt("Levelup")]);
    }
    public void Destroy_Destination2()
    {
        Destroy(Destinaltion_2[PlayerPrefs.GetInt("Levelup")]);
    }
    private void setLevelPreferences()
    {
        // Raises "Level" only when it is exactly two above the current index. For example, on a
        // fresh save Level=2 and Levelup=0, so Level becomes 3. Replaying index 0 then gives
        // 3-0=3, so nothing changes, and only clearing the newest level unlocks another.
        if (PlayerPrefs.GetInt("Levelup") < PlayerPrefs.GetInt("Level") && PlayerPrefs.GetInt("Level") - PlayerPrefs.GetInt("Levelup") == 2)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
        }
    }

    IEnumerator Level_Complete_Delay()
    {
        // WaitForSeconds runs on scaled time, so this delay also stops while the game is paused.
        yield return new WaitForSeconds(3f);
        ConsoliAds.Instance.ShowInterstitial(3);
        load_Menu(2);
        Time.timeScale = 0;
    }
    /// <summary>
    /// Adds the given kills and compares the total with the current level's target: 1 kill for
    /// indices 0, 1, 4, 5, 6 and 9, and 2 kills for indices 2, 3, 7 and 8.
    /// </summary>
    public void Objective_Complete(int total_kill)
    {
       
        enemy_counter = enemy_counter + total_kill;
        if (PlayerPrefs.GetInt("Levelup") == 0)
        {
            if (enemy_counter == 1)
            {
                
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 1)
        {
            if (enemy_counter == 1)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 2)
        {

            if (enemy_counter == 2)
            {
                Debug.Log(enemy_counter);
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 3)
        {

            if (enemy_counter == 2)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 4)
        {

            if (enemy_counter == 1)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 5)
        {

            if (enemy_counter == 1)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 6)
        {

            if (enemy_counter == 1)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 7)
        {

            if (enemy_counter == 2)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 8)
        {

            if (enemy_counter == 2)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }
        }
        else if (PlayerPrefs.GetInt("Levelup") == 9)
        {

            if (enemy_counter == 1)
            {
                enemy_counter = 0;
                StartCoroutine(Level_Complete_Delay());
                setLevelPreferences();
            }

        }

        else if (PlayerPrefs.GetInt("Levelup") == 10)
        {



        }

    }
}
