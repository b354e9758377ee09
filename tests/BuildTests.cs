using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuildTests : HostTest
    {
        [Fact]
        public void LevelsManagerShowsDoneCurrentAndLockedLevels()
        {
            PlayerPrefs.SetInt("NextMissionNum", 3);
            Load(Scenes.MainMenu);
            Find<ButtonControll_old>().OnPlay();
            EngineHost.Frame();

            Assert.True(GameObject.Find("L1").activeSelf);
            Assert.True(GameObject.Find("L2").activeSelf);
            Assert.True(GameObject.Find("L3Active").activeSelf);
            Assert.Null(GameObject.Find("L3Locked"));
            Assert.NotNull(GameObject.Find("L4Locked"));
            Assert.Null(GameObject.Find("L4"));
        }

        [Fact]
        public void SettingPanelChoosesControlsAndQuality()
        {
            Load(Scenes.MainMenu);
            var menu = Find<ButtonControll_old>();
            menu.ControlBtnClick();
            EngineHost.Frame();
            var settings = Find<SettingPanel>();
            Assert.Equal("Fastest", settings.QualityText.text);
            Assert.Equal("Active_JoyStick", settings.Img_JoyStick.sprite.name);

            settings.ControlSelection(2);
            Assert.Equal(1, PlayerPrefs.GetInt("IsAccelerometerEnabled"));
            Assert.Equal(0, PlayerPrefs.GetInt("IsJStickEnabled"));
            Assert.Equal("Active_Tilt", settings.Img_Tilt.sprite.name);
            Assert.Equal("Disable_JoyStick", settings.Img_JoyStick.sprite.name);
            Assert.Equal(2, PlayerPrefs.GetInt(SharedPreferences.SelectedControls));

            settings.QuaityIncrease();
            settings.QuaityIncrease();
            Assert.Equal("Simple", settings.QualityText.text);
            for (int i = 0; i < 5; i++) settings.QuaityDecrease();
            Assert.Equal("Fastest", settings.QualityText.text);
            Assert.Equal(0, PlayerPrefs.GetInt(SharedPreferences.QualitySetingNo));

            settings.OnclickBackButton();
            Assert.False(menu.ControlScreen.activeSelf);
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
