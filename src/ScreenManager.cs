using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class ScreenManager : MonoBehaviour {

    public Texture2D[] text2d;
    public Material screenBlit;
    public Material dieTransition;
    public Material winTransition;
    bool loadingLock;
    float m_minDuration = 1.5f;
    public void StartLoading(string sceneName)
    {
        if (GamePrefs.currentMission < 0) {
            GamePrefs.currentMission = 0;
            #if UNITY_ANDROID
            Handheld.Vibrate();
            #endif
        }

        GetComponentInChildren<musicManager>().ChangeMusic(0);


        if (loadingLock) {
            GetComponentInChildren<musicManager>().ChangeMusic(2);
            return;
        }
        switch (GamePrefs._gameState)
        {
            case GamePrefs.GameState.StandardMission:
                Debug.LogWarning("standard");
                loadingLock = true;
                StartCoroutine(LoadStandardSceneAsync(sceneName));
                break;
            case GamePrefs.GameState.SniperMission:
                Debug.LogWarning("sniper");
                loadingLock = true;
                StartCoroutine(LoadSniperSceneAsync(sceneName));
                break;
            case GamePrefs.GameState.world4:
                Debug.LogWarning("world4");
                loadingLock = true;
                StartCoroutine(LoadWorld4SceneAsync(sceneName));
                break;
            case GamePrefs.GameState.TestWeapon:
                Debug.LogWarning("TestWeapon");
                loadingLock = true;
                StartCoroutine(LoadTestSceneAsync(sceneName));
                break;
            default:
                Debug.LogWarning("Greska");
                break;
        }
    }
    string PlayerType(){
        if(GamePrefs._gameState==GamePrefs.GameState.StandardMission){
            switch((int)GameSettings._GameControlls){
                case 0 : return "Player"; break;
                case 1 : return "Player"; break;
                case 2 : return "Player"; break;
                default : return "Player"; break;
            }
        } else {
            return "Player";
        }
    }
    public IEnumerator LoadStandardSceneAsync(string sceneName)
    {
        yield return SceneManager.LoadSceneAsync("LoadingScreen");
        yield return new WaitForSeconds(1);
        float endTime = Time.time + m_minDuration;
        yield return new WaitForSeconds(2);
        yield return SceneManager.LoadSceneAsync(sceneName);
        yield return new WaitForSeconds(2);
        //Missions in Scene   
        yield return SceneManager.LoadSceneAsync(PlayerType(), LoadSceneMode.Additive);
        int calckLevel=0;
        for(int i=0; i<GamePrefs.currentMission;i++){
            calckLevel++;
            if(calckLevel>GamePrefs.totalMissions){calckLevel=1;}
        }
        GameObject myPrefab = GetComponent<GamePrefs>().SviLeveli[calckLevel];
        GameObject lvl = (GameObject)Instantiate(myPrefab);
        yield return new WaitForSeconds(3);
        while (Time.time < endTime)
        {
            yield return null;
        }
        loadingLock = false;
    }
    public IEnumerator LoadSniperSceneAsync(string sceneName)
    {
        yield return SceneManager.LoadSceneAsync("LoadingScreen");
        yield return new WaitForSeconds(1);
        float endTime = Time.time + m_minDuration;
        yield return new WaitForSeconds(2);
        yield return SceneManager.LoadSceneAsync(sceneName);
        yield return new WaitForSeconds(2);
        //Missions in Scene   
        yield return SceneManager.LoadSceneAsync(PlayerType(), LoadSceneMode.Additive);
        int calckLevel=0;
        for(int i=0; i<GamePrefs.currentMission;i++){
            calckLevel++;
            if(calckLevel>GamePrefs.totalMissions){calckLevel=1;}
        }
        GameObject myPrefab = GetComponent<GamePrefs>().SniperMissions[calckLevel];
        GameObject lvl = (GameObject)Instantiate(myPrefab);
        yield return new WaitForSeconds(3);
        while (Time.time < endTime)
        {
            yield return null;
        }
        LoadingSceneManager.UnloadLoadingScene();
        loadingLock = false;
    }
    public IEnumerator LoadWorld4SceneAsync(string sceneName)
    {
        yield return SceneManager.LoadSceneAsync("LoadingScreen");
        yield return new WaitForSeconds(1);
        float endTime = Time.time + m_minDuration;
        yield return new WaitForSeconds(2);
        yield return SceneManager.LoadSceneAsync(sceneName);
        yield return new WaitForSeconds(2);
        //Missions in Scene   
        yield return SceneManager.LoadSceneAsync(PlayerType(), LoadSceneMode.Additive);
        int calckLevel=0;
        for(int i=0; i<GamePrefs.currentMission;i++){
            calckLevel++;
            if(calckLevel>GamePrefs.totalMissions){calckLevel=1;}
        }
        GameObject myPrefab = GetComponent<GamePrefs>().world4missions[calckLevel];
        GameObject lvl = (GameObject)Instantiate(myPrefab);
        yield return new WaitForSeconds(3);
        while (Time.time < endTime)
        {
            yield return null;
        }
        LoadingSceneManager.UnloadLoadingScene();
        loadingLock = false;
    }
    public IEnumerator LoadTestSceneAsync(string sceneName)
    {
        GamePrefs.currentMission = 0;
        yield return SceneManager.LoadSceneAsync("LoadingScreen");
        yield return new WaitForSeconds(1);
        float endTime = Time.time + m_minDuration;
        yield return new WaitForSeconds(2);
        yield return SceneManager.LoadSceneAsync(sceneName);

        yield return SceneManager.LoadSceneAsync("Player", LoadSceneMode.Additive);

        GameObject myPrefab = GetComponent<GamePrefs>().testMission;
        GameObject lvl = (GameObject)Instantiate(myPrefab);

        yield return new WaitForSeconds(3);
        loadingLock = false;
    }
    public void LoadMaster()
    {
        StartCoroutine(LoadMaster2());
    }
    public IEnumerator LoadMaster2()
    {
        Time.timeScale=1;
        yield return SceneManager.LoadSceneAsync("LoadingScreen");
        yield return new WaitForSeconds(.1f);
        float endTime = Time.time + m_minDuration;
        yield return SceneManager.LoadSceneAsync("_MasterLevel");
        LoadingSceneManager.UnloadLoadingScene();
        loadingLock = false;
    }
}
