using DarkTonic.CoreGameKit;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: builds the game scene, then plays one run through the engine
/// loop (intro, boosts, running, a jump, a hit, a fall out of the level) and prints each step.
/// </summary>
public static class Program
{
    static GameScene scene;

    public static void Main()
    {
        Random.InitState(7);
        scene = GameScene.Build();

        EngineLoop.Run(1.1f);
        Print("scene started");

        scene.level.MoveGameElementsToPlace();
        Print("intro done, character placed");

        scene.level.HandleBoosts();
        Print("boosts handled");

        EngineLoop.Run(5f);
        Print("ran 5 s (sector FSM: " + scene.sectorFSM.ActiveStateName + ", sectors pooled: " + scene.pool.GetWaitingPool().transform.childCount + ")");

        Input.Press("Up");
        EngineLoop.Step(1f / 60f);
        Input.Release("Up");
        EngineLoop.Run(0.1f);
        Print("jumped, height " + scene.Jumper.transform.position.y.ToString("0.00"));
        EngineLoop.Run(2f);

        GameObject enemy = new GameObject("Enemy");
        enemy.tag = "Enemy";
        BoxCollider2D enemyCollider = enemy.AddComponent<BoxCollider2D>();
        enemyCollider.isTrigger = true;
        scene.Jumper.GetComponentInChildren<ObstacleCollider>().SendMessage("OnTriggerEnter2D", enemyCollider);
        Print("hit by an enemy");

        Object.Destroy(scene.ground);
        EngineLoop.Run(3f);
        Print("fell out of the level");

        ScoreTracker.SendScore();
        Print("score sent");
    }

    static void Print(string step)
    {
        System.Console.WriteLine("[{0,-48}] status {1}, speed {2:0.00}, lives {3}, distance {4:0.0}, score {5}, best score {6}",
            step, scene.gameManager.Status, scene.level.Speed, scene.gameManager.CurrentLives, scene.level.DistanceTraveled,
            WorldVariableTracker.GetWorldVariable("Score").CurrentIntValue, scene.bestScoreText.text);
    }
}
