using MoreMountains.InfiniteRunnerEngine;
using UnityEngine;
using Xunit;

public class RunFlowTests : SceneTest
{
    [Fact]
    public void RunStartHidesTheCharacterUntilTheIntroPlacesIt()
    {
        EngineLoop.Run(0.9f);
        Assert.Empty(scene.level.CurrentPlayableCharacters);

        EngineLoop.Run(0.2f);
        Assert.False(scene.Jumper.gameObject.activeSelf);
        Assert.Equal(GameManager.GameStatus.BeforeGameStart, scene.gameManager.Status);
        Assert.Equal(0f, scene.level.Speed);
        Assert.False(scene.level.blockMysteryBox);

        scene.level.MoveGameElementsToPlace();
        Assert.True(scene.Jumper.gameObject.activeSelf);
        Assert.Equal(GameManager.GameStatus.GameInProgress, scene.gameManager.Status);
        Assert.Equal(scene.config.InitialSpeed, scene.level.Speed);
        Assert.Equal(GameScene.Costume, scene.Jumper.ownSkeleton.Skeleton.Skin.Name);
    }
}
