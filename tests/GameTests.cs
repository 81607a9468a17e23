/*
 * Plays the game through Program.Command and checks the head, the tails, the scene list and the
 * last frame's GUI text against fixed numbers. Each test starts with Program.Load, directly or
 * through Crash, because the scene and Head are shared statics that would otherwise keep the
 * previous test's state.
 */
using UnityEngine;
using Xunit;

// The game played through the example host's scene and the stand-in's frames.
public class GameTests
{
    static scriptController Head => Program.Head;
    static Vector3 HeadAt => Head.gameObject.transform.position;

    // Loads the scene, puts a "snake" bone at z on the head's path, and runs past it.
    static void Crash(float z)
    {
        Program.Load();
        // The clone joins the scene with the prefab's "snake" tag, straight ahead of the head,
        // which starts at z 0 facing +z.
        Object.Instantiate(Head.bones, new Vector3(0, .5f, z), Quaternion.identity);
        Program.Command("run 40");
    }

    [Fact]
    public void Drive()
    {
        Program.Load();
        Program.Command("run 2");
        // At speed 10 and the stub's fixed 0.02 s per frame, two frames move 0.4.
        Assert.Equal(.4f, HeadAt.z, 4);
        Assert.Equal(.2f, Head.Tails[0].position.z, 4);
        Assert.Equal(-1f, Head.Tails[1].position.z, 4);

        Program.Command("run 18 1");
        Assert.Equal(1f, Head.gameObject.transform.forward.x, 4);
        Program.Command("run 100");
        Assert.Equal(-18.88f, HeadAt.x, 2);

        Program.Load();
        Head.speed = 2;
        // Three frames at speed 2 would reach 38.56 moving straight, so the expected -2.42 checks
        // a jump in z.
        Head.gameObject.transform.position = new Vector3(0, .5f, 38.44f);
        Program.Command("run 3");
        Assert.Equal(-2.42f, HeadAt.z, 4);
    }

    [Fact]
    public void Eat()
    {
        Program.Load();
        bool eaten = false;
        Head.on_eat.AddListener(() => eaten = true);
        Program.Command("run 25");
        Assert.True(eaten);
        Assert.Equal(new[] { "score - 1" }, GUI.drawn);
        Assert.Equal("snake", Head.Tails[3].gameObject.tag);
        // Exactly one food must remain in the scene after eating.
        Assert.Equal(.5f, Assert.Single(PlayerLoop.Scene, o => o.tag == "food").transform.position.y);
    }

    [Fact]
    public void Crash_ends_the_game()
    {
        Crash(8);
        var stopped = HeadAt;
        Program.Command("run 5");
        Assert.True(Head.gameover);
        Assert.Equal(stopped, HeadAt);
        Assert.Equal(new[] { "score - 1\nyou loze", "menu", "Play Again" }, GUI.drawn);
    }

    [Fact]
    public void Play_again()
    {
        Crash(8);
        var bone = Head.Tails[3].gameObject;
        // The point lies in the Play Again button.
        Program.Command("click 500 600");
        Assert.Equal(3, Head.Tails.Count);
        Assert.DoesNotContain(bone, PlayerLoop.Scene);
        var stopped = HeadAt;
        Program.Command("run 1");
        // Moving again by 0.2 in one frame shows the restart resumed at speed 10.
        Assert.Equal(stopped.z + .2f, HeadAt.z, 4);
        Assert.Equal(new[] { "score - 0" }, GUI.drawn);
    }

    [Fact]
    public void Menu_and_back()
    {
        Crash(3);
        Program.Command("click 250 250");
        Assert.True(Program.Menu.gameObject.activeSelf);
        Assert.False(Head.gameObject.activeSelf);
        Program.Command("click 50 30");
        Assert.False(Program.Menu.gameObject.activeSelf);
        Assert.True(Head.gameObject.activeSelf);
    }

    [Fact]
    public void Music()
    {
        Crash(3);
        Program.Command("click 250 250");
        // Clicking Music shows the track list and clicking it again hides it.
        Program.Command("click 294 128");
        Assert.Equal(new[] { "Back", "Music", "track 1", "track 2", "track 3", "track 4", "track 5" }, GUI.drawn);
        Program.Command("click 294 350");
        var sound = Program.Menu.camera.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying);
        Assert.Equal("track 3", sound.clip.name);
        Program.Command("click 294 128");
        Assert.Equal(new[] { "Back", "Music" }, GUI.drawn);
    }
}
