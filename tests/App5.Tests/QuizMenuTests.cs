/*
 * Starts the quiz app on the host with an empty data folder, chooses the hard difficulty in the
 * menu's radio dialog, and checks that the game activity opens with MainActivity.hards set. Going
 * back and tapping the exit button must then end the app.
 */
using System;
using System.IO;
using Xunit;

namespace App5.Tests
{
    public class QuizMenuTests
    {
        [Fact]
        public void TheChosenDifficultyGoesWithTheGameAndBackLeavesTheMenu()
        {
            // A fresh XDG_DATA_HOME, so no stored choice from an earlier run carries in.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            var host = new AndroidHost.Host();
            Assert.Contains("Button #buttonhrd", host.Start("001_App5"));

            Assert.Contains("RadioButton #hard [ ]", host.Run("tap buttonhrd"));
            Assert.Contains("RadioButton #hard [x]", host.Run("tap hard"));
            Assert.DoesNotContain("RadioButton", host.Run("tap ok"));
            Assert.StartsWith("activity #App5.gamemain", host.Run("tap buttongm"));
            Assert.Equal(2, MainActivity.hards);

            host.Run("back");
            host.Run("tap buttonout");
            Assert.True(host.Exited);
        }
    }
}
