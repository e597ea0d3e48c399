/*
 * Loads scene 1 with isLoad set only if the cur1 key exists, which every Save writes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadinMenu : MonoBehaviour
{
    public void LoadGame()
    {
        if(PlayerPrefs.HasKey("cur1"))
        {
            Load.isLoad = true;
            SceneManager.LoadScene(1);
        }
    }
}
