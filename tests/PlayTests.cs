/*
 * Drives SampleScene through Do, as the console does, and checks the game by reading SampleScene's
 * static fields and the live objects. xUnit builds a new PlayTests for each test, so the
 * constructor reseeds Random with 1 and reloads the scene, giving every test a fresh, repeatable
 * world. Place instantiates an enemy prefab at a chosen point, and GameOver crowds the ship with
 * enemies. Each frame is 0.02 s, so "wait 50" plays one second.
 */
using System.Linq;
using UnityEngine;
using static SampleScene;
using Xunit;

// Each test plays SampleScene from the example with typed commands.
public class PlayTests
{
    public PlayTests()
    {
        UnityEngine.Random.InitState(1);
        Load();
    }

    /// <summary>
    /// Status lines from Do are discarded; tests read state directly.
    /// </summary>
    static void Play(params string[] commands) => commands.ToList().ForEach(c => Do(c));

    static GameObject Place(int kind, float x, float y) => Object.Instantiate(enemyPrefabs[kind], new Vector3(x, y), Quaternion.identity);

    static void GameOver()
    {
        Place(0, 1.5f, 0);
        Place(0, -2, 0);
        Place(0, 0, -2.5f);
        Play("wait 40");
    }

    [Fact]
    public void MoveAndAim()
    {
        Play("move 1 0", "aim 2 -50", "wait 50");
        // The third argument is the number of decimal places compared.
        Assert.Equal(2, player.transform.position.x, 1);
        Assert.Equal(-1, player.transform.up.y, 2);
    }

    [Fact]
    public void FireWhileHeld()
    {
        Play("aim 5 0", "wait 1", "fire", "wait 1");
        Assert.Equal(0.8f, Live<Bullet>().Single().transform.position.x, 2);
        Play("wait 44", "release", "wait 60");
        Assert.Equal(5, Live<Bullet>().Length);
        Play("wait 100");
        Assert.Empty(Live<Bullet>());
    }

    [Fact]
    public void EachKindDiesOnItsHitAndScores()
    {
        Play("aim 0 5", "wait 1");
        // Each tuple is the enemy kind, the shots it takes and the running score: 10, then 15
        // after a 5-point kill, then 35 after a 20-point one.
        foreach (var (kind, hits, total) in new[] { (0, 3, "10"), (1, 1, "15"), (2, 3, "35") })
        {
            GameObject enemy = Place(kind, 0, 3);
            for (int hit = 0; hit < hits; hit++)
            {
                Assert.Contains(enemy, Engine.objects);
                Play("fire", "release", "wait 10");
            }
            Assert.DoesNotContain(enemy, Engine.objects);
            Assert.Equal(total, score.text);
        }
    }

    [Fact]
    public void PowerShotKillsAtOnceAndEmptiesTheBar()
    {
        Play("aim 0 5", "wait 1");
        // Twenty 5-point kills give 100, and the third-kind kill below adds 20, which is the 120
        // checked at the end.
        for (int kill = 0; kill < 20; kill++)
        {
            Place(1, 0, 1.5f);
            Play("fire", "release", "wait 4");
        }
        Assert.Equal(1, fill.fillAmount);
        GameObject enemy = Place(2, 3, 0);
        Play("fire", "release", "wait 1");
        Assert.Equal(0, fill.fillAmount);
        Assert.Equal(8, Live<PowerupBullet>().Length);
        Play("wait 20");
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Equal("120", score.text);
    }

    [Fact]
    public void WavesOfOneToFourEveryThreeSeconds()
    {
        // sizes[n] records that some wave held n enemies, over 20 seeds and two waves each.
        bool[] sizes = new bool[5];
        for (int seed = 0; seed < 20; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Load();
            for (int wave = 0; wave < 2; wave++)
            {
                // With Load's own frame, 145 more frames reach 2.92 s and 7 more 3.06 s, so each
                // wave is checked either side of a 3-second mark.
                Play("wait 145");
                Assert.Empty(Live<Enemy>());
                Play("wait 7");
                sizes[Live<Enemy>().Length] = true;
                foreach (GameObject enemy in Live<Enemy>())
                {
                    Vector3 p = enemy.transform.position;
                    // Squared distance from the origin, so each enemy is between about 4.47 and 5
                    // out, the spawn ring's radius.
                    Assert.InRange(p.x * p.x + p.y * p.y, 20, 25);
                    // Destroy with no delay removes it at once, so the next wave starts from an
                    // empty field.
                    Object.Destroy(enemy);
                }
            }
        }
        // No wave was empty, and each size from one to four turned up.
        Assert.Equal(new[] { false, true, true, true, true }, sizes);
    }

    [Fact]
    public void EnemiesTurnToTheShipAndCloseIn()
    {
        GameObject enemy = Place(0, 4, 0);
        Play("wait 26");
        Assert.Equal(3, enemy.transform.position.x, 1);
        Assert.Equal(-1, enemy.transform.right.x, 2);
    }

    [Fact]
    public void Enemy2ShootsAtTheShipAndEnemy3FiresARing()
    {
        Place(1, 8, 0);
        Place(2, -8, 0);
        Play("wait 105");
        Assert.True(Live<EnemyBulletScript>().Single().GetComponent<Rigidbody2D>().linearVelocity.x < 0);
        Play("wait 50");
        Assert.Equal(8, Live<Bullet3>().Length);
    }

    [Fact]
    public void EnemyBodiesAndBulletsCostHeartsButOwnBulletsDoNot()
    {
        Play("aim 0 5", "fire", "wait 1", "release");
        // The player's own bullet is put on the ship, so a lost heart can only come from the
        // enemy.
        Live<Bullet>().Single().transform.position = new Vector3(0, 0);
        Place(0, -1.5f, 0);
        Play("wait 15");
        Assert.Equal(2, Hearts);
        Place(1, 8, 0);
        Play("wait 150");
        Assert.Equal(1, Hearts);
        Assert.Empty(Live<EnemyBulletScript>());
    }

    [Fact]
    public void GameOverShowsTheFinalScoreAndStopsTheWorld()
    {
        Play("aim 0 5", "wait 1");
        Place(1, 0, 3);
        Play("fire", "wait 10", "release");
        GameOver();
        player.GetComponent<Health>().Damage(1);
        Assert.Equal(0, player.GetComponent<Health>().CurrentHealth);
        Assert.True(Hearts == 0 && player.final.activeSelf && Cursor.visible);
        Assert.Equal("5", player.finalScore.text);
        Vector3 enemy = Live<Enemy>()[0].transform.position;
        Play("wait 200");
        Assert.Equal(3, Live<Enemy>().Length);
        Assert.Equal(enemy, Live<Enemy>()[0].transform.position);
    }

    [Fact]
    public void PlayAgainStartsAfresh()
    {
        Place(0, 4, 0);
        Play("replay");
        Assert.Single(Live<Enemy>());
        GameOver();
        Play("replay", "wait 155");
        Assert.False(player.final.activeSelf);
        Assert.Equal("0", score.text);
        Assert.Equal(3, Hearts);
        Assert.InRange(Live<Enemy>().Length, 1, 4);
    }
}
