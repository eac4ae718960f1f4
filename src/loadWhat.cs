/*
 * Wraps Unity's scene loading for UI events: one call replaces the current scene, the others add a
 * scene additively, and Start records the object's name in ThisName.
 */
using UnityEngine;

public class loadWhat : MonoBehaviour
{

  
    public string ThisName;

    void Start()
    {
        ThisName = this.gameObject.name;
    }

    public void LoadSceneNameString(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
    public void LoadPlayer(string LoadPlayer)
    {
        Application.LoadLevelAdditive(LoadPlayer);
    }
    public void LoadEnviroment(string LoadEnviroment)
    {
        Application.LoadLevelAdditive(LoadEnviroment);
    }

    public void StartLevel()
    {
        Application.LoadLevel("PlayerObj"); // begin the game with this command
    }




}
