/*
 * Two scenarios drive the options screens through the engine host. The first wires an
 * OptionsMenuHandler to GUI controls at fixed positions and clicks them. The second builds the
 * options widget from Scenes.Options, drags its sliders and sends its button messages. Each check
 * reads the result back from QualitySettings, the GameManager instance or the loaded level name.
 */
using UnityEngine;
using Xunit;

public class OptionsTests : GameTest {
    [Fact]
    public void TheOptionsScreenSetsQualityMusicFpsAndShaders() {
        Scenes.Boot();
        GameObject screen = new GameObject("Options");
        // The screen stays inactive until every control is assigned, so the handler does not start
        // with empty fields.
        screen.active = false;
        OptionsMenuHandler handler = screen.AddComponent<OptionsMenuHandler>();
        handler.quality = FirstScene.Control<GUIComboBox>(screen, "quality", 0, 0, "changeQuality");
        handler.resolution = FirstScene.Control<GUIComboBox>(screen, "resolution", 300, 0);
        handler.music = FirstScene.Control<GUICheckbox>(screen, "music", 600, 0, "musicChecked");
        handler.fps = FirstScene.Control<GUICheckbox>(screen, "fps", 600, 100, "fpsChecked");
        handler.shader = FirstScene.Control<GUICheckbox>(screen, "shader", 600, 200, "shaderChecked");
        screen.active = true;
        EngineHost.Frame();
        GameManager manager = GameManager.Instance;
        Assert.Equal(QualitySettings.names, handler.quality.items);
        Assert.Equal(QualitySettings.GetQualityLevel(), handler.quality.SelectedItemIndex);
        Assert.Equal(new[] { "1024x768" }, handler.resolution.items);
        Assert.True(handler.music.checkValue);

        // The click lands 50 pixels below the quality box at 0, 0, and the test expects it to pick
        // quality level 1.
        EngineHost.Click(10, 50);
        EngineHost.Frame();
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        // Both clicks hit the music checkbox at 600, 0, so the volume is expected to drop to 0 and
        // then return to 1.
        EngineHost.Click(610, 10);
        EngineHost.Frame();
        Assert.Equal(0, manager.GetMusicSource().volume);
        EngineHost.Click(610, 10);
        EngineHost.Frame();
        Assert.Equal(1, manager.GetMusicSource().volume);
        EngineHost.Click(610, 110);
        EngineHost.Frame();
        EngineHost.Click(610, 210);
        EngineHost.Frame();
        Assert.True(manager.FpsCounterEnabled);
        Assert.True(manager.HighQualityShaders);
        Assert.Contains("FPS: 60", EngineHost.Drawn);
    }

    [Fact]
    public void TheOptionsWidgetsSlidersSetTheVolumesAndItsButtonsToggleAndLeave() {
        Scenes.Boot();
        new GameObject("WidgetManager").AddComponent<WidgetManager>();
        OptionsMenu options = Scenes.Options();
        EngineHost.Frame();
        Assert.True(options.drag.widgetEnabled);
        Assert.False(options.joystick.widgetEnabled);

        // The slider bars start at x 100 and are 200 wide, so x 150 is a quarter along (music
        // 0.25) and x 250 is three quarters along (sound effects 0.75).
        EngineHost.Mouse(150, 110, true);
        EngineHost.Frame(2);
        EngineHost.Mouse(250, 210, true);
        EngineHost.Frame(2);
        Assert.Equal(0.25f, GameManager.Instance.GetMusicSource().volume);
        Assert.Equal(0.75f, GameManager.Instance.GetSoundFxVolume());

        // Joystick and drag exclude each other: turning one on turns the other off, and saving
        // keeps the last choice and loads main.
        options.gameObject.SendMessage("OnJoystickButton");
        Assert.True(options.joystick.widgetEnabled);
        Assert.False(options.drag.widgetEnabled);
        options.gameObject.SendMessage("OnDragButton");
        Assert.True(options.drag.widgetEnabled);
        options.gameObject.SendMessage("OnJoystickButton");
        options.gameObject.SendMessage("OnSaveButton");
        Assert.Equal(ControlType.JOYSTICK, GameManager.Instance.controlType);
        Assert.Equal("main", Application.loadedLevelName);
    }
}
