/*
 * Turns on immersive mode, waits 0.2 seconds, loads the main scene additively and then destroys
 * its own title object, so only the loaded scene remains.
 */
using UnityEngine;
using System.Collections;

using SA.Common.Pattern;

public class MyTitleSceneManager : MonoBehaviour
{
        public string mainSceneName = "Main Scene";

        // Use this for initialization
        IEnumerator Start()
        {


                Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
                
                yield return new WaitForSeconds(0.2f);

                yield return Application.LoadLevelAdditiveAsync(mainSceneName);

                DestroyImmediate(gameObject);


        }
}
