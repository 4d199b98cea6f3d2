// Stand-in for Unity's UnityEngine.SceneManagement: scenes are builders the host registers (SceneManager.AddScene) in build-index order.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// How a scene is loaded; only Single is supported.
    /// </summary>
    public enum LoadSceneMode
    {
        Single,
    }

    /// <summary>
    /// A loaded scene's name.
    /// </summary>
    public struct Scene
    {
        public Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    /// <summary>
    /// Loads a scene at the end of the frame: destroys what is not kept, runs the scene's builder, then wakes what it built.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        private static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        private static Scene active;
        private static int pending = -1;
        private static AsyncOperation pendingOperation;

        /// <summary>
        /// True while a scene's builder runs: as when Unity loads a scene, its objects get Awake/OnEnable once all are built.
        /// </summary>
        internal static bool building;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Stand-in only: the next build index is the scene called name, built by build.
        /// Registering a name again replaces its builder.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                scenes.Add(new KeyValuePair<string, Action>(name, build));
            }
            else
            {
                scenes[index] = new KeyValuePair<string, Action>(name, build);
            }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = IndexOf(sceneName);
            if (index >= 0)
            {
                LoadScene(index, mode);
            }
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pending = sceneBuildIndex;
            pendingOperation = null;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            int index = IndexOf(sceneName);
            return index < 0 ? null : LoadSceneAsync(index, mode);
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count)
            {
                LoadScene(sceneBuildIndex, mode);
                return null;
            }
            SceneLoad operation = new SceneLoad { index = sceneBuildIndex };
            loading.Add(operation);
            return operation;
        }

        private static int IndexOf(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            }
            return index;
        }

        /// <summary>
        /// Each frame: an async load reaches 0.9, and in a following frame it loads.
        /// </summary>
        internal static void Progress()
        {
            foreach (SceneLoad operation in loading.ToArray())
            {
                if (operation.progress < 0.9f)
                {
                    operation.progress = 0.9f;
                }
                else if (pending < 0)
                {
                    loading.Remove(operation);
                    pending = operation.index;
                    pendingOperation = operation;
                }
            }
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            int index = pending;
            AsyncOperation operation = pendingOperation;
            pending = -1;
            pendingOperation = null;
            Debug.Log("Loading scene " + scenes[index].Key);
            foreach (GameObject root in Engine.Roots.Where(r => !r.keepOnLoad))
            {
                root.DestroyNow();
            }
            active = new Scene(scenes[index].Key);
            building = true;
            try
            {
                scenes[index].Value();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject root in Engine.Roots.Where(r => r.activeInHierarchy))
            {
                root.Activate();
            }
            if (operation != null)
            {
                operation.progress = 1f;
                operation.isDone = true;
            }
            foreach (UnityAction<Scene, LoadSceneMode> handler in sceneLoaded?.GetInvocationList() ?? new Delegate[0])
            {
                try
                {
                    handler(active, LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static void Reset()
        {
            loading.Clear();
            pending = -1;
            pendingOperation = null;
            active = default;
            sceneLoaded = null;
        }

        private sealed class SceneLoad : AsyncOperation
        {
            public int index;
        }
    }
}
