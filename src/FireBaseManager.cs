/*
 * Logs Firebase Analytics events for a game's start, win and loss. Win and loss send GameManager's
 * end time text as "time", so endtime must carry a Text component.
 */
using UnityEngine;
using Firebase.Analytics;
using UnityEngine.UI;

public class FireBaseManager : MonoBehaviour
{

  public 	 static void SendEventWhenSingleGameStarts()
    {
          FirebaseAnalytics.LogEvent("game_start");
    }
  public	 static void SendEventWhenSingleWin()
    {
             FirebaseAnalytics.LogEvent("game_finish_player_won" , "time", GameManager.instance.endtime.GetComponent<Text>().text);
    }
    public static void SendEventWhenSingleLose()
    {
          FirebaseAnalytics.LogEvent("game_finish_player_lose", "time", GameManager.instance.endtime.GetComponent<Text>().text);
    }


}
