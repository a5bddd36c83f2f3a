/*
 * Downloads one URL with HttpClient inside a thread-pool task, streaming the body into a file in
 * 64 KB chunks. Two counters track progress and can be polled from another thread. The result goes
 * through Loom.CallInForeground, so the callback runs on Loom's foreground side, not on the
 * download thread.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

/// <summary>
/// 文件下载（安装包）：在后台线程下载到 saveDir 下与地址同名的文件，
/// GetProcess / GetCurrentLength 查询进度，完成后在主线程回调结果。
/// </summary>
public class WebRequestDownloadItem
{
    private string m_url;
    private long m_currentLength;
    private long m_totalLength;

    public string SaveFilePath { get; private set; }

    public WebRequestDownloadItem(string url, string saveDir)
    {
        m_url = url;
        // The file is named after the URL's last path segment: a path /pkg/app.apk is saved as
        // saveDir/app.apk, and any query string is dropped.
        SaveFilePath = Path.Combine(saveDir, Path.GetFileName(new Uri(url).LocalPath));
    }

    public long GetCurrentLength()
    {
        return m_currentLength;
    }

    /// <summary>下载进度 0~1</summary>
    public float GetProcess()
    {
        // For example, 3 MB of 12 MB gives 0.25. Without a Content-Length header the total stays 0
        // and this returns 0 until the download completes.
        return m_totalLength > 0 ? (float)m_currentLength / m_totalLength : 0f;
    }

    public void StartDownload(Action<bool> callback)
    {
        Task.Run(async () =>
        {
            bool result;
            try
            {
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage response = await client.GetAsync(m_url, HttpCompletionOption.ResponseHeadersRead))
                {
                    // A non-success status throws here and ends up in the catch block, which
                    // reports false.
                    response.EnsureSuccessStatusCode();
                    m_totalLength = response.Content.Headers.ContentLength ?? 0;
                    using (Stream input = await response.Content.ReadAsStreamAsync())
                    using (FileStream output = File.Create(SaveFilePath))
                    {
                        byte[] buffer = new byte[64 * 1024];
                        int read;
                        while ((read = await input.ReadAsync(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, read);
                            m_currentLength += read;
                        }
                    }
                    // The total is set to the bytes actually read, so progress reads 1 after a
                    // complete download even when the header was missing or different.
                    m_totalLength = m_currentLength;
                }
                result = true;
            }
            catch (Exception e)
            {
                Debuger.LogError(m_url + " " + e.Message);
                result = false;
            }
            // Reached on both success and failure, so the callback always runs exactly once per
            // StartDownload call.
            Loom.CallInForeground(data => callback(result));
        });
    }
}
