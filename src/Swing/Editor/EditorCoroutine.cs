using System.Collections;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Swing.Editor
{
    public class EditorCoroutine
    {
        private readonly IEnumerator routine;

        private float time = 0;

        private EditorCoroutine(IEnumerator _routine)
        {
            this.routine = _routine;
        }

        public static EditorCoroutine start(IEnumerator _routine)
        {
            EditorCoroutine coroutine = new EditorCoroutine(_routine);
            coroutine.start();
            return coroutine;
        }

        private void start()
        {
#if UNITY_EDITOR
            EditorApplication.update += update;
#endif
        }

        public void stop()
        {
#if UNITY_EDITOR
            EditorApplication.update -= update;
#endif
        }

        private void update()
        {
            if (!this.routine.MoveNext())
            {
                this.stop();
            }
        }
    }
}
