/*
 * Fills the mission briefing panel on each enable, for GamePrefs.currentMission and the current
 * game state. Each state block sets the title and the three star goal texts. For each star it then
 * shows either an earned look or an unearned look that lists the reward. Rewards are fractions of
 * 200 times GameSettings.MoneyMultyplier(). Only the standard mission reads its goals from
 * GameSettings.missionValues; sniper and drone missions show fixed numbers.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedMission : MonoBehaviour {
    public Text Title;
    public Text firstStarR;
    public Text secondStarR;
    public Text thirdStarR;
    public Text firstStar;
    public Text secondStar;
    public Text thirdStar;
    /// <summary>
    /// Found by the object name "_GamePrefs" on each enable and used only for its SviLeveli array.
    /// </summary>
    GamePrefs _gamePrefs;
    float monyStars;
    public GameObject startObj;
    public GameObject equipObj;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;


    void OnEnable () {
        // Both buttons are hidden first. Only StandardMission, SniperMission and world4 reveal equipObj, so
        // any other state leaves both hidden.
        startObj.SetActive(false);
        equipObj.SetActive(false);
		if(GamePrefs._gameState == GamePrefs.GameState.StandardMission)
        {
			// Mission 0 is titled Tutorial; any other number shows as "Level | n".
			if (GamePrefs.currentMission != 0) {
				Title.text = "Level | " + GamePrefs.currentMission;
			} else {
				Title.text = "Tutorial";
			}
            _gamePrefs = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>();
            int nextworld = 0, tkvadespr = 0;
            // Counts up to currentMission and wraps nextworld back to 1 once it passes
            // totalMissions. With totalMissions 10, mission 12 gives index 2, and mission 0 gives
            // index 0.
            while (tkvadespr < GamePrefs.currentMission)
            {
                tkvadespr++;
                nextworld++;
                if (nextworld > GamePrefs.totalMissions) { nextworld = 1; }
            }
            GameObject LevelNaziv = (_gamePrefs.SviLeveli[nextworld]);
            Debug.Log(LevelNaziv + "***" +GamePrefs.totalMissions);
            
            int HealthPercent = 70;
            int misBrojHs = 4;
            int preccission = 0;

            // Goals come from the missionValues entry for currentMission, read by key and passed
            // through ToString and int.Parse, so each value must be integer text or int.Parse
            // throws a FormatException.
            HealthPercent = int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Health"].ToString());
            misBrojHs = int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Headshots"].ToString());
            preccission =int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Precission"].ToString());

            firstStarR.text = "Finish mission";
            secondStarR.text = "Finish with more than " + HealthPercent + "% health";
            // A positive precision value replaces the headshot goal; with Precission 0 and
            // Headshots 4, the third goal reads "Aim for at least 4 headshots".
            if (preccission > 0)
            {
                thirdStarR.text = "Precission over " + preccission + " %";
            }
            else {
                thirdStarR.text = "Aim for at least "+ misBrojHs + " headshots";
            }
            
            float moneydDiff = GameSettings.MoneyMultyplier();
            // With a multiplier of 1.5, final is 300, and the unearned stars show $60, $90 and
            // $150. These are 0.2, 0.3 and 0.5 of final, truncated by the int cast. The fractions
            // add up to 1, so the three stars together list the whole base.
            float final = 200*moneydDiff;
            float finalm_kesh = 0;
            finalm_kesh = (final) * monyStars;
            // An earned star gets a yellow icon with its Outline on and gray "Completed!" text. An
            // unearned star gets a black icon with no outline and yellow reward text. Only the
            // first star's reward adds 2 gold.
            if (GamePrefs.star1[GamePrefs.currentMission])
            {
                star1.GetComponent<Image>().color = Color.yellow;
                firstStar.color = Color.gray;
                firstStar.text = "Completed!";
                star1.GetComponent<Outline>().enabled = true;
            }
            else {
                firstStar.color = Color.yellow;
                star1.GetComponent<Image>().color = Color.black;
                star1.GetComponent<Outline>().enabled = false;
                firstStar.text = "Reward: 2 gold , $" +(int)(final*0.2f)+ string.Empty;
            }
            if (GamePrefs.star2[GamePrefs.currentMission])
            {
                star2.GetComponent<Image>().color = Color.yellow;
                secondStar.color = Color.gray;
                secondStar.text = "Completed!";
                star2.GetComponent<Outline>().enabled = true;
            }
            else
            {
                star2.GetComponent<Image>().color = Color.black;
                secondStar.color = Color.yellow;
                star2.GetComponent<Outline>().enabled = false;
                secondStar.text = "Reward: $"+(int)(final * 0.3f)+" ";
            }
            if (GamePrefs.star3[GamePrefs.currentMission])
            {
                star3.GetComponent<Image>().color = Color.yellow;
                thirdStar.color = Color.gray;
                thirdStar.text = "Completed!";
                star3.GetComponent<Outline>().enabled =true;
            }
            else
            {
                star3.GetComponent<Image>().color = Color.black;
                thirdStar.color = Color.yellow;
                star3.GetComponent<Outline>().enabled = false;
                thirdStar.text = "Reward: $" +(int)(final*0.5f)+" ";
            }
            startObj.SetActive(false);
            equipObj.SetActive(true);

        }
        // Separate if blocks rather than else-if; since _gameState holds one value, at most one
        // block runs. Unlike the standard block, mission 0 gets no Tutorial title here.
        if(GamePrefs._gameState == GamePrefs.GameState.SniperMission)//sniper mission
        {            
            Title.text = "Sniper mission | " + GamePrefs.currentMission;
            _gamePrefs = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>();
            int nextworld = 0, tkvadespr = 0;
            while (tkvadespr < GamePrefs.currentMission)
            {
                tkvadespr++;
                nextworld++;
                if (nextworld > GamePrefs.totalMissions) { nextworld = 1; }
            }
            GameObject LevelNaziv = (_gamePrefs.SviLeveli[nextworld]);
            Debug.Log(LevelNaziv);
            // Sniper goals use the fixed 70% and 4 headshots instead of
            // GameSettings.missionValues, so every sniper mission shows the same targets.
            int medaljaDaj = 70;
            int misBrojHs = 4;
            int precission = 70;
            firstStarR.text = "Dont let zombies escape!";
            secondStarR.text = "Precission over  " + medaljaDaj + "% ";
            thirdStarR.text = "Aim for at least " +misBrojHs + " headshots";
            float moneydDiff = GameSettings.MoneyMultyplier();
            float final = 200*moneydDiff;
            float finalm_kesh = 0;
            finalm_kesh = (final) * monyStars;
            // Star flags are read with currentMission as the index, the same index the other
            // blocks use.
            if (GamePrefs.star1[GamePrefs.currentMission])
            {
                firstStar.color = Color.gray;
                firstStar.text = "Completed!";
                star1.GetComponent<Image>().color = Color.yellow;
                star1.GetComponent<Outline>().enabled = true;
            }
            else {
                firstStar.color = Color.yellow;
                star1.GetComponent<Image>().color = Color.black;
                star1.GetComponent<Outline>().enabled = false;
                // The reward amounts use the same base of 200 times the multiplier, split
                // 0.2/0.3/0.5 as in the standard mission.
                firstStar.text = "Reward: 2 gold , $" + (int)(final * 0.2f) + " ";
            }
            if (GamePrefs.star2[GamePrefs.currentMission])
            {
                secondStar.color = Color.gray;
                secondStar.text = "Completed!";
                star2.GetComponent<Outline>().enabled = true;
                star2.GetComponent<Image>().color = Color.yellow;
                
            }
            else {
                secondStar.color = Color.yellow;
                star2.GetComponent<Image>().color = Color.black;
                star2.GetComponent<Outline>().enabled = false;
                secondStar.text = "Reward: $" + (int)(final * 0.3f) + " ";
            }
            if (GamePrefs.star3[GamePrefs.currentMission])
            {
                thirdStar.color = Color.gray;
                thirdStar.text = "Completed!";
                star3.GetComponent<Image>().color = Color.yellow;
                star3.GetComponent<Outline>().enabled = true;
            }
            else {
                thirdStar.color = Color.yellow;
                star3.GetComponent<Image>().color = Color.black;
                star3.GetComponent<Outline>().enabled = false;
                thirdStar.text = "Reward: $" + (int)(final * 0.5f) + " ";
            }
            startObj.SetActive(false);
            equipObj.SetActive(true);

        }
        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            // The world4 state gets the drone title, which shows the raw mission number.
            Title.text = "Drone mission | " + GamePrefs.currentMission;
            _gamePrefs = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>();
            // This has the same wrap-around index as StandardMission, so mission numbers above
            // totalMissions reuse earlier level objects.
            int nextworld = 0, tkvadespr = 0;
            while (tkvadespr < GamePrefs.currentMission)
            {
                tkvadespr++;
                nextworld++;
                if (nextworld > GamePrefs.totalMissions) { nextworld = 1; }
            }
            GameObject LevelNaziv = (_gamePrefs.SviLeveli[nextworld]);
            Debug.Log(LevelNaziv);

            // Here the buttons are switched before the texts are set; since nothing in between
            // depends on them, the visible result matches the other blocks.
            startObj.SetActive(false);
            equipObj.SetActive(true);
            int medaljaDaj = 70;
            int misBrojHs = 4;
            int precission = 70;
            // Only the first goal text differs from the sniper block; the 70% precision and 4
            // headshot targets are the same fixed values.
            firstStarR.text = "Finish mission!";
            secondStarR.text = "Precission over  " + medaljaDaj + "% ";
            thirdStarR.text = "Aim for at least " + misBrojHs + " headshots";
            float moneydDiff = GameSettings.MoneyMultyplier();
            float final = 200 * moneydDiff;
            float finalm_kesh = 0;
            finalm_kesh = (final) * monyStars;
            // The star logic is the same as in the other two blocks, so changing the look or the
            // reward split means editing all three copies.
            if (GamePrefs.star1[GamePrefs.currentMission])
            {
                firstStar.color = Color.gray;
                firstStar.text = "Completed!";
                star1.GetComponent<Image>().color = Color.yellow;
                star1.GetComponent<Outline>().enabled = true;
            }
            else
            {
                firstStar.color = Color.yellow;
                star1.GetComponent<Image>().color = Color.black;
                star1.GetComponent<Outline>().enabled = false;
                firstStar.text = "Reward: 2 gold , $" + (int)(final * 0.2f) + " ";
            }
            if (GamePrefs.star2[GamePrefs.currentMission])
            {
                secondStar.color = Color.gray;
                secondStar.text = "Completed!";
                star2.GetComponent<Outline>().enabled = true;
                star2.GetComponent<Image>().color = Color.yellow;
            }
            else
            {
                secondStar.color = Color.yellow;
                star2.GetComponent<Image>().color = Color.black;
                star2.GetComponent<Outline>().enabled = false;
                secondStar.text = "Reward: $" + (int)(final * 0.3f) + " ";
            }
            if (GamePrefs.star3[GamePrefs.currentMission])
            {
                thirdStar.color = Color.gray;
                thirdStar.text = "Completed!";
                star3.GetComponent<Image>().color = Color.yellow;
                star3.GetComponent<Outline>().enabled = true;
            }
            else
            {
                // The third star carries the largest share, half of final.
                thirdStar.color = Color.yellow;
                star3.GetComponent<Image>().color = Color.black;
                star3.GetComponent<Outline>().enabled = false;
                thirdStar.text = "Reward: $" + (int)(final * 0.5f) + " ";
            }
        }
    }
}
