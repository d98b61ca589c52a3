/*
 * Tests small scene scripts, each placed on bare game objects and advanced by frames or seconds on
 * the engine host. The scripts cover the portal bridge's messages to and from the page, rotators
 * and a billboard, dragging, a lightning bolt, the login window, animated and pulsing widgets, and
 * a message box. Angles are read as yaw from each transform's forward vector. Positions are
 * compared through a tolerant comparer.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SceneScriptTests : GameTest {
    /// <summary>
    /// Yaw is given in degrees from the forward vector: (0, 0, 1) gives 0, (1, 0, 0) gives 90 and
    /// (-1, 0, 0) gives -90.
    /// </summary>
    static float Yaw(Transform t) => System.MathF.Atan2(t.forward.x, t.forward.z) * 180 / System.MathF.PI;

    static GameObject Camera(Vector3 position) {
        GameObject camera = new GameObject("camera");
        camera.AddComponent<Camera>();
        camera.transform.position = position;
        return camera;
    }

    [Fact]
    public void ThePortalPageReachesTheKongregateObjectByTheMethodsNames() {
        new GameObject("Kongregate").AddComponent<Kongregate>();
        // Adding the component logs a page call that names the object and the callback method.
        Assert.Contains(EngineHost.Log, l => l.Contains("initAPI('Kongregate', 'OnKongregateAPILoaded')"));
        EngineHost.PageMessage("Kongregate", "OnKongregateAPILoaded", "7|ace|secret");
        Assert.True(Kongregate.IsConnected);
        Assert.Equal("ace", Kongregate.Username);
        // The third field of the message is expected to stay out of the log.
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("secret"));
        EngineHost.PageMessage("Kongregate", "OnKongregateUserSignedIn", "-2|bee|token");
        Assert.Equal("token", Kongregate.GameAuthorizationToken);
        Assert.Equal(-2, Kongregate.UserId);

        // The page answers each request by the method name that the request names.
        foreach (string request in EngineHost.Log.FindAll(l => l.StartsWith("ExternalEval") && l.Contains("getUserId") | l.Contains("getGameAuthToken"))) {
            string method = Regex.Match(request, "'Kongregate', '(\\w+)'").Groups[1].Value;
            // SetUserId is answered with the boxed int 9, and any other method with the string
            // fresh.
            EngineHost.PageMessage("Kongregate", method, method == "SetUserId" ? (object)9 : "fresh");
        }
        Assert.Equal(9, Kongregate.UserId);
        Assert.Equal("fresh", Kongregate.GameAuthorizationToken);
        Assert.DoesNotContain(EngineHost.Log, l => l.Contains("no receiver"));

        Kongregate.StatsSubmit("kills", 3);
        Kongregate.ShowSignInBox();
        Application.LoadLevel("next");
        Assert.Contains("ExternalCall: kongregate.stats.submit(kills, 3)", EngineHost.Log);
        Assert.Contains("ExternalEval: kongregate.services.showSignInBox();", EngineHost.Log);
        // The object is expected to survive the load of another level.
        Assert.NotNull(Object.FindObjectOfType(typeof(Kongregate)));
    }

    [Fact]
    public void SceneScriptsTurnFaceTheCameraAndExpire() {
        Camera(new Vector3(0, 0, -10));
        GameObject obj = new GameObject("spinner");
        // At 90 degrees a second, 0.4 seconds gives the yaw of 36 checked below; the half-second
        // timer destroys the object by 0.6 seconds.
        obj.AddComponent<PlanetRotateScript>().speed = 90;
        obj.AddComponent<TimedDestroy>().time = 0.5f;
        TransformRotator rotator = new GameObject("rotator").AddComponent<TransformRotator>();
        // At -45 a second, 0.4 seconds gives the -18 checked below.
        rotator.rotate = new Vector3(0, -45, 0);
        RandomTransformRotator random = new GameObject("random").AddComponent<RandomTransformRotator>();
        random.maxRotation = new Vector3(0, 80, 0);
        BillboardScript board = new GameObject("board").AddComponent<BillboardScript>();
        board.transform.position = new Vector3(10, 0, -10);
        EngineHost.RunSeconds(0.2f);
        float randomYaw = Yaw(random.transform);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(36, Yaw(obj.transform), 0.5);
        Assert.Equal(-18, Yaw(rotator.transform), 0.5);
        // With a rate of at most 80 a second, 0.2 seconds allows 0 to 16 degrees, and twice the
        // time doubles the yaw.
        Assert.InRange(randomYaw, 0, 16);
        Assert.Equal(2 * randomYaw, Yaw(random.transform), 0.5);
        // The camera lies 10 units along -x from the board, so facing it gives forward (-1, 0, 0),
        // a yaw of -90.
        Assert.Equal(-90, Yaw(board.transform), 0.5);
        EngineHost.RunSeconds(0.2f);
        Assert.True(obj == null);
    }

    [Fact]
    public void DragTransformColoursOnHoverAndDragsInTheScreensPlane() {
        Camera(new Vector3(0, 0, -10));
        GameObject box = new GameObject("box");
        box.AddComponent<Collider>();
        Renderer renderer = box.AddComponent<Renderer>();
        box.AddComponent<DragTransform>();
        EngineHost.Mouse(512, 384, false);
        EngineHost.Frame();
        // With the mouse at 512, 384 pointing at the box, the box is expected to turn blue on
        // hover.
        Assert.Equal(Color.blue, renderer.material.color);
        EngineHost.Mouse(512, 384, true);
        EngineHost.Frame();
        EngineHost.Mouse(612, 284, true);
        EngineHost.Frame();
        // Moving +100 on x and -100 on y while the button is held is expected to carry the box 1.5
        // units on x and y, with z kept at 0.
        Assert.Equal(new Vector3(1.5f, 1.5f, 0), box.transform.position, new Near());
        EngineHost.Mouse(0, 0, false);
        EngineHost.Frame(2);
        Assert.Equal(Color.white, renderer.material.color);
    }

    class Near : System.Collections.Generic.IEqualityComparer<Vector3> {
        /// <summary>
        /// Vectors within 0.01 of each other count as equal; the constant hash sends every
        /// comparison through to Equals.
        /// </summary>
        public bool Equals(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;
        public int GetHashCode(Vector3 v) => 0;
    }

    [Fact]
    public void TheLightningBoltLaysItsParticlesFromTheSourceToTheTarget() {
        GameObject bolt = new GameObject("bolt");
        bolt.AddComponent<ParticleEmitter>();
        LightningBolt lightning = bolt.AddComponent<LightningBolt>();
        lightning.target = new GameObject("target").transform;
        lightning.target.position = new Vector3(0, 0, 100);
        lightning.setParticleSize(2);
        EngineHost.Frame();
        Particle[] particles = bolt.GetComponent<ParticleEmitter>().particles;
        Assert.Equal(100, particles.Length);
        Assert.Equal(Vector3.zero, particles[0].position);
        // The target is 100 units down z. The middle particle is expected between z 65 and 69, and
        // the last one within 3 units of the target and off the x axis.
        Assert.InRange(particles[50].position.z, 65, 69);
        Assert.InRange(Vector3.Distance(particles[99].position, lightning.target.position), 0, 3);
        Assert.NotEqual(0, particles[99].position.x);
    }

    [Fact]
    public void TheLoginWindowSlidesInItsButtonsLoadScenesAndATouchSelects() {
        Scenes.LevelScene(0);
        Camera(new Vector3(0, 0, -10));
        GameObject window = new GameObject("window");
        window.active = false;
        LoginWindow login = window.AddComponent<LoginWindow>();
        login.background = window.AddComponent<GUITexture>();
        window.active = true;
        GameObject ship = new GameObject("ship");
        ship.AddComponent<Collider>();
        SelectableGameObject selectable = ship.AddComponent<SelectableGameObject>();
        EngineHost.Frame();
        // Before the window has slid in, this click is expected to load nothing.
        EngineHost.Click(100, 220);
        EngineHost.Frame();
        Assert.Equal("", Application.loadedLevelName);

        EngineHost.Mouse(512, 384, false);
        EngineHost.Touches(new Touch(TouchPhase.Began, new Vector2(512, 384), Vector2.zero));
        EngineHost.Frame();
        Assert.True(selectable.Selected);
        Assert.Same(selectable, login.Selected);
        // An empty call clears the touch list for the following frames.
        EngineHost.Touches();

        EngineHost.RunSeconds(4);
        EngineHost.Click(100, 220);
        EngineHost.Frame();
        Assert.Equal("level", Application.loadedLevelName);
        Assert.Equal("Mission 1", GameManager.Instance.SelectedLevel.Name);
        // The first fighter from Scenes.GameManagerPrefab has 1 shield hit point.
        Assert.Equal(1, GameManager.Instance.Player.Fighter.shieldHitPoints);
    }

    [Fact]
    public void WidgetsStepTheirFramesPulseWithinBoundsAndFade() {
        new GameObject("WidgetManager").AddComponent<WidgetManager>();
        AnimatedWidget animated = Scenes.Widget<AnimatedWidget>("animated", manualDraw: false);
        animated.frames = new[] { Scenes.Tex(1, 1), Scenes.Tex(2, 2), Scenes.Tex(3, 3) };
        ProgressBar bar = new GameObject("bar").AddComponent<ShieldsProgressBar>();
        bar.textureFull = bar.textureEmpty = Scenes.Tex(10, 10);
        bar.enablePulsing = true;
        bar.pulsingSpeed = 6;
        // The fadeColor field is private, so its alpha is read through reflection each frame.
        var fade = typeof(ProgressBar).GetField("fadeColor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        float lowest = 1, highest = 0;
        int[] widths = new int[8];
        for (int i = 0; i < 60; i++) {
            EngineHost.Frame();
            if (i < 8) widths[i] = animated.texture.width;
            float alpha = ((Color)fade.GetValue(bar)).a;
            lowest = System.Math.Min(lowest, alpha);
            highest = System.Math.Max(highest, alpha);
        }
        // The first frame still shows the 100-wide texture from Scenes.Widget; after that, each of
        // the 2, 3 and 1 frames shows for two frames.
        Assert.Equal(new[] { 100, 2, 2, 3, 3, 1, 1, 2 }, widths);
        Assert.InRange(lowest, -0.1f, 0.01f);
        Assert.InRange(highest, 0.99f, 1.1f);

        Texture2D logo = Scenes.Tex(10, 10);
        GUI.color = Color.red;
        // FadeIn from 1.99 with 2 is expected to return 2, and FadeOut from 1.5 to return 1.5 plus
        // one frame's delta time; both are expected to leave GUI.color red.
        Assert.Equal(2, AnimationUtility.FadeIn(logo, 1.99f, 2));
        Assert.Equal(1.5f + EngineHost.DeltaTime, AnimationUtility.FadeOut(logo, 1.5f, 2), 3);
        Assert.Equal(Color.red, GUI.color);
    }

    class Asker : MonoBehaviour {
        public bool answer;
        /// <summary>
        /// Show runs in every GUI pass, so answer holds only the result of the latest pass.
        /// </summary>
        void OnGUI() => answer = MessageBox.Show("Quit?");
    }

    [Fact]
    public void AMessageBoxShowsItsTextAndAnswersTrueInThePassItsButtonIsPressed() {
        Asker asker = new GameObject("asker").AddComponent<Asker>();
        EngineHost.Frame();
        Assert.True(Shown("Quit?") && Shown("OK") && !asker.answer);
        // The click aims at the box's OK button; the answer is true in that pass and false again
        // in the next.
        EngineHost.Click(512, 424);
        EngineHost.Frame();
        Assert.True(asker.answer);
        EngineHost.Frame();
        Assert.False(asker.answer);
    }
}
