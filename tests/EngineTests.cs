/*
 * Tests the camera scripts and the storage singleton on a scene built in code, with no game scene
 * registered. The engine, the active scene and PlayerPrefs.path are shared static state, so the
 * assembly attribute turns off parallel tests. Each test resets the engine and gets its own temp
 * PlayerPrefs file, which Dispose deletes.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Jobs that need no scene of the example: the cameras and the storage object.</summary>
public class EngineTests : IDisposable
{
    public EngineTests()
    {
        Engine.Reset();
        PlayerPrefs.path = Path.GetTempFileName();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    /// <summary>
    /// Registers the builder under the name Test, loads it, and steps one frame before any test
    /// reads the built objects.
    /// </summary>
    private static void Load(Action build)
    {
        Engine.AddScene("Test", build);
        SceneManager.LoadScene("Test");
        Engine.Frame();
    }

    [Fact]
    public void StageCameraSpeedsUpToItsCapAndStopsWhenTold()
    {
        CameraScript camera = null;
        Load(() => camera = new GameObject("Main Camera").AddComponent<CameraScript>());
        Engine.Run(1);
        float afterOneSecond = camera.transform.position.x;
        // Only a window is checked after the first second, because the speed is still rising while
        // the camera moves.
        Assert.InRange(afterOneSecond, 1.1f, 1.4f);
        Engine.Run(5);
        // After six seconds in all, the speed equals 3.2 exactly, so it stops at its cap rather
        // than growing on.
        Assert.Equal(3.2f, camera.speed);
        camera.moveCamera = false;
        float stopped = camera.transform.position.x;
        Engine.Run(1);
        Assert.Equal(stopped, camera.transform.position.x);
    }

    [Fact]
    public void FollowCameraTracksThePlayerWithinItsLimits()
    {
        GameObject player = null;
        CameraFollowScript camera = null;
        Load(() =>
        {
            player = new GameObject("Player") { tag = "Player" };
            camera = new GameObject("Main Camera").AddComponent<CameraFollowScript>();
            camera.mixX = 0;
            camera.maxX = 10;
        });
        // Each pair is a player x and the camera x it must reach: 4 is inside 0 to 10 and is
        // copied, -3 is clamped to mixX 0, and 25 is clamped to maxX 10. The player's y of 2 is
        // not followed.
        foreach ((float x, float expected) in new[] { (4f, 4f), (-3f, 0f), (25f, 10f) })
        {
            player.transform.position = new Vector3(x, 2);
            Engine.Frame();
            Assert.Equal(expected, camera.transform.position.x);
            Assert.Equal(0, camera.transform.position.y);
        }
    }

    [Fact]
    public void StorageIsKeptAcrossLoadsAndACopyDestroysItself()
    {
        Load(() => new GameObject("Storage").AddComponent<SingletonGameStorage>());
        SingletonGameStorage first = SingletonGameStorage.instance;
        first.score = 12;
        // Reloading the scene builds a second Storage. The first instance remains and only one
        // Storage is left, so the new copy has removed itself.
        SceneManager.LoadScene("Test");
        Engine.Frame();
        Assert.Same(first, SingletonGameStorage.instance);
        Assert.Equal(12, SingletonGameStorage.instance.score);
        Assert.Single(Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Storage"));
    }
}
