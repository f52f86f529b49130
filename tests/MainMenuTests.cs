/*
 * Builds the menu after saving 750 coins and quality level 1, and expects the coin text "750",
 * quality 1 applied and only check box 1 shown.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void MenuOpensWithSavedCoinsAndQuality()
    {
        Engine.Reset();
        Data.Instance.SetCoins(750);
        Data.Instance.SetQuailty(1);
        MenuScene scene = MenuScene.Build("file:///nonexistent.json");
        Engine.Run(0.1f);

        Assert.Equal("750", scene.menu.moneyText.text);
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.False(scene.menu.checkBoxImage[0].activeSelf);
        Assert.True(scene.menu.checkBoxImage[1].activeSelf);
        Assert.False(scene.menu.checkBoxImage[2].activeSelf);
    }
}
