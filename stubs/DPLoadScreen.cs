// Stand-in for the asset store's loading-screen package: it loads the scene through SceneManager;
// the loading screen itself is not drawn.
using UnityEngine.SceneManagement;

public class DPLoadScreen
{
    public static DPLoadScreen Instance = new DPLoadScreen();

    public void LoadLevel(string sceneName, bool showLoadScreen, string loadScreenName) => SceneManager.LoadScene(sceneName);
}
