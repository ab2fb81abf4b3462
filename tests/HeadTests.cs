/*
 * Checks that DownloadHeadToLocal reports false and leaves Game.HeadUrl unset when the download
 * fails. On success it writes the bytes to Head.jpg and saves that file name in
 * GlobalSettings.json.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;
using ZFrameWork;

public class HeadTests
{
    [Fact]
    public async Task TheHeadImageIsSavedOnlyWhenItsDownloadSucceeds()
    {
        SdkManager sdk = Host.Start(true);
        bool? result = null;

        // Nothing is expected to answer on loopback port 1, so the download fails.
        GlobalSettings.Instance.Connection.HeadUrl = "http://127.0.0.1:1/none.png";
        Host.Output(() => sdk.DownloadHeadToLocal(ok => result = ok));
        Assert.False(result);
        Assert.Null(GlobalSettings.Instance.Game.HeadUrl);

        byte[] face = { 1, 2, 3, 250 };
        // Binding to port 0 lets the system pick a free port, which is read and released so
        // HttpListener can listen on it.
        TcpListener port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint) port.LocalEndpoint).Port + "/";
        port.Stop();
        using HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        // The server answers exactly one request with the four test bytes, then closes the
        // response.
        Task serving = server.GetContextAsync().ContinueWith(context =>
        {
            context.Result.Response.OutputStream.Write(face);
            context.Result.Response.Close();
        });

        GlobalSettings.Instance.Connection.HeadUrl = url + "face.png";
        Host.Output(() => sdk.DownloadHeadToLocal(ok => result = ok));
        // Awaiting the handler makes sure the response was fully written before the result, the
        // file and the settings are checked.
        await serving;

        Assert.True(result);
        Assert.Equal(face, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Head.jpg")));
        Assert.Contains("\"HeadUrl\":\"Head.jpg\"",
            File.ReadAllText(Path.Combine(Application.persistentDataPath, "GlobalSettings.json")));
    }
}
