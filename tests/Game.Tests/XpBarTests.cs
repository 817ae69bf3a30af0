using UnityEngine;
using Xunit;

/// <summary>
/// The XP bar (MenuExpManager over UISliderAnimation): nothing in the game places it on a screen,
/// so it runs here through the calls its owner makes.
/// </summary>
public class XpBarTests
{
    [Fact]
    public void EachLevelUpLoopCallsBackOnceAndTheBarEndsAtTheFinalValue()
    {
        EngineLoop.Reset();
        try
        {
            MenuExpManager bar = new GameObject("xp").AddComponent<MenuExpManager>();
            int levelUps = 0;
            bar.playParticleAfterAnim = true;
            bar.onLevelUp = () => levelUps++;
            bar.SetAnimationValues(0.3f, 0.6f, 2);
            bar.PlayAnimation();
            EngineLoop.Frames(50 * 10);
            Assert.Equal(2, levelUps);
            UISlider slider = Run.Field<UISlider>(Run.Field<UISliderAnimation>(bar, "expBar"), "slider");
            Assert.Equal(0.6f, slider.value, 3);

            // The bar is free again once it ends: the next animation plays.
            bar.SetAnimationValues(0.1f, 0.2f, 0);
            bar.PlayAnimation();
            EngineLoop.Frames(50 * 10);
            Assert.Equal(0.2f, slider.value, 3);
        }
        finally
        {
            EngineLoop.Reset();
        }
    }
}
