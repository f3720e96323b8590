/*
 * Runs the level through Program the way the host does and checks steering, scoring, effect
 * lifetimes and reloads. The constructor registers the level, asks for it and runs one empty
 * frame, so each test starts on a freshly built level whose scripts have had Start. Loop and Time
 * are static, so time keeps running across tests.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    public JobTests()
    {
        Loop.scenes[0] = Program.Level;
        SceneManager.LoadScene(0);
        Program.Run("");
    }

    /// <summary>
    /// Effects are counted by name, which works because instantiated copies keep the prefab's name.
    /// </summary>
    static int UnderEffects(string name) =>
        Loop.objects.Count(g => g.name == name && g.transform.parent == GameObject.FindWithTag("vfx").transform);

    [Fact]
    public void ShipSteersFiresAndQuits()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("Horizontal=1 Vertical=1 dt=0.2 Fire1\nHorizontal=-1 Vertical=-1 dt=5\n\nEscape\nFire1\n"));
        Program.Main();
        var lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Contains("ship=(2, 2, 0) angles=(-14, 4, -20) lasers=on", lines[0]);
        Assert.Contains("ship=(-10, -7, 0) angles=(24, -20, 20) lasers=off", lines[1]);
        Assert.Contains("angles=(14, -20, 0)", lines[2]);
        Assert.Equal("quit", lines[^1]);
        // The output has three frames for the first three lines, including the empty one, then the
        // Escape frame, then quit; the final Fire1 line is never read.
        Assert.Equal(5, lines.Length);
    }

    [Fact]
    public void HitsScoreKillTheEnemyAndEffectsLeave()
    {
        var enemy = GameObject.Find("Enemy1");
        Assert.Contains("score=START", Program.Run(""));
        for (var hit = 1; hit < 12; hit++)
            Assert.Contains($"score={20 * hit} ", Program.Run("hit:Enemy1"));
        Assert.Equal(11, UnderEffects("Spark"));
        Assert.True(enemy.GetComponent<MeshRenderer>().enabled);
        // The twelfth hit still scores 20 and switches the renderer off; the next hit adds
        // nothing.
        Assert.Contains("score=240 ", Program.Run("hit:Enemy1"));
        Assert.False(enemy.GetComponent<MeshRenderer>().enabled);
        Assert.Contains("score=240 ", Program.Run("hit:Enemy1"));
        Assert.Equal(1, UnderEffects("Explosion"));
        Program.Run("dt=0.3");
        Assert.Null(GameObject.Find("Enemy1"));
        Program.Run("dt=2.5");
        Assert.Equal(1, UnderEffects("Explosion"));
        Program.Run("dt=0.2");
        Assert.Equal(0, UnderEffects("Explosion") + UnderEffects("Spark"));
        Program.Run("dt=1000");
        Assert.Contains("score=240 ", Program.Run("dt=0.3"));
        Assert.Null(GameObject.Find("Enemy2"));
    }

    [Fact]
    public void CrashAndOReloadTheLevelWithOneMusicPlayer()
    {
        var music = GameObject.Find("Music");
        var ship = GameObject.Find("Ship");
        Program.Run("crash");
        Assert.False(ship.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, UnderEffects("Explosion"));
        Program.Run("dt=0.3");
        Assert.Contains("ship=(0, 0, 0)", Program.Run("Horizontal=1 crash dt=0.5"));
        Assert.Equal(1, UnderEffects("Explosion"));
        Assert.Same(ship, GameObject.Find("Ship"));
        Program.Run("dt=0.3");
        // A reload asked for during one frame is carried out at the start of the next, so this
        // empty frame is the first to show the rebuilt level, with the surviving Music object
        // first in the list.
        Assert.Contains("ship=(0, 0, 0) angles=(0, 0, 0) lasers=off score=START scene=Music,Effects,Score,Ship,Rig,Laser1,Laser2,Enemy1,Enemy2", Program.Run(""));
        Assert.NotSame(ship, ship = GameObject.Find("Ship"));
        Program.Run("O");
        Program.Run("");
        Assert.NotSame(ship, GameObject.Find("Ship"));
        Assert.Same(music, Assert.Single(GameObject.FindObjectsOfType<MusicPlayer>()).gameObject);
    }
}
