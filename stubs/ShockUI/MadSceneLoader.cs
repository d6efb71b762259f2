// Stand-in for ShockUI's scene loader component: it loads the scene through SceneManager.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ShockUI
{
    public class MadSceneLoader : MonoBehaviour
    {
        public void LoadSceneAsync(string sceneName)
        {
            Debug.Log("MadSceneLoader: loading " + sceneName);
            SceneManager.LoadScene(sceneName);
        }
    }
}
