/*
 * Runs timed actions on objects listed in the inspector. When the component wakes, each entry is
 * dispatched by its action to a delayed activate, deactivate, destroy or scene reload. Activate,
 * Deactivate and ReloadLevel run as coroutines that wait for delay seconds, while Destroy passes
 * the delay to Unity's built-in delayed destruction.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }


        [Serializable]
        public class Entry
        {
            public GameObject target; // the game object to target
            public Action action; // the action to perform on the target
            public float delay; // the delay after which to perform the action
        }


        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }


        public Entries entries = new Entries();


        /// <summary>
        /// Awake runs once, so each entry is scheduled once; the coroutines stop if this GameObject
        /// is deactivated or destroyed before their delay ends.
        /// </summary>
        private void Awake()
        {
            for (int i = 0; i < entries.entries.Length; i++)
            {
                Entry entry = entries.entries[i];
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }

        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }

        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // GetSceneAt(0) is the first loaded scene, so when a single scene is loaded this
            // restarts the current level.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
