// Stand-in for the game engine's web requests (namespace UnityEngine.Networking): really reads
// file:// addresses from disk and others over HTTP. The README names it.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine.Networking;

public class UnityWebRequestAsyncOperation
{
    public bool isDone => true;
}

public class DownloadHandler
{
    public byte[] data { get; internal set; }
}

public class DownloadHandlerTexture : DownloadHandler
{
    public Texture2D texture
    {
        get
        {
            var texture = new Texture2D(2, 2);
            texture.LoadImage(data);
            return texture;
        }
    }
}

public class UnityWebRequest : IDisposable
{
    private readonly string m_url;

    public UnityWebRequest(string url)
    {
        m_url = url;
    }

    public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
    public bool isNetworkError { get; private set; }
    public bool isHttpError { get; private set; }

    /// <summary>Reads a file:// address from disk and any other over HTTP; done when it returns.</summary>
    public UnityWebRequestAsyncOperation SendWebRequest()
    {
        try
        {
            var uri = new Uri(m_url);
            if (uri.IsFile)
            {
                downloadHandler.data = File.ReadAllBytes(uri.LocalPath);
            }
            else
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = client.GetAsync(uri).Result;
                    isHttpError = !response.IsSuccessStatusCode;
                    downloadHandler.data = response.Content.ReadAsByteArrayAsync().Result;
                }
            }
        }
        catch (Exception)
        {
            isNetworkError = true;
        }
        return new UnityWebRequestAsyncOperation();
    }

    /// <summary>Frees what was downloaded.</summary>
    public void Dispose() => downloadHandler.data = null;
}

public static class UnityWebRequestTexture
{
    public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerTexture() };
}
