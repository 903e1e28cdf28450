// Stand-in for the engine's networking (UnityEngine.Networking): one process, no other machine. A
// host is server and client at once; ConnectPeer and JoinHost stand for the other machine on the LAN,
// raising the same callbacks the engine's networking would.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isServer { get { return NetworkServer.active; } }
    }

    public class NetworkIdentity : MonoBehaviour { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ClientRpcAttribute : Attribute { }

    public class NetworkConnection
    {
        public int connectionId;
        public string address;
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }

        /// <summary>The object already exists on the host, the only machine.</summary>
        public static void Spawn(GameObject obj) { }
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public string offlineScene = "";
        public bool isNetworkActive;
        private int connections;

        /// <summary>The first manager is kept across scenes; a later copy destroys itself.</summary>
        private void Awake()
        {
            if (singleton != null && singleton != this)
            {
                Destroy(gameObject);
                return;
            }
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public void StartHost()
        {
            NetworkServer.active = isNetworkActive = true;
            OnStartHost();
            var local = new NetworkConnection { connectionId = 0, address = "localhost" };
            OnServerConnect(local);
            OnClientConnect(local);
        }

        /// <summary>Stops the host and loads offlineScene when one is set.</summary>
        public void StopHost()
        {
            OnStopHost();
            NetworkServer.active = isNetworkActive = false;
            if (!string.IsNullOrEmpty(offlineScene)) SceneManager.LoadScene(offlineScene);
        }

        public void ServerChangeScene(string newSceneName) { SceneManager.LoadScene(newSceneName); }

        /// <summary>Another machine connects to this host.</summary>
        public void ConnectPeer(string address)
        {
            if (NetworkServer.active) OnServerConnect(new NetworkConnection { connectionId = ++connections, address = address });
        }

        /// <summary>This machine's client joins a host on another machine.</summary>
        public void JoinHost(string address)
        {
            isNetworkActive = true;
            OnClientConnect(new NetworkConnection { connectionId = ++connections, address = address });
        }

        public virtual void OnStartHost() { }
        public virtual void OnStopHost() { }
        public virtual void OnServerConnect(NetworkConnection conn) { }
        public virtual void OnClientConnect(NetworkConnection conn) { }
    }

    public class NetworkLobbyManager : NetworkManager
    {
        public string lobbyScene = "";
        public string playScene = "";
    }
}

namespace UnityEngine.Experimental.Networking
{
    /// <summary>A real HTTP GET through HttpClient, which follows http_proxy.</summary>
    public class UnityWebRequest : IDisposable
    {
        private readonly string url;
        private Request operation;
        private System.Net.Http.HttpClient client;

        private UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

        public AsyncOperation Send()
        {
            client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
            return operation = new Request(client.GetStringAsync(url));
        }

        /// <summary>Releases the request's HttpClient.</summary>
        public void Dispose() { client?.Dispose(); }

        public bool isError { get { return operation.task.IsFaulted || operation.task.IsCanceled; } }

        public string error { get { return operation.task.Exception?.GetBaseException().Message ?? "cancelled"; } }

        public DownloadHandler downloadHandler { get { return new DownloadHandler { text = operation.task.Result }; } }

        private sealed class Request : AsyncOperation
        {
            internal readonly System.Threading.Tasks.Task<string> task;
            internal Request(System.Threading.Tasks.Task<string> task) { this.task = task; }
            /// <summary>While the request is in flight, each frame waits for it up to the frame's real duration, as on a device.</summary>
            public override bool isDone { get { return task.IsCompleted || System.Threading.Tasks.Task.WhenAny(task).Wait(TimeSpan.FromSeconds(Time.unscaledDeltaTime)); } }
        }
    }

    public class DownloadHandler
    {
        public string text;
    }
}
