using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and builds the example's game scene; Started runs the
/// first second, in which the level instantiates its characters.
/// </summary>
public abstract class SceneTest
{
    protected readonly GameScene scene;

    protected SceneTest()
    {
        EngineLoop.Reset();
        Random.InitState(1);
        scene = GameScene.Build();
    }

    /// <summary>Runs the first second and the intro, so the run is in progress.</summary>
    protected void StartRun()
    {
        EngineLoop.Run(1.1f);
        scene.level.MoveGameElementsToPlace();
    }
}
