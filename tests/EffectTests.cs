/*
 * Tests for four UI effects that drive an Image. Make puts each effect on a fresh object that
 * already has an Image. The host then steps frames, and the tests read back the Image's alpha and
 * sprite and the object's scale.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
    static T Make<T>() where T : MonoBehaviour
    {
        // The Image is added before the effect, so it already exists when the effect component is
        // attached.
        var go = new GameObject(typeof(T).Name);
        go.AddComponent<Image>();
        return go.AddComponent<T>();
    }

    static float Alpha(Component c) { return c.GetComponent<Image>().color.a; }

    [Fact]
    public void BlinkFadesOutAndInOrBlinksHard()
    {
        BlinkEffect smooth = Make<BlinkEffect>();
        smooth.m_isSmooth = true;
        BlinkEffect hard = Make<BlinkEffect>();
        // The hard blinker, which is the default, jumps between alpha 1 and 0. The smooth one
        // passes about 0.5 going down near frame 16 and again going up near frame 46. Both are
        // back at full alpha by frame 62, while the hard one is dark at frame 46.
        Host.Frames(16);
        Assert.Equal(0.5f, Alpha(smooth), 1);
        Assert.Equal(1f, Alpha(hard));
        Host.Frames(30);
        Assert.Equal(0.5f, Alpha(smooth), 1);
        Assert.Equal(0f, Alpha(hard));
        Host.Frames(16);
        Assert.Equal(1f, Alpha(smooth));
        Assert.Equal(1f, Alpha(hard));
    }

    [Fact]
    public void KeyFlickerFadesDownThenBackUp()
    {
        KeyFlicker flicker = Make<KeyFlicker>();
        Host.Frames(10);
        Assert.InRange(Alpha(flicker), 0.2f, 0.9f);
        bool low = false, backUp = false;
        for (int i = 0; i < 60; i++)
        {
            Host.Step();
            // These are exact float comparisons, so the fade must land exactly on 0.1 at the
            // bottom and exactly on 1 at the top. backUp counts only after the low point has been
            // seen.
            low |= Alpha(flicker) == 0.1f;
            backUp |= low && Alpha(flicker) == 1f;
        }
        Assert.True(low);
        Assert.True(backUp);
    }

    [Fact]
    public void SelectiveFlickerGrowsAndFadesUntilNoFlicker()
    {
        SelectiveFlicker flicker = Make<SelectiveFlicker>();
        flicker.isChangeImageSprite = true;
        flicker.imageSprite = new[] { new Sprite { name = "off" }, new Sprite { name = "on" } };
        Host.Step();
        Assert.Equal(1f, flicker.transform.localScale.x);
        flicker.flicker();
        Assert.Equal("on", flicker.GetComponent<Image>().sprite.name);
        // A time scale of 0 shows the effect runs on unscaled time. By frame 30 it reaches scale
        // 1.1 and alpha 0.5, and by frame 45 the scale is halfway back at 1.05. noFlicker then
        // restores scale 1, alpha 1 and the first sprite within five frames.
        Time.timeScale = 0;
        Host.Frames(30);
        Assert.Equal(1.1f, flicker.transform.localScale.x, 3);
        Assert.Equal(0.5f, Alpha(flicker), 3);
        Host.Frames(15);
        Assert.Equal(1.05f, flicker.transform.localScale.x, 2);
        flicker.noFlicker();
        Host.Frames(5);
        Assert.Equal(1f, flicker.transform.localScale.x);
        Assert.Equal(1f, Alpha(flicker));
        Assert.Equal("off", flicker.GetComponent<Image>().sprite.name);

        SelectiveFlicker still = Make<SelectiveFlicker>();
        // With repeat off, flicker jumps at once to the end pose of scale 1.1 and alpha 0.5,
        // without stepping any frames.
        still.isRepeatFlicker = false;
        still.flicker();
        Assert.Equal(1.1f, still.transform.localScale.x, 3);
        Assert.Equal(0.5f, Alpha(still), 3);
    }

    [Fact]
    public void LoadingImageShowsItsFramesInTurnThenRests()
    {
        LoadingCNImage loading = Make<LoadingCNImage>();
        loading.sprites = new Sprite[4];
        for (int i = 0; i < 4; i++) loading.sprites[i] = new Sprite { name = i.ToString() };
        var seen = new System.Text.StringBuilder();
        for (int i = 0; i < 120; i++)
        {
            Host.Step();
            string name = loading.GetComponent<Image>().sprite.name;
            // Each sprite change is recorded once. The sequence must appear inside the repeating
            // 0123 cycle, and 8 to 10 changes over 120 frames bounds how fast the frames turn.
            if (seen.Length == 0 || seen[seen.Length - 1] != name[0]) seen.Append(name);
        }
        string cycle = "0123012301230123";
        Assert.Contains(seen.ToString(), cycle);
        Assert.InRange(seen.Length, 8, 10);
    }
}
