/*
 * Handles the in-game death, pause and menu buttons. Death and Pause may show an ad, stop time,
 * show their panel and hide the first three canvasUI entries. The other handlers restore time
 * before unpausing or loading a scene. Start also shows kitPanel six seconds after the scene
 * begins.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuScript : MonoBehaviour
{
    public GameObject deathUI;
    public GameObject pauseUI;
    public GameObject[] canvasUI;

    public Ads adsShow;
    public GameObject kitPanel;

    void Start()
    {
        
        StartCoroutine(StartKit());
    }
    
    public void Death()
    {
        adsShow.ShowRandomAd();
        Time.timeScale = 0;
        deathUI.SetActive(true);
        for(int i = 0; i < 3; i++)
        canvasUI[i].SetActive(false);
        // Death and Pause set TouchPad.isPaused to false, while UnPause, MenuGo and Restart set it
        // to true.
        TouchPad.isPaused = false;
    }
  

    public void MenuGo()
    { 
        // timeScale stays in force across scene loads, so it is reset to 1 before leaving.
        Time.timeScale = 1;
        TouchPad.isPaused = true;
        SceneManager.LoadScene(0);
    }
    public void Restart()
    {
        Time.timeScale = 1;
        TouchPad.isPaused = true;
        SceneManager.LoadScene(1);
    }
    
    
    public void Pause()
    {
        adsShow.ShowRandomAd();
        Time.timeScale = 0;
        pauseUI.SetActive(true);
        for(int i = 0; i < 3; i++)
        canvasUI[i].SetActive(false);

        TouchPad.isPaused = false;
    }
    public void UnPause()
    {
        Time.timeScale = 1;
        pauseUI.SetActive(false);
        for(int i = 0; i < 3; i++)
        canvasUI[i].SetActive(true);

       
        TouchPad.isPaused = true;
    }
    
        
        IEnumerator StartKit()
        {
           
            // WaitForSeconds uses scaled time, so a pause halts this countdown.
            yield return new WaitForSeconds(6);
            kitPanel.SetActive(true);
        
        }

    }
