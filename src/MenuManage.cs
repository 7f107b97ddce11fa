/*
 * Menu logic that shows the stored top score when the scene starts. Its public methods load the
 * main scene, reset the saved top score to zero, or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuManage : MonoBehaviour
{

    public SaveManage saves;
    public Text topScoreui;

    void Start()
    {
        saves.LoadGameDataJSON();

        topScoreui.text = saves.data.TopScore.ToString();
    }

    public void StartGame()
    {
        SceneManager.LoadScene("main");
    }

    public void ResetScore()
    {
        // Overwrites the save file, so the next load also reads zero.
        saves.SaveGameDataJSON(0);
        topScoreui.text = "0";
    }

    public void GameExit()
    {
        Application.Quit();
    }
}
