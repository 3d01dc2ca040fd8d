/*
 * Shows a loading screen with a progress slider while a scene loads in the background, and hides
 * it about one second after the new scene is allowed to activate. The object survives scene loads
 * and registers itself with ExecutorSingleton. Each onProgress call resets the slider, shows the
 * screen and starts one AsynchronousLoad coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
namespace CalveLin
{
    public class LoadingUI : MonoBehaviour
    {

        public GameObject loadingUI;

        private static LoadingUI Instance;
        AsyncOperation async;
        public Slider slider;
        private float progress = 0;
        AsyncOperation asyncProgress;
        void Start()
        {
            // Keeping this object across loads lets the load coroutine keep running after the old
            // scene unloads, so it can still hide the screen in the new one.
            DontDestroyOnLoad(this.gameObject);
            ExecutorSingleton.Instance.setLoadingUIScript(this);
        }
        void Awake()
        {
            // Registering in Awake as well gives other scripts the reference before any Start runs
            // in the same scene.
            ExecutorSingleton.Instance.setLoadingUIScript(this);
        }
        public void onProgress(int value, bool isStart)
        {
            slider.value = 0;
            loadingUI.SetActive(true);
            StartCoroutine(AsynchronousLoad(value,isStart));
        }
        public void onProgress(string level)
        {
            slider.value = 0;
            loadingUI.SetActive(true);
            StartCoroutine(AsynchronousLoad(level));
        }
        protected IEnumerator AsynchronousLoad(int scene,bool isStart)
        {
            // Waits one frame so the loading screen is drawn before the load begins.
            yield return null;

            // An index passes when scene + 1 <= sceneCountInBuildSettings: with 10 built scenes,
            // indices 0 to 9 pass and 10 takes the else branch. isStart loads INTRO_SCENE by name
            // but still goes through this check.
            if(scene + 1 <= SceneManager.sceneCountInBuildSettings){
                if(isStart){
                    asyncProgress = SceneManager.LoadSceneAsync("INTRO_SCENE");
                 }else{
                    asyncProgress = SceneManager.LoadSceneAsync(scene);
                 }
            }else{
                ExecutorSingleton.Instance.loadOnClick.destroyPlayer();
                // asyncProgress is not set here, so the progress loop below uses an earlier
                // operation or is skipped if none exists; the loading screen is hidden here.
                SceneManager.LoadSceneAsync(0);
                loadingUI.SetActive(false);
                yield return null;
            }
            
            if (asyncProgress != null)
            {
                // With activation held back, Unity stops progress at 0.9 until
                // allowSceneActivation is set true.
                asyncProgress.allowSceneActivation = false;

                while (!asyncProgress.isDone)
                {

                    // Maps the 0 to 0.9 range onto the full slider, so progress 0.45 shows as 0.5.
                    progress = Mathf.Clamp01(asyncProgress.progress / 0.9f);

                    slider.value = progress;
                   
                    if (asyncProgress.progress == 0.9f)
                    {
                        slider.value = 1;
                        asyncProgress.allowSceneActivation = true;
                        // The screen stays up for one second after activation before it is hidden.
                        yield return new WaitForSeconds(1);

                        slider.value = 0;
                        loadingUI.SetActive(false);
                    }
                    yield return null;
                }
            }
        }
        /// <summary>
        /// Same flow, but by scene name and without the build-index check.
        /// </summary>
        protected IEnumerator AsynchronousLoad(string scene)
        {
            yield return null;
            asyncProgress = SceneManager.LoadSceneAsync(scene);
            if (asyncProgress != null)
            {
                asyncProgress.allowSceneActivation = false;

                while (!asyncProgress.isDone)
                {

                    progress = Mathf.Clamp01(asyncProgress.progress / 0.9f);

                    slider.value = progress;
                   
                    if (asyncProgress.progress == 0.9f)
                    {
                        slider.value = 1;
                        asyncProgress.allowSceneActivation = true;
                        yield return new WaitForSeconds(1);

                        slider.value = 0;
                        loadingUI.SetActive(false);
                    }
                    yield return null;
                }
            }
        }
    }

}
