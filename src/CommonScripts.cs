/*
 * Public methods replace the current scene with BallDemo or HapticDemo; Unity only loads these
 * names if the scenes are in the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonScripts : MonoBehaviour
{
    #region DEMO SCENE_LOADING

    public void doLoadBallDemoScene()
    {
        SceneManager.LoadScene( "BallDemo" );
    }

    public void doLoadHapticDemoScene()
    {
        SceneManager.LoadScene( "HapticDemo" );
    }

    #endregion
}
