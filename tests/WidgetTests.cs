/*
 * Builds single widgets in the start scene's canvas and steps the engine to check how each one
 * changes over frames or on a call. The widgets are a slider that runs up and back, a scrollbar
 * moving a panel, a fading image, a rising gun, a column of ship buttons, a particle sorting
 * layer, a shared label and a scene change. Engine.Build returns the created parts, so the
 * assertions reach them directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using G = Self08_GameInformation;

/// <summary>The small widgets, each placed in the start scene as a scene would hold it.</summary>
public class WidgetTests : GameTest
{
    [Fact]
    public void Bars_panels_and_images_move_with_time()
    {
        BootNamed();
        var (slider, scroll, fade, gun) = Engine.Build(() =>
        {
            var canvas = GameObject.Find("Canvas");
            var bar = Host.Obj("Bar", canvas);
            var s = bar.With<Slider>();
            bar.With<UI01_Slider>(u => u.slider = s);
            var track = Host.Obj("Track", canvas, 0, 0, 20, 100);
            var sb = track.With<Scrollbar>();
            var panel = Host.Obj("Panel", canvas, 0, 50, 200, 400);
            panel.With<UI02_Scrollbar>(u => u.scroll_g = track);
            var image = Host.Obj("Fade", canvas);
            var im = image.With<Image>();
            image.With<Obj03_Transparent>(o => { o.startTime = 1; o.transPlus = 255; });
            var g = Host.Obj("Gun", canvas, 100, -3);
            g.With<Gun>();
            return (s, sb, im, g);
        });
        Engine.Step(2);
        // Two steps move the slider to 0.9. It reaches 100 within 300 steps and then runs back
        // down.
        Assert.Equal(0.9f, slider.value, 2);
        Assert.True(Engine.StepUntil(() => slider.value == 100, 300));
        Engine.Step(2);
        Assert.True(slider.value < 100); // it runs back

        scroll.value = 0.5f;
        Engine.Step();
        // The panel's y is its start plus the scrollbar value times the height left over: 50 +
        // (400 - 100) x 0.5 = 200.
        Assert.Equal(50 + (400 - 100) * 0.5f, ((RectTransform)Obj("Panel").transform).anchoredPosition.y, 2);

        Assert.True(fade.color.a > 0.5f); // the fade started after 1 s: alpha climbs 1 a second
        var start = fade.color.a;
        Engine.Step(10);
        // Ten steps raise alpha by 0.2, which is 0.02 a step.
        Assert.Equal(start + 10 * 0.02f, fade.color.a, 3);

        // Below 0 the gun rises 0.3 a frame; at 0 it goes back to where it began.
        var ys = Enumerable.Range(0, 12).Select(_ => { Engine.Step(); return gun.transform.position.y; }).ToArray();
        // Within twelve frames there is one step of +0.3 and one step from 0 or above back to -3,
        // the start height. The x position stays at 100.
        Assert.Contains(ys.Zip(ys.Skip(1)), p => System.Math.Abs(p.Second - p.First - 0.3f) < 1e-3);
        Assert.Contains(ys.Zip(ys.Skip(1)), p => p.First >= -1e-3 && p.Second == -3f);
        Assert.Equal(100f, gun.transform.position.x);
        NoExceptions();
    }

    [Fact]
    public void Buttons_labels_particles_and_scene_change()
    {
        BootNamed();
        var (column, particles) = Engine.Build(() =>
        {
            var canvas = GameObject.Find("Canvas");
            var sample = Host.Obj("ShipButton", null, 0, 0, 100, 30).Tagged("Button");
            sample.With<Button>();
            sample.With<UI00_Ship_Button>();
            Host.Obj("Image", sample).Tagged("Image").Inactive();
            Engine.MakePrefab(sample);
            var col = Host.Obj("Column", canvas).With<Self01_ShipbuttonContrller>(c => c.sampleButton = sample);
            var fx = Host.Obj("Sparks", canvas);
            fx.With<ParticleSystem>();
            fx.With<Renderer>();
            fx.With<SetParticleSortingLayer>(p => p.sortingLayerName = "Effects");
            return (col, fx);
        });
        Engine.Step();
        var buttons = column.transform.Cast<Transform>().ToArray();
        // The column creates ten buttons from the 30-high prefab, and button 9 sits at -2 - 30 x
        // 9.5 = -287.
        Assert.Equal(10, buttons.Length);
        Assert.Equal(-2 - 30 * 9.5f, ((RectTransform)buttons[9]).anchoredPosition.y, 2);
        for (int i = 0; i < 10; i++) buttons[i].GetComponent<UI00_Ship_Button>().set(0, 1, 2, i);
        // refresh(4) leaves buttons up to 4 usable and disables button 5, showing its Image child.
        column.refresh(4);
        Assert.True(buttons[4].GetComponent<Button>().interactable);
        Assert.False(buttons[5].GetComponent<Button>().interactable);
        Assert.True(buttons[5].Find("Image").gameObject.activeSelf);
        // get_Next counts up from 0, one per call.
        Assert.Equal(0, column.get_Next());
        Assert.Equal(1, column.get_Next());
        Assert.Equal("Effects", particles.GetComponent<Renderer>().sortingLayerName);

        Engine.Build(() => Host.Obj("Caption", GameObject.Find("Canvas"))).With<UI_Button>();
        Host.Label("A", Obj("Caption")); Host.Label("B", Obj("Caption"));
        // set_Text writes the same text into every child label.
        Obj("Caption").GetComponent<UI_Button>().set_Text("Fire");
        Assert.Equal(new[] { "Fire", "Fire" }, Obj("Caption").transform.Cast<Transform>().Select(t => t.GetComponent<Text>().text));

        // next_Scene loads the named scene on the following step.
        Obj("NextScene").GetComponent<Scene01_Start_Scene>().next_Scene("S02_Base");
        Engine.Step();
        Assert.Equal("S02_Base", Application.loadedLevelName);
        NoExceptions();
    }
}
