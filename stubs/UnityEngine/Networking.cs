// Stand-in for the Unity engine for this project: UnityEngine.Networking, sent for real through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking;

public class UploadHandler
{
    public byte[] data { get; protected set; }
}

public sealed class UploadHandlerRaw : UploadHandler
{
    public UploadHandlerRaw(byte[] data)
    {
        this.data = data;
    }
}

public class DownloadHandler
{
    public byte[] data { get; internal set; }
    public string text => data == null ? null : Encoding.UTF8.GetString(data);
}

public sealed class DownloadHandlerBuffer : DownloadHandler
{
}

public sealed class UnityWebRequestAsyncOperation : AsyncOperation
{
    public UnityWebRequest webRequest { get; internal set; }
}

/// <summary>
/// Each send makes a new HttpClient, so the proxy set at that moment (HttpClient.DefaultProxy, http_proxy)
/// is used.
/// </summary>
public class UnityWebRequest : IDisposable
{
    private readonly Dictionary<string, string> headers = new Dictionary<string, string>();

    public UnityWebRequest(string url, string method)
    {
        this.url = url;
        this.method = method;
    }

    public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

    public string url { get; set; }
    public string method { get; set; }
    public bool useHttpContinue { get; set; } = true;
    public UploadHandler uploadHandler { get; set; }
    public DownloadHandler downloadHandler { get; set; }

    /// <summary>
    /// Seconds; 0 waits without limit.
    /// </summary>
    public int timeout { get; set; }

    public long responseCode { get; private set; }
    public string error { get; private set; }

    /// <summary>
    /// True when no answer came.
    /// </summary>
    public bool isNetworkError { get; private set; }

    public bool isHttpError => responseCode >= 400;

    public void SetRequestHeader(string name, string value) => headers[name] = value;

    public UnityWebRequestAsyncOperation SendWebRequest()
    {
        var operation = new UnityWebRequestAsyncOperation { webRequest = this };
        Task.Run(() => Send(operation));
        return operation;
    }

    /// <summary>
    /// Unlike Unity, this runs on a thread-pool thread and sets the result fields there, with done
    /// set last, so read responseCode, error and the body only after isDone is true.
    /// </summary>
    private async Task Send(UnityWebRequestAsyncOperation operation)
    {
        try
        {
            using var client = new HttpClient { Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : Timeout.InfiniteTimeSpan };
            using var message = new HttpRequestMessage(new HttpMethod(method), url);
            message.Content = uploadHandler?.data == null ? null : new ByteArrayContent(uploadHandler.data);
            message.Headers.ExpectContinue = useHttpContinue && message.Content != null;
            foreach (var header in headers)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value))
                    message.Content?.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            using HttpResponseMessage response = await client.SendAsync(message);
            byte[] body = await response.Content.ReadAsByteArrayAsync();
            if (downloadHandler != null)
                downloadHandler.data = body;
            responseCode = (long)response.StatusCode;
            error = responseCode >= 400 ? "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase : null;
        }
        catch (Exception e)
        {
            responseCode = 0;
            isNetworkError = true;
            error = e.Message;
        }
        operation.done = true;
    }

    /// <summary>
    /// Empty here; Unity's Dispose also releases the request's native resources and, by default,
    /// its upload and download handlers.
    /// </summary>
    public void Dispose()
    {
    }
}
