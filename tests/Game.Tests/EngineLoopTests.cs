/*
 * Checks that a JSON load from a file URL finishes over engine frames rather than within the
 * first. A component ticks the loader each Update, the callback records its request and frame, and
 * the parsed object is then taken and handed back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EngineLoopTests
{
    // Ticks the loader each Update, as GameEnter.Update does.
    class LoaderTicker : MonoBehaviour
    {
        void Update() { LoadManager.getInstance().OnFrame(0); }
    }

    [Fact]
    public void JsonLoadFromFileUrlFinishesOverFrames() => GameCopy.Run(JsonOverFrames);

    static void JsonOverFrames()
    {
        string path = Path.Combine(GameCopy.Dir, "start.json");
        File.WriteAllText(path, "{\"name\":\"start\",\"n\":3}");
        string url = "file://" + path;
        new GameObject("loader").AddComponent<LoaderTicker>();
        LoadRequest done = null;
        int frame = -1;
        Assert.True(LoadManager.getInstance().Load(GlobalVar.FILE_JSON, url, (req, p) => { done = req; frame = Time.frameCount; }, isReal: true));
        Engine.RunFrame();
        Assert.Null(done);
        // At most 500 frames, with a 2 ms sleep between them, so a load that never ends fails the
        // next assertion.
        for (int i = 0; i < 500 && done == null; i++) { Engine.RunFrame(); System.Threading.Thread.Sleep(2); }
        Assert.NotNull(done);
        Assert.True(frame > 1);
        var json = (JsonLoadParam)LoadManager.getInstance().getResource(url, "test");
        Assert.Equal("start", json.jsonObj["name"]);
        // Returns the charge taken under "test" and asks for removal now.
        LoadManager.getInstance().returnResource(url, "test", true);
    }
}
