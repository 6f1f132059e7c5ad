using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Button handlers for the menu scene: panel toggles, scene loads and the difficulty choice.
/// </summary>
public class _MenuManager : MonoBehaviour
{
    public GameObject menuCanvas;
    public GameObject menuButtonCanvas;
    public GameObject menuDifficultySelect;
    public GameObject aboutCanvas;

    private void Start()
    {

    }// End of method Start.

    private void Update()
    {

    }// End of method Update.

    public void _RedirectToWebPage(){
        Application.OpenURL("https://studio.example/");
    }// End of method _RedirectToWebPage.

    public void _GoToGameScene()
    {
        // Each scene name must match a scene added to the build settings, or the load fails at
        // runtime.
        SceneManager.LoadScene("RumageGameScene");
    }// End of method _GoToGameScene.

    public void _pickAmateur(){
        // Difficulty is stored under "diff" as 1, 2 or 3. PlayerPrefs keeps it across scene loads
        // and sessions, so the game scene can read it.
        PlayerPrefs.SetInt("diff",1);
        _GoToGameScene();
    }// End of method _pickAmateur.
    public void _pickEasy(){
        PlayerPrefs.SetInt("diff",2);
        _GoToGameScene();
    }// End of method _pickEasy.
    public void _pickHard(){
        PlayerPrefs.SetInt("diff",3);
        _GoToGameScene();
    }// End of method _pickHard.

    public void _goToSelectDifficulty(){
        // _goBack reverses exactly these three toggles.
        menuCanvas.SetActive(false);
        menuButtonCanvas.SetActive(false);
        menuDifficultySelect.SetActive(true);
    }// End of method _goToSelectDifficulty.
    public void _goBack(){
        menuCanvas.SetActive(true);
        menuButtonCanvas.SetActive(true);
        menuDifficultySelect.SetActive(false);
    }// End of method _goBack.

    public void _GoToMenuScene()
    {
        SceneManager.LoadScene("MenuScene");
    }// End of method _GoToMenuScene.

    public void _GoToTutorial()
    {
        SceneManager.LoadScene("CardGameTutorial");
    }// End of method _GoToTutorial.

    public void _HideAboutCanvas()
    {
        aboutCanvas.SetActive(false);
    }// End of method _HideAboutCanvas.

    public void _ShowAboutCanvas()
    {
        aboutCanvas.SetActive(true);
    }// End of method _ShowAboutCanvas.
}// End of _MenuManager.
